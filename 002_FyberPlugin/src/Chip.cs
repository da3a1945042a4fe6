/*
 * Each Chip is one tile of the scratch grid. It has a background sprite under a front button, and
 * taps on the button are forwarded to the owning ChipGrid. Revealing the chip places its token
 * between the background and the front, then scales the token in. Setting canBeCollected to true
 * fades in a blinking ChipHighlight whose press also reaches the grid. Setting it to false fades
 * that highlight out and detaches it.
 */
using UnityEngine;
public class Chip:FContainer
{
	public ChipGrid grid;
	public int col;
	public int row;
	public int index;
	public FSprite bgSprite;
	
	public FButton frontButton;
	public bool doesHaveCollidable = false;
	public Token token;
	
	public bool hasBeenRevealed = false;
	public bool hasBeenCollected = false;
	private bool _canBeCollected = false;
	
	public ChipHighlight highlight;
	
	public Chip (ChipGrid grid, int col, int row, int index) : base ()
	{
		this.grid = grid;
		this.col = col;
		this.row = row;
		this.index = index;
		
		bgSprite = new FSprite(grid.basePath + "ChipBG");
		AddChild(bgSprite);
		bgSprite.SetPosition(-0.5f, 0.5f);
		
		frontButton = new FButton(grid.basePath + "ChipFront", grid.basePath + "ChipFrontHighlight");
		AddChild(frontButton);
		
		frontButton.SignalRelease += HandleButtonTap;
	}
	
	private void HandleButtonTap (FButton button)
	{
		grid.HandleChipTap(this);
	}
	
	public void ShowToken ()
	{
		if (token == null){
			return;
		}
		token.ShowOnChip(this);
		// Index 1 puts the token directly above bgSprite (child 0), so it stays underneath the
		// front button while that button is still attached.
		AddChildAtIndex(token, 1);
		token.scale = 0;
		Go.to(token, 0.3f, new TweenConfig().scaleXY(1).backOut());
	}
	
	private void UpdateCanBeCollected ()
	{
		if (_canBeCollected){
			if (highlight == null){
				AddChild(highlight = new ChipHighlight());
				highlight.SetPosition(bgSprite.GetPosition());
				highlight.alpha = 0;
				Go.to(highlight, 0.3f, new TweenConfig().floatProp("alpha", 0.95f));
				
				highlight.button.SignalPress += HandleButtonTap;
			}
		}else{
			if (highlight != null){
				Go.killAllTweensWithTarget(highlight);
				// A local copy is needed because the highlight field is nulled below, and the
				// completion callback must still remove this particular highlight once its fade
				// ends.
				ChipHighlight fadingHighlight = highlight;
				Go.to(fadingHighlight, 0.2f, new TweenConfig().floatProp("alpha", 0).onComplete(tween => fadingHighlight.RemoveFromContainer()));
				
				highlight.button.SignalPress -= HandleButtonTap;
				highlight = null;
			}
		}
	}
	
	public bool canBeCollected {
		get {
			return _canBeCollected;
		}
		set {
			// UpdateCanBeCollected runs only on a real change, so setting true twice never stacks
			// two highlights.
			if (_canBeCollected != value){
				_canBeCollected = value;
				UpdateCanBeCollected();
			}
		}
	}
}
public class ChipHighlight:FContainer
{
	public FButton button;
	/// <summary>
	/// A random phase keeps highlights that were created together from blinking in step.
	/// </summary>
	public float timeOffset = RXRandom.Float();
	
	public ChipHighlight():base ()
	{
		AddChild(button = new FButton ("Explore/ChipHighlight"));
		ListenForUpdate(HandleUpdate);
	}
	
	private void HandleUpdate ()
	{
		// When (Time.time + offset) % 0.3 is below 0.15 the sprite is tinted, otherwise it is
		// white, giving a 0.3 s blink split half and half.
		button.sprite.color = ((Time.time + timeOffset) % 0.3f < 0.15f) ? new Color(0.95f, 0.85f, 0.55f) : Color.white;
	}
}
