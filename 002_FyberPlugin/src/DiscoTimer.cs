/*
 * Shows the remaining party time, right-aligned, refreshed every frame from the player's disco
 * timer.
 */
using System;
using UnityEngine;

public class DiscoTimer : FContainer {
	private DualLabel _discoLabel;
	private DualLabel _timeLabel;
	
	public DiscoTimer() {
		_discoLabel = new DualLabel(DZFonts.SMALL, "DISCO LEFT:", new Color(1, 0.6f, 0.8f), DZColors.TEXT_SHADOW);
		_discoLabel.SetAnchor(1, 0.5f);
		_discoLabel.y = -2;
		AddChild(_discoLabel);
		
		_timeLabel = new DualLabel(DZFonts.MEDIUM_BOLD, string.Empty, new Color(1, 0.88f, 0.95f), DZColors.TEXT_SHADOW);
		AddChild(_timeLabel);
		_timeLabel.SetAnchor(1, 0.5f);
		_timeLabel.y = -10;
		
		ListenForUpdate(Update);
	}
	
	private void Update() {
		// Integer division truncates ticks to whole seconds, so 95.9 seconds left shows as 95.
		int seconds = (int) (Core.playerData.discoTimer.ticksLeft / TimeSpan.TicksPerSecond);
		_timeLabel.text = DZUtils.FormatTime(seconds, true);
	}
}
