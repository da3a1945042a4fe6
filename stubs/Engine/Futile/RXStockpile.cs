// Stand-in for RXStockpile<T> (Futile framework): weighted random picks. Each item has a weight
// and a live weight that picks are drawn by (below 0 counts as 0). A pick that adjusts weights
// takes half the total weight from the picked item's live weight and gives every item half its
// own weight back, so repeats are less likely while the long-run mix follows the weights.
using System.Collections.Generic;

public class RXStockpile<T>
{
	public class Item
	{
		public T thing;
		internal float liveWeight;
		private float _weight;

		public Item(T thing, float weight)
		{
			this.thing = thing;
			_weight = weight;
			liveWeight = weight;
		}

		// Setting the weight also resets the live weight
		public float weight
		{
			get { return _weight; }
			set { _weight = value; liveWeight = value; }
		}
	}

	public List<Item> items = new List<Item>();

	public RXStockpile()
	{
	}

	public static RXStockpile<T> CreateEqual(params T[] things)
	{
		RXStockpile<T> stockpile = new RXStockpile<T>();
		for (int i = 0; i < things.Length; i++)
		{
			stockpile.AddItem(things[i], 1f);
		}
		return stockpile;
	}

	// Returns the stockpile, for chaining
	public RXStockpile<T> Add(T thing, float weight)
	{
		AddItem(thing, weight);
		return this;
	}

	public Item AddItem(T thing, float weight)
	{
		Item item = new Item(thing, weight);
		items.Add(item);
		return item;
	}

	public Item GetItem(T thing)
	{
		EqualityComparer<T> comparer = EqualityComparer<T>.Default;
		for (int i = 0; i < items.Count; i++)
		{
			if (comparer.Equals(items[i].thing, thing)) return items[i];
		}
		return null;
	}

	public float GetTotalWeight()
	{
		float total = 0f;
		for (int i = 0; i < items.Count; i++)
		{
			total += items[i].weight;
		}
		return total;
	}

	public void ResetLiveWeights()
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].liveWeight = items[i].weight;
		}
	}

	public T GetRandomItem()
	{
		return GetRandomItem(true);
	}

	// shouldAdjustWeights false leaves the live weights as they are
	public T GetRandomItem(bool shouldAdjustWeights)
	{
		if (items.Count == 0) return default(T);
		float total = GetTotalLiveWeight();
		if (total <= 0f)
		{
			ResetLiveWeights();
			total = GetTotalLiveWeight();
		}

		Item picked = items[items.Count - 1];
		if (total > 0f)
		{
			float roll = RXRandom.Float() * total;
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].liveWeight <= 0f) continue;
				roll -= items[i].liveWeight;
				if (roll < 0f)
				{
					picked = items[i];
					break;
				}
			}
		}
		else
		{
			picked = items[RXRandom.Int(items.Count)];
		}

		if (shouldAdjustWeights) AdjustWeights(picked);
		return picked.thing;
	}

	// Adjusts the live weights as if thing had been picked
	public void ForceAdjustWeights(T thing)
	{
		Item item = GetItem(thing);
		if (item != null) AdjustWeights(item);
	}

	private float GetTotalLiveWeight()
	{
		float total = 0f;
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].liveWeight > 0f) total += items[i].liveWeight;
		}
		return total;
	}

	// The sum of the live weights stays the total weight
	private void AdjustWeights(Item picked)
	{
		picked.liveWeight -= GetTotalWeight() * 0.5f;
		for (int i = 0; i < items.Count; i++)
		{
			items[i].liveWeight += items[i].weight * 0.5f;
		}
	}
}
