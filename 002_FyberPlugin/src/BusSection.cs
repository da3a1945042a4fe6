/*
 * Section for the bus game. On creation it records itself as instance, shows a BusGamePage, and
 * notifies the tutor and the sound player. ShowPage closes any current page before adding the new
 * one and adds 0.35 s to the delay passed to Show. Destroy closes the page and clears instance.
 */
using UnityEngine;

public class BusSection : Section
{
	public static BusSection instance = null;
	protected BusPage _currentPage;
	public bool isFunky;

	public BusSection(object sectionData) : base(SectionType.Bus)
	{
		instance = this;
		
		UpdateWithData(sectionData);

		isFunky = Core.zooData.CheckIfFunky();

		ShowPage(new BusGamePage());

		ListenForUpdate(HandleUpdate);

		Core.tutor.HandleBusSectionStart();
		FXPlayer.BusSectionStart();
	}
	
	void HandleUpdate()
	{
	}
	
	public void ShowPage(BusPage page)
	{
		float delay = 0.2f;
		if (_currentPage != null)
		{
			_currentPage.Close();
			_currentPage = null;
			delay += 0.35f;
		}
		
		_currentPage = page;
		_currentPage.y = Config.HALF_HEIGHT - Config.SECTION_HEIGHT/2;
		_currentPage.Show(delay);
		AddChild(_currentPage);
	}
	
	public override void Destroy ()
	{
		instance = null;
		
		if (_currentPage != null)
		{
			_currentPage.Close();
			_currentPage = null;
		}
	}
}
