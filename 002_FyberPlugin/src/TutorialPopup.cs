/*
 * Shows a speech-bubble popup with the character Sue sliding in and reading a list of messages.
 * Show starts the first message. Next advances through the messages, and on the last one Ok
 * replaces Next and closes the popup. Sue opens and closes her mouth word by word on her own
 * update timer, started by Say.
 */
using System;

using UnityEngine;
using System.Collections.Generic;

public class TutorialPopup : Popup
{
	public Sue sue;
	public string[] messages;
	public SimpleButton okButton;
	public SimpleButton nextButton;
	public DualLabel messageLabel;
	/// <summary>
	/// Starts at -1 so the first ShowNextMessage call, made from Show, displays index 0.
	/// </summary>
	public int messageIndex = -1;

	public TutorialPopup (float height, params string[] messages) : base()
	{
		this.messages = messages;
		// The container is created before Setup, because the overridden Setup inserts the
		// background into it.
		AddChild (contentContainer = new FContainer ());
		Setup (146f, height);
		
		AddChild (sue = new Sue ());
		sue.scale = 1.5f;
		
		messageLabel = new DualLabel (DZFonts.MEDIUM_BOLD, string.Empty, DZColors.SPEECH_TEXT, DZColors.SPEECH_TEXT_SHADOW);
		messageLabel.y = 5;
		contentContainer.AddChild (messageLabel);
		contentContainer.y = 5;
		
		AddChild (okButton = new SimpleButton ("Ok!", 50, 30, SimpleButtonColor.Green, false));
		AddChild (nextButton = new SimpleButton ("Next!", 50, 30, SimpleButtonColor.Cyan, false));
		
		okButton.isVisible = false;
		
		okButton.SignalTap += delegate (SimpleButton button) {
			Core.popupManager.CloseCurrentPopup ();
		};
		
		nextButton.SignalTap += delegate (SimpleButton button) {
			ShowNextMessage ();
		};
		
		// When tutorials are turned off, Ok is tapped automatically after 0.1s, so the popup
		// closes on its own.
		if (!Config.SHOULD_SHOW_TUTORIALS) {
			Futile.instance.StartDelayedCallback (delegate {
				okButton.SignalTap (okButton);
			}, 0.1f);
		}
	}

	public override void Setup (float width, float height)
	{
		this.width = width;
		this.height = height;
		
		// Inserted at index 0 so the background sits behind the message label added after it.
		contentContainer.AddChildAtIndex (bg = new FSliceButton (width, height, "UI/Rounded3", "UI/Rounded3"), 0);
		bg.SetColors (DZColors.SPEECH_BG, DZColors.SPEECH_BG);
	}

	public override void Show (float delay)
	{
		delay += 0.2f;

		// Ok sits just under the bubble's right edge, 3 units below it. Next shares its position,
		// and only one of the two is visible at a time.
		okButton.SetPosition (contentContainer.x + bg.width / 2 - okButton.width / 2, contentContainer.y - bg.height / 2f - okButton.height / 2 - 3);
		nextButton.SetPosition (okButton.GetPosition ());
		// Sue starts 100 units past the left screen edge and slides in until that edge.
		sue.x = -Config.WIDTH / 2f - 100;
		sue.y = -Config.HEIGHT / 2f;
		Go.to (sue, 0.6f, new TweenConfig ().x (-Config.WIDTH / 2f).setDelay (delay).expoOut ());

		contentContainer.alpha = 0;
		contentContainer.scale = 0.8f;
		Go.to (contentContainer, 0.4f, new TweenConfig ().floatProp ("scale", 1).setDelay (delay).setEaseType (EaseType.BackOut));
		Go.to (contentContainer, 0.2f, new TweenConfig ().floatProp ("alpha", 1).setDelay (delay));
		
		nextButton.scale = 0;
		Go.to (nextButton, 0.4f, new TweenConfig ().floatProp ("scale", 1).setDelay (delay + 0.1f).setEaseType (EaseType.BackOut));
		
		ShowNextMessage ();
	}

	private void ShowNextMessage ()
	{
		messageIndex++;

		// Requires messageIndex to stay below messages.Length; Next is hidden on the last message,
		// so it cannot advance past the end.
		string message = messages [messageIndex];

		sue.Say (message, 0.5f);
		messageLabel.text = message;
		messageLabel.alpha = 0;
		// Stops any earlier fade so a quick tap restarts the fade from zero.
		Go.killAllTweensWithTarget (messageLabel);
		Go.to (messageLabel, 0.5f, new TweenConfig ().alpha (1).setDelay (0.1f));

		// Make buttons appear
		if (messageIndex >= messages.Length - 1) {
			okButton.isVisible = true;
			nextButton.isVisible = false;
			
			okButton.scale = 0;
			Go.killAllTweensWithTarget (okButton);
			Go.to (okButton, 0.3f, new TweenConfig ().floatProp ("scale", 1).setDelay (0.4f).setEaseType (EaseType.BackOut));
		} else {
			okButton.isVisible = false;
			nextButton.isVisible = true;
			
			// On the first message Next is already scaling in from Show, so it is not restarted
			// here.
			if (messageIndex != 0) {
				nextButton.scale = 0;
				Go.killAllTweensWithTarget (nextButton);
				Go.to (nextButton, 0.3f, new TweenConfig ().floatProp ("scale", 1).setDelay (0.4f).setEaseType (EaseType.BackOut));
			}
		}
	}

	public override void Close ()
	{
		Go.killAllTweensWithTarget (sue);
		Go.to (sue, 0.2f, new TweenConfig ().x (-Config.WIDTH / 2f - 100).expoIn ());

		Go.killAllTweensWithTarget (contentContainer);
		// Only this tween removes the popup, once the bubble has faded out. Sue and the buttons
		// animate out alongside it.
		Go.to (contentContainer, 0.2f, new TweenConfig ().floatProp ("scale", 0.1f).floatProp ("alpha", 0).setEaseType (EaseType.Linear).onComplete (delegate {
			RemoveFromContainer ();
		}));
		
		Go.killAllTweensWithTarget (okButton);
		Go.to (okButton, 0.2f, new TweenConfig ().floatProp ("scale", 0.1f).floatProp ("alpha", 0).setEaseType (EaseType.Linear));
		
		Go.killAllTweensWithTarget (nextButton);
		Go.to (nextButton, 0.2f, new TweenConfig ().floatProp ("scale", 0.1f).floatProp ("alpha", 0).setEaseType (EaseType.Linear));
	}

	/// <summary>
	/// Blocker taps are ignored, so the tutorial can only be left with its buttons.
	/// </summary>
	public override void HandleBlockerTap ()
	{
		// Do nothing
	}
	
	public override void Disable ()
	{
		okButton.button.isTouchable = false;
		nextButton.button.isTouchable = false;
		base.Disable ();
	}
}

/// <summary>
/// Draws the zookeeper from body, eyes and mouth sprites. She blinks on a frame cycle and animates
/// speech from the word queue set by Say.
/// </summary>
public class Sue : FContainer
{

	public FSprite body;
	public FSprite eyes;
	public FSprite mouth;
	public List<string> wordsLeft;

	FAtlasElement _eyesOpen;
	FAtlasElement _eyesClosed;
	FAtlasElement _mouthOpen;
	FAtlasElement _mouthClosed;
	float _timeUntilNextWord;
	float _timeUntilCloseMouth;

	public Sue ()
	{
		_eyesOpen = Futile.atlasManager.GetElementWithName ("Zookeeper/eyes");
		_eyesClosed = Futile.atlasManager.GetElementWithName ("Zookeeper/eyes_blink");
		_mouthClosed = Futile.atlasManager.GetElementWithName ("Zookeeper/mouth");
		_mouthOpen = Futile.atlasManager.GetElementWithName ("Zookeeper/mouth_open");
		
		// Uses the disco body while the accountant reports disco.
		string sueImage = Core.accountant.IsDisco () ? "Zookeeper/sue_disco" : "Zookeeper/sue";
		AddChild (body = new FSprite (sueImage));
		AddChild (eyes = new FSprite (_eyesOpen));
		AddChild (mouth = new FSprite (_mouthClosed));
		
		body.SetAnchor (0, 0);
		eyes.SetPosition (28, 48);
		mouth.SetPosition (26, 38);
		
		ListenForUpdate (HandleUpdate);
	}

	private void HandleUpdate ()
	{
		// The eyes stay closed for 13 of every 230 frames.
		if (Time.frameCount % 230 < 13) {
			eyes.element = _eyesClosed;
		} else {
			eyes.element = _eyesOpen;
		}

		if (_timeUntilCloseMouth > 0) {
			mouth.element = _mouthOpen;
			_timeUntilCloseMouth -= Time.deltaTime;
		} else {
			mouth.element = _mouthClosed;
		}

		if (wordsLeft != null) {
			// Each word lasts its length × 0.06s, at least 0.2s, and the mouth closes 0.1s before
			// that ends. Words with "." or "!" add 0.7s, and commas add 0.3s. For example,
			// "Hello," gets 0.36s plus 0.3s = 0.66s, with the mouth open for 0.26s.
			if (_timeUntilNextWord <= 0 && wordsLeft.Count > 0) {
				string word = wordsLeft.Shift ();
				
				_timeUntilNextWord = Mathf.Max (0.2f, word.Length * 0.06f);
				_timeUntilCloseMouth = _timeUntilNextWord - 0.1f;
				
				if (word.Contains (".") || word.Contains ("!")) {
					_timeUntilNextWord += 0.7f;
				} else if (word.Contains (",")) {
					_timeUntilNextWord += 0.3f;
				}
			} else {
				_timeUntilNextWord -= Time.deltaTime;
			}
		}
	}

	public void Say (string message, float delay)
	{
		// Newlines become spaces so that line breaks also split words. Consecutive spaces produce
		// empty words, which still take the 0.2s minimum.
		message = message.Replace ('\n', ' ');
		wordsLeft = new List<string> (message.Split (' '));
		// The first word waits for this delay before the mouth starts moving.
		_timeUntilNextWord = delay;
	}
}
