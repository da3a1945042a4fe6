/*
 * Every pen's scenery layout, kept in the local save so a pen looks the same after a restart.
 * Layouts are keyed by their pen's slug. PenLot adds a layout when it generates one and removes
 * one that no longer fits; after loading, PutSceneryInPens hands each layout back to its pen and
 * drops layouts whose pen is gone.
 */
using System.Collections.Generic;

public class SceneryData : ManageableData
{
	private Dictionary<string, SceneryLotData> _lotDatasByPenSlug = new Dictionary<string, SceneryLotData>();

	public SceneryData() : base("SceneryData")
	{
	}

	/// <summary>
	/// Replaces any layout already kept for the same pen, and gives the pen its layout so a lot
	/// built again for it looks the same.
	/// </summary>
	public void AddSceneryData(SceneryLotData sceneryLotData)
	{
		_lotDatasByPenSlug[sceneryLotData.penSlug] = sceneryLotData;
		PenData penData = Core.zooData.GetPenForSlug(sceneryLotData.penSlug);
		if (penData != null) penData.sceneryLotData = sceneryLotData;
	}

	public void RemoveSceneryData(SceneryLotData sceneryLotData)
	{
		SceneryLotData kept;
		if (_lotDatasByPenSlug.TryGetValue(sceneryLotData.penSlug, out kept) && kept == sceneryLotData)
		{
			_lotDatasByPenSlug.Remove(sceneryLotData.penSlug);
		}
	}

	public void PutSceneryInPens()
	{
		List<string> orphanSlugs = new List<string>();
		foreach (KeyValuePair<string, SceneryLotData> entry in _lotDatasByPenSlug)
		{
			PenData penData = Core.zooData.GetPenForSlug(entry.Key);
			if (penData != null)
			{
				penData.sceneryLotData = entry.Value;
			}
			else
			{
				orphanSlugs.Add(entry.Key);
			}
		}
		for (int i = 0; i < orphanSlugs.Count; i++)
		{
			_lotDatasByPenSlug.Remove(orphanSlugs[i]);
		}
	}

	public override void InitDefault()
	{
		_lotDatasByPenSlug = new Dictionary<string, SceneryLotData>();
	}

	public override void InitWithJSON(Dictionary<string, object> dict)
	{
		_lotDatasByPenSlug = new Dictionary<string, SceneryLotData>();
		List<object> list = dict.ContainsKey("lots") ? dict["lots"] as List<object> : null;
		if (list == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, object> lotDict = list[i] as Dictionary<string, object>;
			if (lotDict == null) continue;

			SceneryLotData lotData = new SceneryLotData();
			lotData.InitWithJSON(lotDict);
			if (lotData.penSlug != string.Empty)
			{
				_lotDatasByPenSlug[lotData.penSlug] = lotData;
			}
		}
	}

	public override Dictionary<string, object> GetJSON()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		foreach (SceneryLotData lotData in _lotDatasByPenSlug.Values)
		{
			list.Add(lotData.GetJSON());
		}
		dict["lots"] = list;
		return dict;
	}
}
