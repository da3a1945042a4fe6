/*
 * Downloads a JSON news file for the current data version and adds a news card when its "v" number
 * is higher than the stored news version. CheckForNews starts a coroutine on this component; the
 * coroutine fills newsData and then calls HandleNewsFile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DZNews : MonoBehaviour
{
    public static DZNews instance;

    public static string newsURL = "http://news.example/news/android/dz_news_";
    public static string urlSuffix = ".json";

    public Dictionary<string, object> newsData;

    public void CheckForNews()
    {
        if (Core.settingsData.toddlerModeOn) {
            return;
        }

        // The URL is the base plus Core.dataVersion plus ".json", so each data version reads its
        // own file.
        string url = newsURL + Core.dataVersion + urlSuffix;

        WWW www = new WWW(url);
        StartCoroutine(WaitForNewsFile(www, HandleNewsFile));
    }


    IEnumerator WaitForNewsFile(WWW www, System.Action<bool> onComplete)
    {
        yield return www;

        // newsData is cleared first, so a failed, empty or non-object download leaves it null and
        // onComplete is never called.
        newsData = null;

        if (www.error == null && www.text != string.Empty) {
            DZDebug.Log("News file contents: " + www.text);
            Dictionary<string, object> result = Json.Deserialize(www.text) as Dictionary<string, object>;

            if (result != null && onComplete != null) {
                newsData = result;
                onComplete(true);
            }
        }
    }

    void HandleNewsFile(bool success)
    {
        if (success && newsData != null) {
            int version = newsData.GetInt("v");

            // For example, a stored newsVersion of 3 and a file with v 4 adds a card, while an
            // equal or lower v adds nothing.
            if (Core.settingsData.newsVersion < version) {
                Core.cardManager.AddCard(new DZNewsCard(newsData), true);
            }
        }
    }

    void Start()
    {
        // instance is set only here, so it stays null until this component's Start has run.
        instance = this;
    }

}
