/*
 * Counts down a 60-second check timer, scaled by Config.ACCOUNTANT_TIME_MULTIPLIER, while
 * ZooSection.instance exists. Each time it runs out, it runs a rating check that adds an
 * AskForRatingCard once playtime passes 35 minutes, unless toddler mode is on or the prefs flag
 * shows the player was already asked.
 */
using UnityEngine;

public class InfoManager {

	public float secondsUntilCheckInfo = 60f;

	public InfoManager () {}

	public void Update() {
		if (ZooSection.instance != null) {
			secondsUntilCheckInfo -= (float)(Time.deltaTime * Config.ACCOUNTANT_TIME_MULTIPLIER);
			if (secondsUntilCheckInfo <= 0) {
				secondsUntilCheckInfo = 60f;

				bool didAskForReview = false;
				didAskForReview = DoRatingCheck();

			}
		}
	}

	bool DoRatingCheck() {
		if (Core.settingsData.toddlerModeOn) return false;

		bool hasAskedBefore = false;
		if (PlayerPrefs.HasKey("hasAskedForRating") && PlayerPrefs.GetInt("hasAskedForRating") == 1) hasAskedBefore = true;

		if (!hasAskedBefore) {
			// The divisor is the number of 100-nanosecond ticks in one minute, so 21,600,000,000
			// ticks gives 36 minutes, which passes the check.
			long minutesPlayed = Core.playerData.totalInGameTicks / 600000000L;

			if (minutesPlayed > 35) {
				Core.cardManager.AddCard(new AskForRatingCard(), true);
				return true;
			}
		}
		return false;
	}
}
