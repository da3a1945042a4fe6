using UnityEngine;


public class SectionManager : FContainer {
	
	private Section _currentSection;
	
	private Blocker _blocker;
	private SectionType _nextSectionType;
	private object _nextSectionData;
	private FContainer _blockerContainer;
	
	public SectionManager() : base() {
		AddChild(_blockerContainer = new FContainer());
		
		// Start up with the zoo section
		_nextSectionType = SectionType.Zoo;
		_nextSectionData = null;
		
		_blocker = new Blocker(_blockerContainer, 1f);
		_blocker.hideDuration = 0.4f;
		
		_blocker.SignalShowComplete += HandleBlockerShowComplete;
		_blocker.SignalHideComplete += HandleBlockerHideComplete;
		
		_blocker.ShowInstantly();
	}
	
	private void HandleBlockerShowComplete() {
		// Setup the next section
		if(_currentSection != null) {
			_currentSection.Destroy();
			_currentSection.RemoveFromContainer();
		}
		
		if(_nextSectionType == SectionType.Zoo) {
			_currentSection = new ZooSection(_nextSectionData);
		}
		else if(_nextSectionType == SectionType.Explore) {
			_currentSection = new ExploreSection(_nextSectionData);
		}
		else if(_nextSectionType == SectionType.Bus) {
			_currentSection = new BusSection(_nextSectionData);
		}
		AddChildAtBack(_currentSection);
		
		// Clear all sections for the next one
		_nextSectionType = SectionType.None;
		_nextSectionData = null;
		
		// Hide the blocker
		_blocker.Hide();
		
		// Close all existing panels
		Core.panelManager.CloseOpenPanels();
	}
	
	private void HandleBlockerHideComplete() {
		_currentSection.Start();
		
		UpdateStatus();
	}
	
	public void ShowSection(SectionType sectionType) {
		ShowSection(sectionType, null);
	}
	
	public void ShowSection(SectionType sectionType, object sectionData) {
		ShowSection(sectionType, sectionData, 0.3f);
	}
	
	public void ShowSection(SectionType sectionType, object sectionData, float transitionDuration) {
		if(transitionDuration <= 0) {
			transitionDuration = 0.01f;
		}
		
		if(_nextSectionType != SectionType.None) {
			// Another section to show...
			
			if(_nextSectionType == sectionType) {
				// The next section we are going to was the one we just asked for, so only update its data
				_nextSectionData = sectionData;
				return;
			}
			else if(_currentSection.sectionType == sectionType) {
				// The thing we are going to is the current section
				
				// Get rid of the next thing we are going to
				_nextSectionType = SectionType.None;
				_nextSectionData = null;
				
				// Update the current section with the new data
				_currentSection.UpdateWithData(sectionData);
				
				// Cancel the blocker
				_blocker.Hide();
				
				return;
			}
		}
		
		if(_currentSection.sectionType == sectionType) {
			_currentSection.UpdateWithData(sectionData);
			return;
		}
		
		_currentSection.PrepareToClose();
		_nextSectionData = sectionData;
		_nextSectionType = sectionType;
		_blocker.Show(transitionDuration);
	}
	
	public void ForceShowSection(SectionType sectionType) {
		_nextSectionData = null;
		_nextSectionType = sectionType;
		_blocker.Show(0.1f);
	}
	
	public void UpdateStatus() {
		
	}
	
	public Section currentSection { get { return _currentSection; } }
}
