/*
 * Polls a gift server and applies received gifts to the player's account. checkForGiftIfNeeded
 * throttles requests by a last-check timestamp kept in PlayerPrefs. checkForGift first fetches a
 * player ID through getGiftID when none is stored; once an ID exists, later checks request gifts
 * for it. Every request path is signed with an MD5 of its values plus a shared secret, and each
 * returned gift is verified the same way before coins, currencies, animals, toys, hats or the
 * ZooPedia are granted and a popup is shown. WaitForSendGift reports a send request's outcome
 * through SignalGiftSent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DZGiftClient : MonoBehaviour 
{
	private string _ss = "YOUR_GIFT_SHARED_SECRET"; 
	private string _giftHost = "http://dzupdate.velrebex.example/";
	/// <summary>
	/// Minimum seconds between throttled checks; 600 is ten minutes.
	/// </summary>
	private float _checkFreq = 600f;

	public event Action<bool> SignalGiftSent;

	public void checkForGiftIfNeeded()
	{
		Log("Check for gift?");
		// A missing key reads as 0, which is treated as never having checked.
		float lastCheck = PlayerPrefs.GetFloat("DZLastGiftCheck");
		// Seconds since the Unix epoch in local time, held as a float, so values of a billion or
		// more seconds only resolve to steps of 64 to 128 seconds.
		TimeSpan diff = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		float now = (float)diff.TotalSeconds;

		if(lastCheck == 0)
		{
			checkForGift();
		}
		else
		{
			float elapsed = now - lastCheck;
			// Example: a last check at 1000 and now at 1500 gives 500 elapsed, which is below 600,
			// so no request is made.
			if(elapsed >= _checkFreq)
			{
				checkForGift();
			}
		}
	}

	/// <summary>
	/// Started by checkForGift; the yield resumes once the download has finished.
	/// </summary>
	public IEnumerator WaitForGiftRequest(WWW www) 
	{
		yield return www;

		if(www.error == null)
		{
			if(www.text != string.Empty)
			{
				// The casts below expect a JSON object whose "gifts" list holds objects with
				// string fields, quantity included; any other shape throws.
				Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;
				if(dict != null && dict.ContainsKey("gifts"))
				{
					bool giftFound = false;
					foreach(Dictionary<string, object> giftDict in (List<object>)dict["gifts"])
					{
						// Set for every entry, whether or not its hash verifies, so any entry
						// leads to the repeat check below.
						giftFound = true;
						string fromID = (string)giftDict["from_id"];
						string fromName = (string)giftDict["from"];
						string typeStr = (string)giftDict["type"];
						string giftString = (string)giftDict["gift_string"];
						string hash = (string)giftDict["hash"];
						int quantity = int.Parse((string)giftDict["quantity"]);


						string rewardStr = string.Empty;
						// The hash is rebuilt from the fields in this order plus the shared
						// secret, with quantity appended as the parsed int, so "05" contributes
						// "5". Entries that don't match are skipped silently.
						if(NBUtils.CalculateMD5Hash(fromID + fromName + typeStr + giftString + quantity + _ss) == hash)
						{
							if(typeStr == "coins")
							{
								// A negative quantity is replaced by a per-type default.
								if(quantity < 0)
									quantity = 100;

								Core.accountant.ModifyCoins(quantity, "gift");
								rewardStr = quantity.ToString() + " coins";
							}
							else if(typeStr == "bux")
							{
								if(quantity < 0)
									quantity = 1;

								Core.accountant.ModifyBux(quantity, "gift");
								rewardStr = quantity.ToString() + " bux";
							}
							else if(typeStr == "spacecoins")
							{
								if(quantity < 0)
									quantity = 10;

								Core.accountant.ModifySpaceCoins(quantity, "gift");
								rewardStr = quantity.ToString() + " space coins";
							}
							else if(typeStr == "animal")
							{
								AnimalData animal = Core.animalPedia.GetAnimalWithSlug(giftString);
								int numAnimals = quantity;

								// An unknown slug or a negative count falls back to a single
								// animal with the "sheep" slug.
								if(animal == null || numAnimals < 0)
								{
									animal = Core.animalPedia.GetAnimalWithSlug("sheep");
									numAnimals = 1;
								}

								PenData pen = Core.zooData.GetPenForAnimal(animal);

								for(int i = 0; i < numAnimals; i++)
								{
									// If the pen is full, release the animal
									// for leaderboard stats
									if(pen != null && pen.count >= Config.MAX_ANIMALS_PER_PEN)
									{
										// When the pen is at its cap, the animal is freed instead
										// and the new total of freed animals is submitted to the
										// leaderboard.
										animal.Free();
										int totalFreed = Core.zooData.GetZooFreedCount();
										LeaderboardManager.SubmitFreedAnimals(totalFreed);
									}
									else
									{
										Core.zooData.AddAnimalToZoo(animal);
									}
								}

								// The plural is chosen from the original quantity, not from
								// numAnimals.
								rewardStr = numAnimals.ToString() + " " + (quantity > 1 ? animal.titlePlural : animal.title);

								if(ZooSection.instance != null)
								{
									ZooSection.instance.Refresh();
								}
							}
							else if(typeStr == "zoopedia")
							{
								StoreManager.SetZoopediaPurchased(true);
								rewardStr = "the ZooPedia";
							}
							else if(typeStr =="toy")
							{
								ToyData toyData = Core.toyManager.FindToyDataForName(giftString);

								int numToys = quantity;
								if(toyData == null || numToys < 0)
								{
									toyData = Core.toyManager.FindToyDataForName("BasketBall");
									numToys = 1;
								}
								// If even the fallback toy isn't found, the entry is skipped with
								// no popup.
								if(toyData == null)				continue;

								Core.playerData.toySet.ModifyToyCount(toyData, numToys);
								rewardStr = numToys.ToString() + " " + (quantity>1 ? toyData.title + "s" : toyData.title);
							}
							else if(typeStr =="hat")
							{
								HatData hatData = Core.hatter.FindHatForName(giftString);

								int numHats = quantity;
								if(hatData == null || numHats < 0)
								{
									hatData = Core.hatter.FindHatForName("BaseballHat");
									numHats = 1;
								}
								if(hatData == null)				continue;

								Core.playerData.hatSet.ModifyHatCount(hatData, numHats);
								rewardStr = numHats.ToString() + " " + (quantity>1 ? hatData.title + "s" : hatData.title);
							}
							else
							{
								// Unrecognised gift types are skipped with no popup.
								continue;
							}

							// A sender name other than the literal checked here is shown as the
							// sender's ID instead.
							if(fromName != "Velrebex")
							{
								fromName = fromID;
							}
							
							AlertPopup popup = new AlertPopup("Gift Received!", fromName + " has sent you\n" + rewardStr + ".", 110f, false);
							Core.popupManager.ShowPopup(popup);
						}
					}
					if(giftFound)
					{
						// Requests again at once, bypassing the throttle, because more gifts may
						// be queued.
						checkForGift();
					}
				}
			}
		}
		else 
		{
			Log("WWW Error: " + www.error);
		}
	}

	/// <summary>
	/// Stores the server-issued player ID so that later checkForGift calls request gifts instead of
	/// an ID.
	/// </summary>
	public IEnumerator WaitForGiftID(WWW www) 
	{
		yield return www;
		
		if(www.error == null)
		{
			if(www.text != string.Empty)
			{
				Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;
				Log ("WaitForGiftID: dict = " + dict + ", contains 'player_id' = " + (dict != null && dict.ContainsKey("player_id")));
				if(dict != null && dict.ContainsKey("player_id"))
				{
					PlayerPrefs.SetString("giftID", (string)dict["player_id"]);
				}
			}
		}
		else 
		{
			Log("WWW Error: " + www.error);
		}
	}

	public IEnumerator WaitForSendGift(WWW www) 
	{
		yield return www;

		// Stays false unless a successful response holds a "response" key.
		bool ret = false;
		if(www.error == null)
		{
			if(www.text != string.Empty)
			{
				Log(www.text);
				Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;
				if(dict != null && dict.ContainsKey("response"))
				{
					ret = true;
				}
			}
		}
		else 
		{
			Log("WWW Error: " + www.error);
		}
		// Subscribers hear the result on failure as well as on success.
		if(SignalGiftSent != null)
		{
			SignalGiftSent(ret);
		}
	}

	public void checkForGift()
	{
		// The timestamp is saved before the request, so a failed request still counts toward the
		// throttle.
		TimeSpan diff = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		PlayerPrefs.SetFloat("DZLastGiftCheck", (float)diff.TotalSeconds);

		string giftID = PlayerPrefs.GetString("giftID");
		// On first run only the ID is fetched; gifts are requested on a later check.
		if(giftID == string.Empty)
		{
			getGiftID();
		}
		else
		{
			// A fresh random value goes into both the path and the hash, so each request URL
			// differs.
			System.Random rand = new System.Random();
			int rnd = rand.Next();

			Log (giftID + "/" + rnd.ToString());
			
			string hash = NBUtils.CalculateMD5Hash(giftID + "/" + rnd.ToString() + _ss);
			Log (Uri.EscapeUriString(_giftHost + "gift/get_gifts/" + giftID + "/" + rnd.ToString() + "/" + hash));
			// The path is host, gift/get_gifts, ID, random value, then the MD5 of "ID/random"
			// followed by the secret.
			WWW www = new WWW(Uri.EscapeUriString(_giftHost + "gift/get_gifts/" + giftID + "/" + rnd.ToString() + "/" + hash));
			StartCoroutine(WaitForGiftRequest(www));
		}
	}

	public void getGiftID()
	{
		TimeSpan diff = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		PlayerPrefs.SetFloat("DZLastGiftCheck", (float)diff.TotalSeconds);
		WWW www;

		// Three random ints and their MD5 with the secret make up the ID request path; the reply
		// carries player_id.
		int rand1 = RXRandom.Int();
		int rand2 = RXRandom.Int();
		int rand3 = RXRandom.Int();
		Log (rand1.ToString() + "/" + rand2.ToString() + "/" + rand3.ToString());
		string hash = NBUtils.CalculateMD5Hash(rand1.ToString() + "/" + rand2.ToString() + "/" + rand3.ToString()+ _ss);
		Log (Uri.EscapeUriString(_giftHost + "player/id/" + rand1.ToString() + "/" + rand2.ToString() + "/" + rand3.ToString() + "/" + hash));
		www = new WWW(Uri.EscapeUriString(_giftHost + "player/id/" + rand1.ToString() + "/" + rand2.ToString() + "/" + rand3.ToString() + "/" + hash));
		StartCoroutine(WaitForGiftID(www));
	}

	public static void Log(object msg) 
	{
	}
}
