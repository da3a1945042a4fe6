/*
 * The entrance arch is a collidable that builds its own sprites in a holder: the arch, a sign, and
 * eight letter sprites stacked on the sign, which start hidden. In disco mode, Update lights the
 * letters one at a time every pulseTime seconds, fading each one in and the previous one out.
 * Leaving disco fades out the lit letter and resets the index. GoToMode tints the arch and sign.
 */
using UnityEngine;

public class ArchEntity : CollidableEntity
{
	/// <summary>
	/// The element name is empty because the sprites are built below. The collision rectangle
	/// matches EntranceCD.archCD.
	/// </summary>
	public ArchEntity(EntityArea entityArea, float startX, float startY) : base(new CollidableData(string.Empty, new RXRect(-63f, -10f, 38f, 14f)), entityArea, startX, startY)
	{
		this.holder = new FContainer();
		this.holder.SetPosition(startX, startY);
		this.arch = new FSprite(ArchEntity.path + "arch");
		this.arch.SetAnchor(0.5f, 0.02f);
		this.arch.SetPosition(0f, 0f);
		this.holder.AddChild(this.arch);
		Vector2 v = new Vector2(0f, 40f);
		this.sign = new FSprite(ArchEntity.path + "sign_off");
		this.sign.SetPosition(v);
		this.holder.AddChild(this.sign);
		RXWatcher.Watch(this.sign);
		this.discoLetters = new FSprite[8];
		string[] letterNames = new string[]
		{
			"D",
			"I",
			"S",
			"C",
			"O0",
			"Z",
			"O1",
			"O2"
		};
		for (int i = 0; i < 8; i++)
		{
			this.discoLetters[i] = new FSprite(ArchEntity.path + letterNames[i]);
			this.discoLetters[i].SetPosition(v);
			this.holder.AddChild(this.discoLetters[i]);
			this.discoLetters[i].alpha = 0f;
		}
		// Runs once at construction so the current mode's letter state applies immediately.
		this.Update();
	}

	public override void Update()
	{
		base.Update();
		if (this._zooMode == ZooMode.Disco)
		{
			this.timeToPulse -= Time.deltaTime;
			if (this.timeToPulse < 0f)
			{
				// Adding instead of resetting keeps the cadence: −0.02 left becomes 0.23, not
				// 0.25.
				this.timeToPulse += this.pulseTime;
				this.ShowNextDiscoLetter();
			}
		}
		else if (this.curDiscoLetter >= 0 && this.discoLetters[this.curDiscoLetter].isVisible)
		{
			// Runs only once after leaving disco, because setting the index to −1 stops the check
			// on later frames.
			Go.to(this.discoLetters[this.curDiscoLetter], this.fadeTime, new TweenConfig().floatProp("alpha", 0f, false));
			this.curDiscoLetter = -1;
		}
	}

	public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
	{
		if (this._zooMode == zooMode && this._penMode == penMode)
		{
			return;
		}
		this._penMode = penMode;
		this._zooMode = zooMode;
		Color to;
		if (this._zooMode == ZooMode.Disco)
		{
			to = DZColors.DISCO_TINT;
		}
		else
		{
			to = Color.white;
		}
		if (this.arch != null)
		{
			DZUtils.GoToColor(this.arch, duration, to);
		}
		if (this.sign != null)
		{
			DZUtils.GoToColor(this.sign, duration, to);
		}
	}

	private void ShowNextDiscoLetter()
	{
		int previousLetter = this.curDiscoLetter;
		// Wraps from 7 back to 0. Starting from −1, the first letter lit is 0 and there is nothing
		// to fade.
		this.curDiscoLetter = (this.curDiscoLetter + 1) % 8;
		if (previousLetter >= 0)
		{
			Go.to(this.discoLetters[previousLetter], this.fadeTime, new TweenConfig().floatProp("alpha", 0f, false));
		}
		Go.to(this.discoLetters[this.curDiscoLetter], this.fadeTime, new TweenConfig().floatProp("alpha", 1f, false));
	}

	public static string path = "Region/Entrance/arch/";

	public FSprite arch;

	public FSprite sign;

	public FSprite[] discoLetters;

	public float timeToPulse;

	public float fadeTime = 0.15f;

	public float pulseTime = 0.25f;

	public int curDiscoLetter = -1;
}
