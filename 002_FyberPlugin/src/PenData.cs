/*
 * Holds the state of one animal pen: its animal, head count, stored coins, build and awake timers,
 * hats, and toy. The coin rate and awake length for the pen's level come from CalculateLevelVars,
 * which reads count, so they are stale until it runs again after a count change. GetJSON writes a
 * dictionary with numbers as strings, and InitWithJSON reads one back. SetMode stores the zoo and
 * pen modes and raises SignalModeChange only when either one changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PenData {

	public AnimalData animalData;
	public string slug;
	public int count;
	public long bilcoins;

	public TickTimer awakeTimer = new TickTimer();
	public TickTimer buildTimer = new TickTimer();

	public SceneryLotData sceneryLotData;

	public System.Action<PenData, ZooMode, PenMode> SignalModeChange;

	public int wakeUpBonus;

	// these values are determined by the count value
	public long levelMaxAwakeTicks;
	public double levelCoinsPerMinute;

	public HatSet hatSet;
	public ToyData toy;

	PenMode _penMode;
	ZooMode _zooMode;

	public PenData() {
	}

	public bool IsBuilding() {
		return this.buildTimer.ticksLeft > 0;
	}

	public void InitDefault(AnimalData animalData) {
		this.animalData = animalData;

		// A random 10-character slug identifies a newly created pen.
		this.slug = RXRandom.GenerateRandomString(10);
		if (animalData != null) {
			CalculateLevelVars();

			this.awakeTimer.ticksLeft = levelMaxAwakeTicks;
			this.buildTimer.ticksLeft = animalData.buildTicks;

			this.awakeTimer.name = "awake_"+animalData.slug;
			this.buildTimer.name = "build_"+animalData.slug;
		}

		this.wakeUpBonus = 0;

		this.hatSet = new HatSet();

		this.toy = null;
	}

	public void InitWithJSON(Dictionary<string, object> dict) {
		// A missing or empty "animal" key leaves every field at its current value.
		string slug = dict.GetString("animal", string.Empty);
		if (slug != string.Empty) {
			this.animalData = Core.animalPedia.GetAnimalWithSlug(slug);

			this.slug = dict.GetString("slug", RXRandom.GenerateRandomString(10));
			// Caps a saved count at the per-pen maximum.
			this.count = Mathf.Min(Config.MAX_ANIMALS_PER_PEN, dict.GetInt("count", 0));
			this.bilcoins = dict.GetLong("bilcoins", 0);
			this.awakeTimer.ticksLeft = dict.GetLong("awakeTicksLeft", 0);
			this.buildTimer.ticksLeft = dict.GetLong("buildTicksLeft", 0);
			this.wakeUpBonus = dict.GetInt("wakeUpBonus", 0);

			if (this.animalData != null) {
				CalculateLevelVars();
				this.awakeTimer.name = "awake_"+this.animalData.slug;
				this.buildTimer.name = "build_"+this.animalData.slug;
			}

			string hatsStr = dict.GetString("hats", string.Empty);
			this.hatSet = new HatSet();
			this.hatSet.ParseString(hatsStr);

			string toyChar = dict.GetString("toy", string.Empty);
			if (toyChar.Length > 0) {
				// The toy is stored as a single character, and only the first character is read
				// back.
				this.toy = Core.toyManager.GetToyDataForChar(toyChar[0]);
			}
			else {
				this.toy = null;
			}
		}
	}

	public Dictionary<string, object> GetJSON() {
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["animal"] = this.animalData.slug;
		dict["slug"] = this.slug;
		dict["count"] = this.count.ToString();
		dict["bilcoins"] = this.bilcoins.ToString();
		dict["awakeTicksLeft"] = this.awakeTimer.ticksLeft.ToString();
		dict["buildTicksLeft"] = this.buildTimer.ticksLeft.ToString();
		dict["wakeUpBonus"] = this.wakeUpBonus.ToString();

		dict["hats"] = this.hatSet.GetString();
		dict["toy"] = toy == null ? string.Empty : toy.character.ToString();

		return dict;
	}

	public void CalculateLevelVars() {
		// At the maximum count, the coin rate doubles and the awake length uses the last level
		// index.
		if (this.count >= Config.MAX_ANIMALS_PER_PEN) { //SINGULARITY!
			levelCoinsPerMinute = this.animalData.coinsPerMinute * 2;
			levelMaxAwakeTicks = this.animalData.baseAwakeTicks + this.animalData.awakeIncrementTicks * (AniLevel.allLevels.Length-1);
			return;
		}

		AniLevel currentLevel = AniLevel.GetLevelForPenCount(this.count);
		AniLevel nextLevel = AniLevel.allLevels[currentLevel.index+1];

		// The per-level increment is one eighth of the base rate, rounded up to a tenth. For
		// example, 10 coins/min gives 1.25, which becomes 1.3; at level index 2 the rate is 10 +
		// 2.6 = 12.6.
		float baseIncr = (float)this.animalData.coinsPerMinute / 8f;
		baseIncr = Mathf.Ceil(baseIncr * 10f) / 10f;

		this.levelCoinsPerMinute = this.animalData.coinsPerMinute + baseIncr*currentLevel.index;
		this.levelMaxAwakeTicks = this.animalData.baseAwakeTicks + this.animalData.awakeIncrementTicks*currentLevel.index;
	}

	public float GetNextLevelAddCoins(int checkCount) {
		AniLevel currentLevel = AniLevel.GetLevelForPenCount(checkCount);

		// Level6 returns 0 because there is no next level to reach.
		if (currentLevel == AniLevel.Level6) {
			return 0f;
		}

		AniLevel nextLevel = AniLevel.allLevels[currentLevel.index+1];

		float baseIncr = (float)this.animalData.coinsPerMinute / 8f;
		baseIncr = Mathf.Ceil(baseIncr * 10f) / 10f;

		// Reaching levels 1–4 adds baseIncr each time; reaching level 5 adds the remainder. With a
		// rate of 10, extra = 10 − 4×1.3 = 4.8, so the steps total 10, matching the doubled rate
		// applied at the maximum count.
		if (nextLevel.index < 5) {
			return baseIncr;
		}
		else {
			float extra = (float)this.animalData.coinsPerMinute - (baseIncr*4);
			extra = Mathf.Round(extra * 10f) / 10f;
			return extra;
		}
	}

	public long GetNextLevelAddTime() {
		return this.animalData.awakeIncrementTicks;
	}

	public void SetMode(ZooMode zooMode, PenMode penMode) {
		// Returns early when nothing changed, so listeners never see a repeated mode.
		if (this._zooMode == zooMode && this._penMode == penMode) return;

		this._zooMode = zooMode;
		this._penMode = penMode;

		if (this.SignalModeChange != null) {
			this.SignalModeChange(this, this._zooMode, this._penMode);
		}
	}

	public void WakeUp() {
		// Refills the awake timer to the full length for the current level and clears any wake-up
		// bonus.
		this.awakeTimer.ticksLeft = this.levelMaxAwakeTicks;
		FXPlayer.WakeUpAnimals();
		Core.playerData.IncreaseXP(1);
		wakeUpBonus = 0;
		Core.cardManager.DoValidCheck();
	}

	public double GetMultiplier() {
		return 1;
	}

	public PenMode penMode {
		get { return this._penMode; }
	}

	public ZooMode zooMode {
		get { return this._zooMode; }
	}
}
