/*
 * Hosts one explore page at a time, starting with a ScratchPage for the region passed in. The
 * section is reachable through the static instance until Destroy. ShowPage closes any previous
 * page and delays the new page's Show longer after a swap. It also records the region for scratch
 * pages and, when enabled, caches a Chartboost rewarded video.
 */
using UnityEngine;
using ChartboostSDK;

public class ExploreSection : Section
{
	public static ExploreSection instance=null;

    public RegionData currentRegion;

    public bool isOnGameOver;

    protected ExplorePage _currentPage;


	#region Initialization
	public ExploreSection(object sectionData) : base(SectionType.Explore)
    {
		instance = this;
        UpdateWithData(sectionData);
        ShowPage(new ScratchPage(sectionData as RegionData));
		ListenForUpdate(HandleUpdate);

        Core.tutor.HandleExploreSectionStart();
    }   

    void HandleUpdate()
    {
    }


	#endregion

    public void ShowPage(ExplorePage page)
    {
        isOnGameOver = false;
        float delay = 0.2f;
        if (_currentPage != null)
        {
            _currentPage.Close();
            _currentPage = null;           
            // The first page shows after 0.2 s and a replacement after 0.55 s, giving the old page
            // time to close.
            delay += 0.35f;
        }
        _currentPage = page;
        _currentPage.y = Config.HALF_HEIGHT - Config.SECTION_HEIGHT / 2;
        _currentPage.Show(delay);
        // currentRegion changes only for scratch pages. Other pages keep the previous region.
        if (_currentPage is ScratchPage)
        {
            currentRegion = (_currentPage as ScratchPage).region;
        }
        AddChild(_currentPage);


        if(Config.CHARTBOOST_VID_ENABLED)
        {
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }
    }

	public override void Destroy()
	{
		// Clears the static reference so later code cannot reach a destroyed section.
		instance=null;
        if (_currentPage != null)
        {
            _currentPage.Close();
            _currentPage = null;
        }

    }

}
