/*
 * Builds the cloud-save panel from the top down, with curY as a layout cursor that each block
 * moves further down. If cloud saves are available, it shows the recommended save, then every
 * other save as a button, then a settings button. Otherwise it shows a single unavailable message.
 * Each save button leads through one or two confirmation popups to CloudSave.Load, then closes the
 * popups and panels. A zoo-count line is always added, and the final curY sets the scroll range.
 */
using System.Collections.Generic;

public class CloudPanel : Panel {
	
	public CloudPanel() : base(PanelType.Cloud) {
		Setup (Config.PANEL_WIDTH + 10, Config.PANEL_HEIGHT);
		
		DualLabel saveLabel = new DualLabel (DZFonts.MEDIUM_BOLD, Core.cloudManager.simpleName);
		contentContainer.AddChild (saveLabel);
		saveLabel.y = -15;
		
		SetupSaves ();
		
		ListenForUpdate (HandleUpdate);
	}
	
	public void SetupSaves() {
		bool cloudAvailable = Core.cloudManager.isAvailable;

		// A signed-in social user forces the shared cloud manager's isAvailable flag to true, so
		// later reads of that flag also see the cloud as available.
		if (UnityEngine.Social.localUser.authenticated) { 
			cloudAvailable = Core.cloudManager.isAvailable = true;          
		}

		bool hasAllZoo = false;
		
		float curY = 0f;
		// Save content starts at -45, below the panel title at -15 and the zoo-count label at -30.
		curY = -45f;
		
		if(cloudAvailable) {
			int maxPossibleInZoo = Core.zooData.GetMaxPossibleAnimalsInZoo();
			
			List<CloudSave> saves = Core.cloudManager.LoadCloudSaves ();
			
			CloudSave bestSave = Core.cloudManager.FindBestSave(saves);
			
			DualLabel recSaveLabel = new DualLabel (DZFonts.MEDIUM_BOLD, "Recommended Save");
			recSaveLabel.y = curY;
			contentContainer.AddChild (recSaveLabel);
			
			if(bestSave == null) {
				curY -= 15;
				
				DualLabel noRecLabel = new DualLabel (DZFonts.MEDIUM, "No recommended saves found.");
				noRecLabel.y = curY;
				contentContainer.AddChild (noRecLabel);
			} else {
				// A recommended save whose zoo is full switches the summary line below from the
				// zoo animal count to the freed count.
				if(bestSave.summary.animalsInZoo >= maxPossibleInZoo) {
					hasAllZoo = true;
				}
				
				curY -= 30;
				
				SimpleButton recSaveButton = CreateSaveButton(bestSave, SimpleButtonColor.Cyan, true);
				recSaveButton.y = curY;
				contentContainer.AddChild (recSaveButton);
				
				curY -= 20;
			}
			
			curY -= 15;
			DualLabel otherLabel = new DualLabel (DZFonts.MEDIUM_BOLD, "Other Saves");
			otherLabel.y = curY;
			contentContainer.AddChild (otherLabel);
			
			curY -= 5;
			
			// There are "other" saves unless the list is null or empty, or its only entry is the
			// recommended save. For example, saves = [A] with best save A shows "No other saves
			// found".
			bool numSavesIsGreaterThanOne = true;
			
			if(saves == null || saves.Count == 0) {
				numSavesIsGreaterThanOne = false;
			}
			else if(saves.Count == 1 && saves[0] == bestSave) {
				numSavesIsGreaterThanOne = false;
			}
			
			if(numSavesIsGreaterThanOne) {
				
				for(int i = 0; i < saves.Count; i++) {
					CloudSave cloudSave = saves[i];
					
					// The recommended save is skipped by reference, because it already has its own
					// button above.
					if(cloudSave != bestSave) {
						curY -= 25f;
						
						SimpleButton saveButton = CreateSaveButton(cloudSave, SimpleButtonColor.Blue, false);
						saveButton.y = curY;
						contentContainer.AddChild (saveButton);
						
						curY -= 20;
					}
					
				}
			} else {
				curY -= 15;
				
				DualLabel otherLabel2 = new DualLabel (DZFonts.MEDIUM, "No other saves found.");
				otherLabel2.y = curY;
				contentContainer.AddChild (otherLabel2);
				
				
			}
			
			curY -= 15;
			
			// The button has no text of its own; the SETTINGS label is attached as a child at a
			// small offset.
			SimpleButton settingsButton = new SimpleButton (string.Empty, 41, 25, SimpleButtonColor.Cyan);
			settingsButton.y = curY;
			contentContainer.AddChild (settingsButton);
			
			curY -= 15;
			
			DualLabel settingsLabel = new DualLabel (DZFonts.SMALL_NARROW, "SETTINGS");
			settingsLabel.SetPosition (1, 2);
			settingsButton.AddChild (settingsLabel);
			
			settingsButton.SignalTap += delegate (SimpleButton b) {
				CloudSettings popup = new CloudSettings();
				Core.popupManager.ShowPopup (popup);
			};
			
		} else {

			DualLabel saveLabel2 = new DualLabel (DZFonts.MEDIUM, Core.cloudManager.simpleName + " is not available :(");
			saveLabel2.y = -Config.PANEL_HEIGHT*0.5f;
			AddChild (saveLabel2);
		}
		
		string text;
		
		if(hasAllZoo) {
			text = "You have freed " + Core.zooData.GetZooFreedCount() + " animals.";
		} else {
			text = "Your zoo has " + Core.zooData.GetZooAnimalCount() + " animals.";
		}

		DualLabel zooLabel = new DualLabel(DZFonts.SMALL, text);
		zooLabel.y = -30;
		
		float textWidth = zooLabel.textWidth;
		
		// The box is 10 wider than the label text. It is anchored at its top centre, 3 above the
		// label.
		AddBorderBox (0, zooLabel.y+3, textWidth+10, 10);
		
		contentContainer.AddChild(zooLabel);

		RXWatcher.Watch (zooLabel);

		// Scrolling covers how far the cursor ran past the visible height, plus 20 of margin. For
		// example, curY -250 with height 200 gives 70.
		float scrollAmount = -curY - height + 20;

		EnableScrolling (scrollAmount);
	}
	
	/// <summary>
	/// Builds a button titled with the save's device name. Its sub-label shows the freed count for
	/// a full zoo, or the animal count otherwise, with the save's timestamp. The tap handler
	/// captures saveData and isBestSave for the popups.
	/// </summary>
	private SimpleButton CreateSaveButton(CloudSave saveData, SimpleButtonColor buttonColor, bool isBestSave) {
		SimpleButton button = new SimpleButton (saveData.deviceName, 140, 40, buttonColor);
		string timeStr = DZUtils.GetTicksAsDateString(saveData.summary.ticks);
		
		int maxPossibleInZoo = Core.zooData.GetMaxPossibleAnimalsInZoo();

		if(saveData.summary.animalsInZoo >= maxPossibleInZoo) {

			button.AddSubLabel(new DualLabel (DZFonts.SMALL, saveData.summary.animalsFreed + " FREED (" + timeStr + ")", UnityEngine.Color.white, DZColors.TEXT_SHADOW), 5, -4);
			
		} else {

			button.AddSubLabel(new DualLabel (DZFonts.SMALL, saveData.summary.animalsInZoo + " ANIMALS  (" + timeStr + ")", UnityEngine.Color.white, DZColors.TEXT_SHADOW), 5, -4);
			
		}
		
		button.SignalTap += delegate(SimpleButton b) {
			AlertPopup alert;

			// A save from a newer data version only gets an informational alert with no OK handler
			// attached, so it can't be loaded from here.
			if(saveData.summary.version > Core.dataVersion) {
				alert = new AlertPopup("Incompatible save", "Sorry, but this save\nis from a newer version\nof the game.", 110, false);
			} else {
				alert = new AlertPopup("Load from " + Core.cloudManager.simpleName + "?", "Are you sure you want to\nload the game from\n" + saveData.deviceName + "?\n\nThis will overwrite\nyour current game.", 140, true);
				
				alert.okButton.SignalTap += delegate(SimpleButton but) {
					// The recommended save loads after one confirmation. Any other save needs a
					// second confirmation, because it may be older than the current game.
					if(isBestSave) {
						saveData.Load();
						Core.popupManager.CloseCurrentPopup();
						Core.panelManager.CloseOpenPanels();
					} else {
						//warn them if it's an older save
						AlertPopup confirmAlert = new AlertPopup("Confirm load from " + Core.cloudManager.simpleName + "?", "This save data may be older\nthan your current game. Are\nyou sure you want to load it?", 140, true);
						confirmAlert.okButton.SignalTap += delegate(SimpleButton warnBut) {
							saveData.Load();
							Core.popupManager.CloseCurrentPopup();
							Core.panelManager.CloseOpenPanels();
						};

						Core.popupManager.ShowPopup(confirmAlert);
					}
					
				};
			}
			
			Core.popupManager.ShowPopup(alert);
		};
		
		return button;
	}
	
	/// <summary>
	/// Anchor (0.5, 1) makes boxY the top edge and boxX the horizontal centre. The box is tinted
	/// popup brown at 40% alpha.
	/// </summary>
	public void AddBorderBox(float boxX, float boxY, float boxW, float boxH) {
		FSliceSprite line1 = new FSliceSprite("UI/Rounded2_InnerShadow", boxW, boxH, 4, 4, 4, 4);
		line1.color = DZColors.POPUP_BROWN.CloneWithNewAlpha(0.4f);
		line1.SetAnchor(0.5f, 1);
		line1.SetPosition(boxX, boxY);
		contentContainer.AddChild(line1);
	}
}
