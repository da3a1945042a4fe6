/*
 * Holds settings as a string dictionary in memory and syncs it with one Play Games cloud save
 * slot. The constructor loads the slot, the setters change only the in-memory copy, and
 * SaveToCloud must be called to upload it. Load and conflict results arrive through the listener
 * methods, which parse or merge bytes into the same shared currentData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class AndroidCloudBinding : GooglePlayGames.BasicApi.OnStateLoadedListener
{

    private static AndroidCloudBinding instance = null;
    public AndroidCloudData currentData;
    public PlayGamesPlatform platform;

    public const int SAVE_SLOT = 0;




    /// <summary>
    /// Created on first call, and that call also starts a cloud load through the constructor.
    /// </summary>
    public static AndroidCloudBinding GetInstance()
    {
        if (instance == null)
        {
            instance = new AndroidCloudBinding();
        }

        return instance;
    }

    public AndroidCloudBinding()
    {
        // The cast gives null when the active social platform is not a PlayGamesPlatform, and then
        // loading and saving do nothing.
        this.platform = Social.Active as PlayGamesPlatform;
        // currentData must exist before LoadFromCloud runs, because OnStateLoaded parses into it.
        this.currentData = new AndroidCloudData();

        this.LoadFromCloud();
    }

    public void LoadFromCloud()
    {
        if (this.platform != null)
        {
            this.platform.LoadState(SAVE_SLOT, this);
        }
    }

    public void SaveToCloud()
    {
        if (this.platform != null && this.currentData != null)
        {
            this.platform.UpdateState(SAVE_SLOT, this.currentData.GetBytes(), this);
        }
    }

    public bool IsAvailable()
    {
        if (this.platform == null)
        {
            return false;
        }

        return this.platform.IsAuthenticated();
    }

    public void SetString(string key, string val)
    {
        if (this.currentData == null)
        {
            return;
        }
        // Changes stay local until SaveToCloud uploads the whole dictionary.
        this.currentData.dict[key] = val;
    }

    public string GetStringForKey(string key)
    {
        if (this.currentData == null)
        {
            return null;
        }

        if (this.currentData.dict.ContainsKey(key))
        {
            return this.currentData.dict[key];
        }
        return null;
    }

    public void RemoveStringForKey(string key)
    {
        if (this.currentData == null)
        {
            return;
        }

        this.currentData.dict.Remove(key);
    }

    public List<string> GetAllKeys()
    {
        if (this.currentData == null)
        {
            return new List<string>();
        }

        // Returns a copy, so callers can remove keys while iterating it.
        return new List<string>(this.currentData.dict.Keys);
    }

    public void OnStateLoaded(bool success, int slot, byte[] bytes)
    {
        if (success && slot == SAVE_SLOT)
        {
            // ParseFromBytes clears first, so a successful load replaces every in-memory value,
            // including any set before the load returned.
            this.currentData.ParseFromBytes(bytes);
        }
    }

    public byte[] OnStateConflict(int slot, byte[] localBytes, byte[] serverBytes)
    {
        if (slot != SAVE_SLOT)
        {
            return new byte[0];
        }

        AndroidCloudData localData = new AndroidCloudData(localBytes);
        AndroidCloudData serverData = new AndroidCloudData(serverBytes);

        // Local values are written first and server values second, so on a shared key the server
        // wins, while keys only in currentData are kept. The merged bytes are returned as the
        // resolved state.
        var keyIter = localData.dict.Keys;

        foreach (var key in keyIter)
        {
            currentData.dict[key] = localData.dict[key];
        }

        keyIter = serverData.dict.Keys;
        //then iterate on the server data
        foreach (var key in keyIter)
        {
            currentData.dict[key] = serverData.dict[key];
        }

        return currentData.GetBytes();
    }

    public void OnStateSaved(bool success, int slot)
    {
        //nothing to do here
    }

}
