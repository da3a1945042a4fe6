/*
 * A layer for short effects: particle bursts, tap highlights, the bus explosion, and the coins
 * that fly to the wallet. Core keeps three of them (under the panels, over the nav bar, and over
 * the popups); callers convert positions into this layer with OtherToLocal. Every effect removes
 * itself when it is done.
 */
using UnityEngine;

public class EffectManager : FContainer
{
	/// <summary>
	/// Most coins one burst launches; bigger amounts are split over them.
	/// </summary>
	public const int MAX_FLY_COINS = 20;
	
	/// <summary>
	/// False only for the layer over the nav bar, which shows just tap highlights.
	/// </summary>
	public bool isFullLayer;
	
	public EffectManager (bool isFullLayer)
	{
		this.isFullLayer = isFullLayer;
	}
	
	/// <summary>
	/// Launches coins from position (in this layer) to the wallet on the nav bar. A negative amount
	/// means bux: -3 sends 3 bux. The coins' values add up to the amount, and each one credits its
	/// value to the accountant under source when it lands.
	/// </summary>
	public void DoCoinBurst (Vector2 position, int amount, string source)
	{
		bool isBux = amount < 0;
		int total = Mathf.Abs(amount);
		if(total == 0) return;
		
		int coinCount = Mathf.Min(total, MAX_FLY_COINS);
		int valuePerCoin = total / coinCount;
		// The first coins each carry one more, so the values sum to the total exactly.
		int coinsWithExtra = total % coinCount;
		
		Vector2 goalPos = GetWalletPosition(isBux);
		FAtlasElement element = Futile.atlasManager.GetElementWithName(isBux ? "Collectibles/Bux1" : "Collectibles/TipCoin1");
		BoxedInt numCompleted = new BoxedInt();
		
		for(int i = 0; i < coinCount; i++)
		{
			FlyCoin coin = new FlyCoin(goalPos, element, isBux, source);
			coin.realValue = valuePerCoin + (i < coinsWithExtra ? 1 : 0);
			coin.numCompleted = numCompleted;
			coin.shouldDoSound = true;
			coin.SetPosition(position);
			
			// Each coin starts flying outward in its own direction before the pull takes over.
			float angle = RXRandom.Range(0f, Mathf.PI * 2f);
			float speed = RXRandom.Range(1.5f, 4f);
			coin.speedX = Mathf.Cos(angle) * speed;
			coin.speedY = Mathf.Sin(angle) * speed;
			
			AddChild(coin);
		}
	}
	
	/// <summary>
	/// The bux or coin counter that the popup manager keeps over the nav bar, in this layer's
	/// space; the bottom centre of the screen if it is not there.
	/// </summary>
	private Vector2 GetWalletPosition (bool isBux)
	{
		FNode wallet = null;
		if(Core.popupManager != null)
		{
			if(isBux) wallet = Core.popupManager.buxLabel;
			else wallet = Core.popupManager.coinsLabel;
		}
		
		if(wallet != null && wallet.container != null)
		{
			// The counters draw their icon 11 points below their origin.
			return OtherToLocal(wallet, new Vector2(0, -11));
		}
		
		return new Vector2(0, -Config.HALF_HEIGHT + Config.NAVBAR_HEIGHT / 2f);
	}
	
	public void ShowParticleBurst (float x, float y, int count, string elementName, params Color[] colors)
	{
		ShowParticleBurst(x, y, count, elementName, 1f, 1f, colors);
	}
	
	/// <summary>
	/// count particles fly out from x,y and fade; speed and scale multiply their defaults. Each
	/// particle takes one of the colours at random.
	/// </summary>
	public void ShowParticleBurst (float x, float y, int count, string elementName, float speed, float scale, params Color[] colors)
	{
		if(count <= 0) return;
		
		FParticleSystem particleSystem = new FParticleSystem(count);
		AddChild(particleSystem);
		
		FParticleDefinition pd = new FParticleDefinition(elementName);
		float maxLifetime = 0;
		
		for(int i = 0; i < count; i++)
		{
			float angle = RXRandom.Range(0f, Mathf.PI * 2f);
			float particleSpeed = RXRandom.Range(20f, 80f) * speed;
			
			pd.x = x;
			pd.y = y;
			pd.speedX = Mathf.Cos(angle) * particleSpeed;
			pd.speedY = Mathf.Sin(angle) * particleSpeed;
			pd.lifetime = RXRandom.Range(0.4f, 0.9f);
			pd.startScale = RXRandom.Range(0.5f, 1f) * scale;
			pd.endScale = 0;
			pd.startRotation = RXRandom.Range(0f, 360f);
			pd.endRotation = pd.startRotation + RXRandom.Range(-180f, 180f);
			
			Color color = GetRandomColor(colors);
			pd.startColor = color;
			pd.endColor = color.CloneWithNewAlpha(0);
			
			maxLifetime = Mathf.Max(maxLifetime, pd.lifetime);
			particleSystem.AddParticle(pd);
		}
		
		RemoveAfter(particleSystem, maxLifetime);
	}
	
	/// <summary>
	/// Sparkles rise over a rect of a lot (in the lot's space), as when a new pen opens its doors.
	/// </summary>
	public void ShowParticleBox (Lot lot, Rect rect)
	{
		const int count = 40;
		
		Vector2 bottomLeft = OtherToLocal(lot, new Vector2(rect.x, rect.y));
		Vector2 topRight = OtherToLocal(lot, new Vector2(rect.x + rect.width, rect.y + rect.height));
		
		FParticleSystem particleSystem = new FParticleSystem(count);
		AddChild(particleSystem);
		
		FParticleDefinition pd = new FParticleDefinition("Extra/Particle_Star");
		float maxLifetime = 0;
		
		for(int i = 0; i < count; i++)
		{
			pd.x = RXRandom.Range(bottomLeft.x, topRight.x);
			pd.y = RXRandom.Range(bottomLeft.y, topRight.y);
			pd.speedX = RXRandom.Range(-5f, 5f);
			pd.speedY = RXRandom.Range(10f, 30f);
			pd.lifetime = RXRandom.Range(0.6f, 1.4f);
			pd.startScale = RXRandom.Range(0.4f, 1f);
			pd.endScale = 0;
			pd.startRotation = RXRandom.Range(0f, 360f);
			pd.endRotation = pd.startRotation + RXRandom.Range(-90f, 90f);
			
			Color color = RXRandom.Bool() ? Color.white : Color.yellow;
			pd.startColor = color;
			pd.endColor = color.CloneWithNewAlpha(0);
			
			maxLifetime = Mathf.Max(maxLifetime, pd.lifetime);
			particleSystem.AddParticle(pd);
		}
		
		RemoveAfter(particleSystem, maxLifetime);
	}
	
	/// <summary>
	/// A box of width by height, centred on offset in the target's space, flashes in color and
	/// fades out while it grows.
	/// </summary>
	public void ShowButtonHighlight (FNode target, Vector2 offset, float width, float height, Color color)
	{
		FSliceSprite highlight = new FSliceSprite("UI/ButtonHighlight", width, height, 4, 4, 4, 4);
		highlight.SetPosition(OtherToLocal(target, offset));
		highlight.color = color;
		highlight.alpha = 0.6f;
		AddChild(highlight);
		
		Go.to(highlight, 0.25f, new TweenConfig().floatProp("alpha", 0).floatProp("scale", 1.1f).removeWhenComplete());
	}
	
	/// <summary>
	/// A flash and a burst of fire and smoke where the bus crashed.
	/// </summary>
	public void ExplodeBus (float x, float y)
	{
		FSprite flash = new FSprite("Extra/Particle_Lumpy");
		flash.SetPosition(x, y);
		flash.color = new Color(1f, 0.9f, 0.5f);
		AddChild(flash);
		Go.to(flash, 0.4f, new TweenConfig().floatProp("scale", 4f).floatProp("alpha", 0).removeWhenComplete());
		
		ShowParticleBurst(x, y, 40, "Extra/Particle_Lumpy", 1.5f, 1.5f, new Color(1f, 0.6f, 0.1f), Color.yellow, new Color(0.3f, 0.3f, 0.3f));
	}
	
	private Color GetRandomColor (Color[] colors)
	{
		if(colors == null || colors.Length == 0) return Color.white;
		// Clamped in case the random range includes its top.
		return colors[Mathf.Min(colors.Length - 1, RXRandom.Range(0, colors.Length))];
	}
	
	/// <summary>
	/// Removes the node once its effect has run for duration seconds.
	/// </summary>
	private void RemoveAfter (FNode node, float duration)
	{
		Go.to(node, duration, new TweenConfig().floatProp("alpha", 1).removeWhenComplete());
	}
}
