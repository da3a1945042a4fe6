/*
 * Shows a badge that fades back and forth between a coins-per-minute figure and an animal count,
 * and opens the stats panel when tapped. The two tween callbacks hand control to each other in an
 * endless loop. The labels are refreshed only when the owning header calls Update.
 */
using UnityEngine;

public class CoinsPerMin : FContainer {
	public FSliceSprite bg;
	public DualLabel coinsLiveLabel;
	public DualLabel coinsDescLabel;
	public DualLabel animalsLiveLabel;
	public DualLabel animalsDescLabel;
	
	public FContainer coinsHolder;
	public FContainer animalsHolder;
	
	public FButton goButton;
	
	public CoinsPerMin() {
		float y = 0;
		float w = 48;
		float h = 18;
		
		AddChild(bg = new FSliceSprite("UI/Header/HeaderBG", w + 0, h + 0, 6, 6, 6, 6));
		// Anchored at top-left, the background spans x 0 to 48 and y -18 to 0, and both holders
		// centre their labels at w / 2.
		bg.SetAnchor(0, 1);
		bg.SetPosition(0, y);
		bg.color = new Color(0.2f, 0.2f, 0, 0.85f);
		
		AddChild(coinsHolder = new FContainer());
		AddChild(animalsHolder = new FContainer());
		
		coinsHolder.AddChild(coinsLiveLabel = new DualLabel(DZFonts.MEDIUM_BOLD, string.Empty, DZColors.COIN, DZColors.TEXT_SHADOW));
		coinsLiveLabel.SetAnchor(0.5f, 0.5f);
		coinsLiveLabel.SetPosition(w / 2, y - 4);
		
		coinsHolder.AddChild(coinsDescLabel = new DualLabel(DZFonts.TINY, "COINS/MIN", DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW));
		coinsDescLabel.SetAnchor(0.5f, 0.5f);
		coinsDescLabel.SetPosition(w / 2, coinsLiveLabel.y - 8 + 4);
		
		
		animalsHolder.AddChild(animalsLiveLabel = new DualLabel(DZFonts.MEDIUM_BOLD, string.Empty, DZColors.TEXT_FREED_GREEN, DZColors.TEXT_SHADOW));
		animalsLiveLabel.SetAnchor(0.5f, 0.5f);
		animalsLiveLabel.SetPosition(w / 2, y - 4);
		
		animalsHolder.AddChild(animalsDescLabel = new DualLabel(DZFonts.TINY, "ANIMALS", new Color(0.8f, 1, 0.8f), DZColors.TEXT_SHADOW));
		animalsDescLabel.SetAnchor(0.5f, 0.5f);
		animalsDescLabel.SetPosition(w / 2, animalsLiveLabel.y - 8 + 4);
		
		
		goButton = new FButton("Box");
		AddChild(goButton);
		goButton.sprite.isVisible = false;
		goButton.hitRect = new Rect(0, -h, w, h).CloneWithExpansion(3);
		goButton.SignalRelease += HandleGoRelease;
		
		// Animals start hidden, and the first OnCoinsFadeIn call starts the loop with coins
		// showing.
		animalsHolder.alpha = 0;
		
		OnCoinsFadeIn(null);
	}
	
	private void OnAnimalsFadeIn(AbstractTween obj) {
		Go.to(animalsHolder, 1, new TweenConfig().alpha(0).setDelay(2)); 
		Go.to(coinsHolder, 1, new TweenConfig().alpha(1).setDelay(2.7f).onComplete(OnCoinsFadeIn));
	}
	
	/// <summary>
	/// Coins stay for 9 s and fade out over 1 s, while animals start fading in at 9.7 s and finish
	/// at 10.7 s, overlapping the fade-out. OnAnimalsFadeIn then runs the mirror sequence with 2 s
	/// and 2.7 s delays.
	/// </summary>
	private void OnCoinsFadeIn(AbstractTween obj) {
		Go.to(coinsHolder, 1, new TweenConfig().alpha(0).setDelay(9)); 
		Go.to(animalsHolder, 1, new TweenConfig().alpha(1).setDelay(9.7f).onComplete(OnAnimalsFadeIn));
	}
	
	/// <summary>
	/// Not hooked to the update loop itself; ZooHeader calls it every tenth frame.
	/// </summary>
	public void Update() {
		double rate = Core.accountant.GetTotalCoinsPerMinute();
		// One decimal place, so 12.34 shows as "12.3".
		coinsLiveLabel.text = string.Format("{0:0.0}", rate);
		
		int animals = Core.zooData.GetZooAnimalCount();
		animalsLiveLabel.text = animals.ToString();
	}

	private void HandleGoRelease (FButton button) {
		FXPlayer.NormalButtonTap();
		
		Core.panelManager.ShowPanel(PanelType.Stats);
	}

}
