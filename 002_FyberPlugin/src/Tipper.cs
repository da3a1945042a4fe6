/*
 * Builds two weighted random pickers. One decides whether a visitor event is a tip; the other
 * chooses which coin a tip pays. Coin weights start equal, and RecalculateTipWeights replaces them
 * with values that follow zoo progress. The five-animal tutorial calls RecalculateTipWeights once
 * bux may be given. GetRandomIsTip and GetRandomCoinType then draw from the pickers.
 */
using System;
using UnityEngine;

public class Tipper
{
	public RXStockpile<bool> tipOrMessageStockpile;
	public RXStockpile<CoinType> coinStockpile;
	
	public Tipper ()
	{
		this.tipOrMessageStockpile = new RXStockpile<bool>();
		// Both weights are scaled by 1000 and sum to 1000, so a tip chance of 0.3 gives 300 for
		// true against 700 for false.
		this.tipOrMessageStockpile.AddItem(true, 1000.0f * Config.CHANCE_OF_VISITOR_TIP);
		this.tipOrMessageStockpile.AddItem(false, 1000.0f * (1.0f - Config.CHANCE_OF_VISITOR_TIP));
		
		this.coinStockpile = new RXStockpile<CoinType>();

		// Equal placeholder weights until RecalculateTipWeights writes the real ones.
		this.coinStockpile.AddItem(CoinType.Coin1, 1.0f);
		this.coinStockpile.AddItem(CoinType.Coin5, 1.0f);
		this.coinStockpile.AddItem(CoinType.Coin10, 1.0f);
		this.coinStockpile.AddItem(CoinType.Coin25, 1.0f);
		this.coinStockpile.AddItem(CoinType.Coin100, 1.0f);
		this.coinStockpile.AddItem(CoinType.Coin1000, 1.0f);
		this.coinStockpile.AddItem(CoinType.Bux1, 1.0f);
	}

	public void RecalculateTipWeights()
	{
		// Zoo progress from 0 to 1
		float zooProgress = Mathf.Clamp01((float)Core.zooData.penDatas.Count / (float)Core.animalPedia.allAnimals.Count);

		// Multiplying by zero keeps Bux1 at weight zero until the tutor allows bux.
		float allowBux = Core.tutor.CanGiveBux() ? 1.0f : 0.0f;
		
		// Weights move linearly with progress. With 10 pens out of 40 animals, progress is 0.25,
		// giving Coin1 325, Coin5 107.5, Coin1000 1.25, and Bux1 6.25 when allowed. At full
		// progress Coin1 falls to 100 and Bux1 to 1.
		this.coinStockpile.GetItem(CoinType.Coin1).weight = 400f - 300f * zooProgress;
		this.coinStockpile.GetItem(CoinType.Coin5).weight = 100f + 30f * zooProgress;
		this.coinStockpile.GetItem(CoinType.Coin10).weight = 50f + 30f * zooProgress;
		this.coinStockpile.GetItem(CoinType.Coin25).weight = 15f + 25f * zooProgress;
		this.coinStockpile.GetItem(CoinType.Coin100).weight = 5f + 25f * zooProgress;
		this.coinStockpile.GetItem(CoinType.Coin1000).weight = 0f + 5f * zooProgress;
		this.coinStockpile.GetItem(CoinType.Bux1).weight = (8f - 7f * zooProgress) * allowBux;
		
		// Run after all seven weights are written, so the live weights are rebuilt from the
		// complete new set.
		this.coinStockpile.ResetLiveWeights();		
	}
	
	public CoinType GetRandomCoinType()
	{
		return this.coinStockpile.GetRandomItem();
	}

	public bool GetRandomIsTip()
	{
		return this.tipOrMessageStockpile.GetRandomItem();
	}

	private void CalculateTipRate()
	{
		float totalWeight = this.coinStockpile.GetTotalWeight();

		float averageCoinsPerTip = 0.0f;
		float averageCoinsPerForgive = 0.0f;
		// Expected value per tip is each coin type's value times its share of the total weight.
		// Negative values are summed separately as a positive average.
		for(int i=0; i<this.coinStockpile.items.Count; i++)
		{
			if(this.coinStockpile.items[i].thing.coins < 0)
			{
				averageCoinsPerForgive += ((float)-1 * this.coinStockpile.items[i].thing.coins * this.coinStockpile.items[i].weight) / totalWeight;
			}else{
				averageCoinsPerTip += ((float)this.coinStockpile.items[i].thing.coins * this.coinStockpile.items[i].weight) / totalWeight;
			}
		}

		DZDebug.Log("TipCoinManager: Average coins per tip " + averageCoinsPerTip);

		float averageCoinsPerTimeEvent = averageCoinsPerTip * Config.CHANCE_OF_VISITOR_TIP;
		
		// Uses the midpoint of the tip interval. For example, 4 expected coins per tip, a tip
		// chance of 0.5 and a 10 s interval give 0.2 coins per second, 12 per minute and 720 per
		// hour.
		float timePerTip = (Config.TIME_BETWEEN_VISITOR_TIPS_MIN + Config.TIME_BETWEEN_VISITOR_TIPS_MAX) / 2.0f;
		float coinsPerSec = averageCoinsPerTimeEvent / timePerTip;
		float coinsPerMin = coinsPerSec * 60.0f;
		float coinsPerHour = coinsPerMin * 60.0f;
		
		DZDebug.Log(String.Format ("TipCoinManager: seconds per coin:{0:0.00}   coins per minute:{1:0.0}   coins per hour:{2:0.0}", (1.0f / coinsPerSec), coinsPerMin, coinsPerHour));
		
		int simLength = 1000;
		int numOoz = 0;
		
		// Estimates the Bux1 share by sampling 1000 draws rather than reading its weight.
		for(int i=0; i<simLength; i++)
		{
			CoinType thingy = this.coinStockpile.GetRandomItem();
			if(thingy == CoinType.Bux1)
			{
				numOoz ++;
			}
		}
		
		float chanceOfOoz = (float)numOoz / (float)simLength;
		
		float oozPerSec = chanceOfOoz / timePerTip;
		float oozPerHour = oozPerSec * (60.0f * 60.0f);
		
		DZDebug.Log("TipCoinManager: Got " + numOoz + " bux in " + simLength + " tips! bux per hour " + oozPerHour);
	}
}
