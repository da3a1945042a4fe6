/*
 * Grades each region by the fraction of its maximum animal count that the zoo holds, and maps that
 * fraction to the highest ReviewScore whose threshold it meets. Init caches a grade for every
 * region. UpdateReviewForRegion recomputes a grade and posts a NewspaperCard only when the grade
 * rises. GetReviewQuoteForRegion assembles a random newspaper quote from the score's text pools.
 * The constructor fills those pools, which the quote builder reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class Paperboy {

	public Dictionary<RegionData, ReviewScore> regionReviewScores = new Dictionary<RegionData, ReviewScore>();

	public Paperboy() {
		ReviewScore.CreateStrings();
	}

	public static ReviewScore CalcReviewScoreForRegion(RegionData regionData) {
		float percent = CalcRegionPercentComplete(regionData);
		ReviewScore score = ReviewScore.F;
		// ScoreRankings is in ascending threshold order, and the walk stops at the first threshold
		// not met. For example, 0.5 passes B- (0.4), fails B (0.52), and yields B-. A full region
		// (1.0) reaches A+.
		for (int i = ReviewScore.ScoreRankings.Count, j = 0; j < i; j++) {
			ReviewScore otherScore = ReviewScore.ScoreRankings[j];
			if (percent >= otherScore.completionPercent) {
				score = otherScore;
			}
			else {
				break;
			}
		}
		return score;
	}

	public static float CalcRegionPercentComplete(RegionData regionData) {
		float percent = 0;
		int maxAniCount = Core.zooData.GetMaxAnimalCountForRegion(regionData);
		int aniCount = Core.zooData.GetAnimalCountForRegion(regionData);
		// A region with no possible animals scores 0, which maps to F.
		if (maxAniCount > 0) {
			percent = (float)aniCount / (float)maxAniCount;
		}
		return percent;
	}

	public void Init() {
		for (int i = Core.animalPedia.regions.Count, j = 0; j < i; j++) {
			RegionData regionData = Core.animalPedia.regions[j];
			ReviewScore score = CalcReviewScoreForRegion(regionData);
			regionReviewScores[regionData] = score;
		}
	}

	public ReviewScore GetReviewScoreForRegion(RegionData regionData) {
		// Indexes the cache directly, so Init must already have added this region.
		return regionReviewScores[regionData];
	}

	public string GetReviewQuoteForRegion(RegionData regionData, ReviewScore score) {

		string regionName = regionData.title;
		string maxAniAppend = string.Empty;
		string singularAniAppend = string.Empty;
		
		var quote = "Grade: "+score.scoreStr+"\n\""+score.headers.GetRandomItem()+" ";

		int aniCount = 0;

		List<PenData> pens = Core.zooData.GetPensForRegion(regionData);
		List<AnimalData> animals = new List<AnimalData>(regionData.animalDatas);
		
		Dictionary<AnimalData, int> animalCounts = new Dictionary<AnimalData, int>();
		for (int i = animals.Count, j = 0; j < i; j++) {
			AnimalData animalData = animals[j];
			PenData penData = Core.zooData.GetPenForAnimal(animalData);
			if (penData == null) {
				animalCounts[animalData] = 0;
			}
			else {
				animalCounts[animalData] = penData.count;
			}
		}
		
		// Sorts ascending by pen count, so the end of the list holds the most-populated animals
		// and the start holds the least.
		animals.Sort((AnimalData a, AnimalData b) => {
			return animalCounts[a] - animalCounts[b];
		});
		
		float rand = RXRandom.Float();
		int index = -1;
		
		// This branch counts back from the most-populated animal by a random offset bounded by
		// min(3, pen count). At A+ the else branch chooses among the least-populated animals, even
		// though rand below 0.5 still gives a positive line.
		if (rand < 0.5f && score != ReviewScore.APlus) {
			int minIndex = System.Math.Min(3, pens.Count);
			index = animals.Count-1-RXRandom.Int(minIndex);
			maxAniAppend = animals[index].title;
			singularAniAppend = animals[index].titlePlural;
		}
		else {
			// Bounds the pick among the least-populated animals by how many pens are not yet full,
			// capped at 3.
			int unfilledPenCount = 0;
			for (int i = 0; i < pens.Count; i++) {
				if (pens[i].count < Config.MAX_ANIMALS_PER_PEN) unfilledPenCount++;
			}
			int minIndex = System.Math.Min(3, unfilledPenCount);
			index = RXRandom.Int(minIndex);
			
			maxAniAppend = animals[index].title;
			singularAniAppend = animals[index].titlePlural;
		}
		
		var animalMentioned = animals[index];
		var penWithAnimal = Core.zooData.GetPenForAnimal(animalMentioned);
		if (penWithAnimal == null) {
			aniCount = 0;
		}
		else {
			aniCount = penWithAnimal.count;
		}
			
		// The same rand that chose the animal decides between a positive line and a suggestion.
		if (rand < 0.5f) { //positive
			quote += score.positives.GetRandomItem();
		}
		else {
			// If the mentioned animal has no pen, a generic suggestion naming the region replaces
			// the specific one.
			if (aniCount == 0) {
				quote += ReviewScore.GenericSuggestion;
			}
			else { //negative
				quote += score.suggestions.GetRandomItem();
			}
		}

		// [r] becomes the region title, [a] the animal's title, and [as] its plural title. The
		// "[a]" replacement does not touch "[as]", because that text never contains "[a]".
		quote = quote.Replace("[r]", regionName);
		quote = quote.Replace("[a]", maxAniAppend);
		quote = quote.Replace("[as]", singularAniAppend);
		quote += "\"\n- "+regionData.newspaperAuthor;
		return quote;
	}

	public void UpdateReviewForRegion(RegionData regionData) {

		ReviewScore reviewScore = CalcReviewScoreForRegion(regionData);

		ReviewScore priorReviewScore = regionReviewScores[regionData];

		// A higher threshold updates the cache and posts a newspaper card; a lower grade only
		// updates the cache.
		if (reviewScore.completionPercent > priorReviewScore.completionPercent) {
			regionReviewScores[regionData] = reviewScore;
			Core.cardManager.AddCard(new NewspaperCard(regionData, priorReviewScore, reviewScore), true);
		}
		else if (priorReviewScore != reviewScore) {
			regionReviewScores[regionData] = reviewScore;
		}
	}
}
