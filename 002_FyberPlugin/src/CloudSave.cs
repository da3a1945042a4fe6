/// <summary>
/// One device's cloud entries, read in the constructor from the device_name_, device_global_ and
/// device_summary_ keys for the given slug. Load sends the stored global data to
/// Core.globalDataManager as if it came from the main file, then refreshes Core. Delete removes the
/// same three keys.
/// </summary>
public class CloudSave
{
	public string deviceSlug;
	public string deviceName;
	public string globalDataString;

	public CloudSaveSummary summary;

	public CloudSave (string deviceSlug)
	{
		this.deviceSlug = deviceSlug;
		this.deviceName = AndroidCloudBinding.GetInstance().GetStringForKey("device_name_"+deviceSlug);
		this.globalDataString = AndroidCloudBinding.GetInstance().GetStringForKey("device_global_"+deviceSlug);
		
		string summaryString = AndroidCloudBinding.GetInstance().GetStringForKey("device_summary_"+deviceSlug);
		this.summary = new CloudSaveSummary(summaryString);
	}

	public void Load ()
	{
		Core.globalDataManager.LoadDataFromString(globalDataString, false);
		Core.Refresh();
	}

	public void Delete ()
	{
		AndroidCloudBinding.GetInstance().RemoveStringForKey("device_name_"+deviceSlug);
		AndroidCloudBinding.GetInstance().RemoveStringForKey("device_global_"+deviceSlug);
		AndroidCloudBinding.GetInstance().RemoveStringForKey("device_summary_"+deviceSlug);
	}
}
