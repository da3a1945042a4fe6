/*
 * The in-app store: the product ids and what each pack gives, the zoopedia entitlement, and the
 * bridge to the billing Purchaser. Product ids are StoreIdPrefix + the short id. Init registers
 * every product with the billing builder; onBillerReady marks the store available. DZStore's
 * current pack sizes come back through Core.storeData and UpdateIAPDataFromSaveData. A completed
 * purchase credits the pack through the accountant under the source "iap", or unlocks the
 * zoopedia, and saves at once.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;

public static class StoreManager
{
	public static string StoreIdPrefix = "dz.store.";

	public static string[] StoreBuxIds = new string[] { "bux_tiny", "bux_small", "bux_large", "bux_huge" };
	public static int[] StoreBuxValues = new int[] { 25, 150, 750, 1250 };

	public static string[] StoreCoinIds = new string[] { "coins_small", "coins_large", "coins_huge" };
	public static int[] StoreCoinValues = new int[] { 100000, 250000, 500000 };

	public static string[] StoreSpaceCoinIds = new string[] { "spacecoins" };
	public static int[] StoreSpaceCoinValues = new int[] { 1000 };

	public static string ZoopediaId = "zoopedia";

	/// <summary>
	/// True once the billing service is ready; the store screens show an error until then.
	/// </summary>
	public static bool StoreDataAvailable;

	private const string ZOOPEDIA_PREFS_KEY = "ZoopediaPurchased";
	private const string PURCHASE_SOURCE = "iap";

	private static Purchaser _purchaser;

	/// <summary>
	/// Remembered in PlayerPrefs, not in the save; Reset Game's PlayerPrefs.DeleteAll() clears it
	/// (a restore or a cloud summary can set it again).
	/// </summary>
	public static bool ZoopediaPurchased
	{
		get { return PlayerPrefs.GetInt(ZOOPEDIA_PREFS_KEY) == 1; }
	}

	public static void SetZoopediaPurchased(bool isPurchased)
	{
		PlayerPrefs.SetInt(ZOOPEDIA_PREFS_KEY, isPurchased ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static void Init(Purchaser purchaser, ConfigurationBuilder builder)
	{
		_purchaser = purchaser;

		for (int i = 0; i < StoreBuxIds.Length; i++)
		{
			builder.AddProduct(StoreIdPrefix + StoreBuxIds[i], ProductType.Consumable);
		}
		for (int i = 0; i < StoreCoinIds.Length; i++)
		{
			builder.AddProduct(StoreIdPrefix + StoreCoinIds[i], ProductType.Consumable);
		}
		for (int i = 0; i < StoreSpaceCoinIds.Length; i++)
		{
			builder.AddProduct(StoreIdPrefix + StoreSpaceCoinIds[i], ProductType.Consumable);
		}
		builder.AddProduct(StoreIdPrefix + ZoopediaId, ProductType.NonConsumable);

		UpdateIAPDataFromSaveData();
	}

	public static void onBillerReady(bool success)
	{
		DZDebug.Log("StoreManager: biller ready = " + success);
		StoreDataAvailable = success;
	}

	public static void onPurchaseComplete(Product product)
	{
		string id = product.definition.id;
		DZDebug.Log("StoreManager: purchase complete " + id);

		if (id == StoreIdPrefix + ZoopediaId)
		{
			SetZoopediaPurchased(true);
		}
		else if (IndexOfId(StoreBuxIds, id) >= 0)
		{
			Core.accountant.ModifyBux(StoreBuxValues[IndexOfId(StoreBuxIds, id)], PURCHASE_SOURCE);
		}
		else if (IndexOfId(StoreCoinIds, id) >= 0)
		{
			Core.accountant.ModifyCoins(StoreCoinValues[IndexOfId(StoreCoinIds, id)], PURCHASE_SOURCE);
		}
		else if (IndexOfId(StoreSpaceCoinIds, id) >= 0)
		{
			Core.accountant.ModifySpaceCoins(StoreSpaceCoinValues[IndexOfId(StoreSpaceCoinIds, id)], PURCHASE_SOURCE);
		}
		else
		{
			DZDebug.Log("StoreManager: unknown product " + id);
			return;
		}

		// Paid for, so it is written out now rather than at the next timed save.
		Core.globalDataManager.SaveDataToFile();
	}

	public static void onPurchaseFailed(Product product)
	{
		DZDebug.Log("StoreManager: purchase failed " + product.definition.id);
	}

	public static void PurchaseItem(PurchasableItem item)
	{
		if (_purchaser == null)
		{
			DZDebug.Log("StoreManager: no purchaser, cannot buy " + item.Id);
			return;
		}
		_purchaser.BuyProductID(item.Id);
	}

	public static void RestorePurchases()
	{
		if (_purchaser != null)
		{
			_purchaser.RestorePurchases();
		}
	}

	/// <summary>
	/// Takes the pack sizes DZStore wrote into Core.storeData; a missing or zero entry keeps the
	/// current value.
	/// </summary>
	public static void UpdateIAPDataFromSaveData()
	{
		StoreData storeData = Core.storeData;
		if (storeData == null) return;

		CopyValues(storeData.storeBuxValues, StoreBuxValues);
		CopyValues(storeData.storeCoinsValues, StoreCoinValues);
		CopyValues(storeData.storeSpaceCoinsValues, StoreSpaceCoinValues);
	}

	/// <summary>
	/// The store's fonts hold only ASCII, so currency signs become their codes and any other
	/// non-ASCII character is dropped: "€0,99" gives "EUR 0,99", "1,99\u00a0€" gives "1,99 EUR".
	/// </summary>
	public static string AsciifyPrice(string price)
	{
		if (price == null) return string.Empty;

		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < price.Length; i++)
		{
			char c = price[i];
			string code = null;
			switch (c)
			{
				case '\u20AC': code = "EUR"; break;
				case '\u00A3': code = "GBP"; break;
				case '\u00A5': code = "JPY"; break;
				case '\u20A9': code = "KRW"; break;
				case '\u20B9': code = "INR"; break;
				case '\u20BD': code = "RUB"; break;
				case '\u20BA': code = "TRY"; break;
				case '\u00A0': sb.Append(' '); continue;
			}

			if (code != null)
			{
				// The code is kept apart from the digits on whichever side it stands.
				if (sb.Length > 0 && sb[sb.Length - 1] != ' ') sb.Append(' ');
				sb.Append(code);
				if (i + 1 < price.Length && price[i + 1] != ' ' && price[i + 1] != '\u00A0') sb.Append(' ');
			}
			else if (c < 128)
			{
				sb.Append(c);
			}
		}
		return sb.ToString().Trim();
	}

	private static int IndexOfId(string[] ids, string fullId)
	{
		for (int i = 0; i < ids.Length; i++)
		{
			if (StoreIdPrefix + ids[i] == fullId) return i;
		}
		return -1;
	}

	private static void CopyValues(List<int> from, int[] to)
	{
		if (from == null) return;
		for (int i = 0; i < to.Length && i < from.Count; i++)
		{
			if (from[i] > 0)
			{
				to[i] = from[i];
			}
		}
	}
}
