/*
 * Defines the grade ladder used for region reviews. Each static grade adds itself to ScoreRankings
 * in declaration order, which keeps thresholds ascending for Paperboy's scan. CreateStrings fills
 * each grade (F excepted) with pools of header, positive, and suggestion lines that contain the
 * [r], [a], and [as] placeholders, plus the generic suggestion. It must run before any quote is
 * built.
 */
using System.Collections.Generic;

public class ReviewScore {

	/// <summary>
	/// This is declared above the grades because static initializers run in order, and each
	/// constructor adds to this list.
	/// </summary>
	public static List<ReviewScore> ScoreRankings = new List<ReviewScore>();
	/// <summary>
	/// A threshold of 0 lets F match any percent. F gets no text pools and an empty grade string.
	/// </summary>
	public static ReviewScore F = new ReviewScore(0, string.Empty);
	/// <summary>
	/// Any animal at all lifts a region above F; for example, 1 of 500 possible gives 0.002, which
	/// is D-.
	/// </summary>
	public static ReviewScore DMinus = new ReviewScore(0.001f, "D-");
	public static ReviewScore D = new ReviewScore(0.04f, "D");
	public static ReviewScore DPlus = new ReviewScore(0.08f, "D+");
	public static ReviewScore CMinus = new ReviewScore(0.12f, "C-");
	public static ReviewScore C = new ReviewScore(0.2f, "C");
	public static ReviewScore CPlus = new ReviewScore(0.28f, "C+");
	public static ReviewScore BMinus = new ReviewScore(0.4f, "B-");
	public static ReviewScore B = new ReviewScore(0.52f, "B");
	public static ReviewScore BPlus = new ReviewScore(0.64f, "B+");
	public static ReviewScore AMinus = new ReviewScore(0.76f, "A-");
	public static ReviewScore A = new ReviewScore(0.88f, "A");
	/// <summary>
	/// Any percent of at least 0.9999 earns A+; a complete region gives exactly 1.0.
	/// </summary>
	public static ReviewScore APlus = new ReviewScore(0.9999f, "A+");

	/// <summary>
	/// Stays null until CreateStrings runs.
	/// </summary>
	public static string GenericSuggestion;

	public float completionPercent = 0;
	public string scoreStr = "--";
	public RXStockpile<string> headers;
	public RXStockpile<string> positives;
	public RXStockpile<string> suggestions;

	public static void CreateStrings() {
		// Paperboy replaces [r] with the region title, [a] with an animal's title, and [as] with
		// its plural title.
		GenericSuggestion = "Needs more [r] animals.";

		// Each pool is drawn from at random, so the number of lines in a pool only changes how
		// varied the quotes are.
		DMinus.SetHeaders("Some [r] animals.", "Has potential.", "Finally! [r] animals.", "Wait and see.");
		DMinus.SetPositives("Decent [a] exhibit.", "It has [as].", "I liked the [as].");
		DMinus.SetSuggestions("Needs more [as].", "I'd like more [as].",  "Needs more visitors.");

		D.SetHeaders("Progress!", "Has potential.", "[r] exhibits are improving.", "Needs work.");
		D.SetPositives("Decent [a] exhibit.", "At least there are [as].", "The zoo has some [as].");
		D.SetSuggestions("Needs more [as].", "More [as], please.", "Bigger [a] exhibit needed.");

		DPlus.SetHeaders("It's improving.", "Still needs work.", "[r] exhibits are better.");
		DPlus.SetPositives("Decent [a] exhibit.", "The zoo has some [as].", "I liked the [as].", "Cute [as].");
		DPlus.SetSuggestions("Needs more [as].", "More [as] perhaps?", "Bigger [a] exhibit needed.");

		CMinus.SetHeaders("[r] exhibits continue.", "Average [r] exhibit.", "I like [r] animals.", "Worth seeing.");
		CMinus.SetPositives("Reasonable [a] exhibit.", "Plus, Disco [as]!", "Happy [as].");
		CMinus.SetSuggestions("Should have more [as].", "More [as] soon?", "[a] took my wallet.");

		C.SetHeaders("Average [r] exhibit.", "Looking up.", "More [r] animals added.", "C what I mean?");
		C.SetPositives("Average [a] exhibit.", "[as] are cute.", "Visit the [as].", "Hopping [as]!");
		C.SetSuggestions("Needs more [as].", "More [as] maybe?", "I'd like more [as].");

		CPlus.SetHeaders("Nice [r] exhibit.", "Average [r] exhibit.", "I had fun.");
		CPlus.SetPositives("Pretty good [a] exhibit.", "See the [as].", "I liked the [as].", "[a] winked at me!");
		CPlus.SetSuggestions("More [as] needed.", "Still more [as]?", "It needs more [as].");

		BMinus.SetHeaders("Nice [r] selection.", "Improving.", "I liked it.", "Worth a visit.");
		BMinus.SetPositives("Good [a] exhibit.", "Good number of [as].", "I still like the [as].", "Very cute [as].");
		BMinus.SetSuggestions("Still needs more [as].", "More [as]?", "I ate some popcorn.");

		B.SetHeaders("A good [r] exhibit.", "Quite impressive.", "Many [r] animals.", "A fine zoo.");
		B.SetPositives("Good [a] habitat.", "It has many [as].", "I liked the [as].", "Happy [as].");
		B.SetSuggestions("Needs more [as].", "More [as], please!", "Could use more [as].");

		BPlus.SetHeaders("Very good [r] selection.", "Lovely zoo.", "Quite enjoyable!", "Very nice [r] exhibit.");
		BPlus.SetPositives("Very good [a] exhibit.", "Lots of [as].", "I quite liked the [as].");
		BPlus.SetSuggestions("Needs a few more [as].", "More [as] perhaps?", "I'd like more [as].");

		AMinus.SetHeaders("Great [r] animals!", "Great zoo!", "Very enjoyable.", "I'd go again.");
		AMinus.SetPositives("Great [a] exhibit.", "Lots of [as].", "I liked the [as].", "Adorable [as]!");
		AMinus.SetSuggestions("Still needs more [as].", "More [as] needed.", "I'd like more [as].");

		A.SetHeaders("Terrific [r] exhibit!", "Wonderful zoo!", "I enjoyed the [r] exhibit.", "A must-see zoo!");
		A.SetPositives("Wonderful [a] exhibit.", "It has many [as].", "I loved the [as].", "Very happy [as].");
		A.SetSuggestions("Still needs [as].", "Almost enough [as].", "I ate too much ice cream.");

		APlus.SetHeaders("Incredible [r] exhibit!", "Amazing zoo!", "I loved this zoo!", "Visit the [r] animals.");
		APlus.SetPositives("Amazing [a] exhibit!", "I loved the [as]!", "I can't get enough!", "Plus, Disco [as]!");
		// Paperboy can still choose the suggestion branch at A+, so these lines are worded as
		// praise.
		APlus.SetSuggestions("No complaints!", "A perfect exhibit!", "I even bought the shirt!");
	}

	/// <summary>
	/// Registration happens in the constructor, so creating any extra ReviewScore would also enter
	/// it into the ranking list.
	/// </summary>
	public ReviewScore(float percent, string score) {
		this.completionPercent = percent;
		this.scoreStr = score;

		ScoreRankings.Add(this);
	}

	public void SetHeaders(params string[] heads) {
		// Wraps the lines in an RXStockpile built with CreateEqual; Paperboy draws from it with
		// GetRandomItem.
		this.headers = RXStockpile<string>.CreateEqual(heads);
	}

	public void SetPositives(params string[] pos) {
		this.positives = RXStockpile<string>.CreateEqual(pos);
	}

	public void SetSuggestions(params string[] sugs) {
		this.suggestions =RXStockpile<string>.CreateEqual(sugs);
	}

}
