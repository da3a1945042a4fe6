/*
 * Base footer that keeps its lot's data and a nine-sliced background three units wider than
 * Config.WIDTH.
 */
using UnityEngine;

public class Footer : FContainer
{
    public LotData lotData;
	public FSliceSprite bg;

    public Footer(LotData lotData)
	{
		this.lotData = lotData;

		AddChild(bg = new FSliceSprite("UI/Footer/FooterBG", Config.WIDTH + 3, Config.FOOTER_HEIGHT, 16, 16, 16, 16));
		bg.SetPosition(0.25f, -0.67f);
	}

	public virtual void Destroy()
	{
	}
}
