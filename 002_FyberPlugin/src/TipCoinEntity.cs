/*
 * A tip coin flies from its start point to its target along an arc in half a second, then bounces
 * its squash and stretch back to 1. Once added, it counts down Config.TIP_COIN_DURATION and blinks
 * its tint every 0.1 seconds, with stronger colours in the last quarter, and it removes itself
 * when the count runs out. A fresh tap inside its touch rectangle calls Collect, which plays the
 * effects and removes the coin. A negative coin count selects the bux tints and effects.
 */
using System;
using UnityEngine;

public class TipCoinEntity : Entity
{
	public TipCoinEntity(CoinType coinType, EntityArea entityArea, float startX, float startY, float targetX, float targetY) : base(entityArea, startX, startY)
	{
		this.coinType = coinType;
		this.startX = startX;
		this.startY = startY;
		this.targetX = targetX;
		this.targetY = targetY;
		this.coinContainer = new FContainer();
		string elementName = "Collectibles/TipCoin" + coinType.name;
		this.coinContainer.AddChild(this.coinSprite = new FSprite(elementName));
		this.coinSprite.anchorY = 0.12f;
		this.shadowSprite = new FSprite("Collectibles/TipCoinShadow");
		this.shadowSprite.alpha = 0.15f;
		this.timeUntilDead = Config.TIP_COIN_DURATION;
		this.flyTweenable.SignalChange += this.HandleFlyChange;
		this.flyTweenable.To(1f, 0.5f, new TweenConfig().setEaseType(EaseType.Linear).onComplete(new Action<AbstractTween>(this.HandleFlyComplete)));
		// Runs the fly handler once so the coin starts at its start point with zero width before
		// the tween's first change.
		this.HandleFlyChange();
		// Computed once from the coin's local rectangle, expanded by 5 so a tap just off the edge
		// still counts.
		this.coinLocalTouchRect = this.coinSprite.localRect.CloneWithExpansion(5f);
	}

	private void HandleFlyChange()
	{
		float amount = this.flyTweenable.amount;
		this.x = this.startX + (this.targetX - this.startX) * amount;
		this.y = this.startY + (this.targetY - this.startY) * amount;
		float maxHeight = 30f;
		// This is the height arc 4·30·t·(1−t). It is 0 at both ends and 30 at t = 0.5; at t = 0.25
		// it gives 22.5.
		float height = maxHeight * -4f * amount * (-1f + amount);
		this.coinSprite.y = height;
		// Ranges from 0.9 on the ground to 1.1 at the peak, so at t = 0.25 it is 0.9 + 0.2·0.75 =
		// 1.05.
		this.scaleRatio = 0.9f + 0.2f * (height / maxHeight);
	}

	public float scaleRatio
	{
		get
		{
			return this._scaleRatio;
		}
		set
		{
			this._scaleRatio = value;
			// Dividing by the ratio narrows the coin as it stretches taller. Scaling by the fly
			// amount makes it grow from zero width during flight, so once the amount is 1 and the
			// ratio is tweened to 1, the coin ends at 1×1.
			this.coinSprite.scaleX = this.flyTweenable.amount / this._scaleRatio;
			this.coinSprite.scaleY = this._scaleRatio;
			this.shadowSprite.width = this.coinSprite.localRect.width * 1.1f;
			this.shadowSprite.scaleY = 0.5f;
		}
	}

	private void HandleFlyComplete(AbstractTween obj)
	{
		// Stops any earlier scaleRatio tween on this entity so the settle tween alone drives it.
		Go.killAllTweensWithTarget(this);
		Go.to(this, 0.4f, new TweenConfig().floatProp("scaleRatio", 1f, false).setEaseType(EaseType.BackOut));
	}

	public override void HandleAdded()
	{
		base.HandleAdded();
		// Registration here is paired with the removal in HandleRemoved.
		this.entityArea.entitiesToUpdate.Add(this);
		this.entityArea.sortYContainer.AddChild(this.coinContainer);
		if (this.shadowSprite != null)
		{
			this.entityArea.shadowContainer.AddChild(this.shadowSprite);
		}
	}

	public override void Update()
	{
		if (this.timeUntilDead > 0f)
		{
			this.timeUntilDead -= Time.deltaTime;
			// Returns right after removal so a dead coin does no further tint or touch work.
			if (this.timeUntilDead <= 0f)
			{
				this.entityArea.RemoveEntity(this);
				return;
			}
			// Final quarter of the lifetime; with a duration of 8 this starts at 2 seconds left.
			if (this.timeUntilDead <= Config.TIP_COIN_DURATION * 0.25f)
			{
				if (this.coinType.coins < 0)
				{
					this.coinSprite.color = ((Time.time % 0.2f < 0.1f) ? new Color(0.5f, 0.7f, 0.9f) : Color.white);
				}
				else
				{
					this.coinSprite.color = ((Time.time % 0.2f < 0.1f) ? new Color(0.9f, 0.6f, 0.2f) : Color.white);
				}
			}
			else if (this.coinType.coins < 0)
			{
				this.coinSprite.color = ((Time.time % 0.2f < 0.1f) ? new Color(0.7f, 0.85f, 0.95f) : Color.white);
			}
			else
			{
				this.coinSprite.color = ((Time.time % 0.2f < 0.1f) ? new Color(0.9f, 0.9f, 0.6f) : Color.white);
			}
		}
		// Scans five touch slots. Only touches that just began and are not claimed by a touchable
		// above the zoo's touchTop priority can collect the coin.
		for (int i = 0; i < 5; i++)
		{
			FTouchSlot touchSlot = Futile.touchManager.GetTouchSlot(i);
			if (ZooSection.instance != null && touchSlot.doesHaveTouch && touchSlot.didJustBegin && (touchSlot.touchable == null || touchSlot.touchable.touchPriority <= ZooSection.instance.touchTop.touchPriority))
			{
				Vector2 localTouchPosition = this.coinSprite.GetLocalTouchPosition(touchSlot.touch);
				if (this.coinLocalTouchRect.Contains(localTouchPosition))
				{
					// Cancelling keeps the touch from reaching anything else, and the break
					// ensures one collect per frame.
					touchSlot.Cancel();
					this.Collect();
					break;
				}
			}
		}
		this.coinContainer.SetPosition(this.x, this.y);
		if (this.shadowSprite != null)
		{
			this.shadowSprite.SetPosition(this.x, this.y);
		}
	}

	public void Collect()
	{
		FXPlayer.Tip_Collect(this.coinType);
		// Bux always burst 30 particles. Coins burst 10 plus the coin count, capped at 50, so 25
		// coins give 35 particles and 60 coins give 50.
		if (this.coinType.coins < 0)
		{
			// Converts the coin sprite's origin into the effect manager's space so the burst
			// appears where the coin is drawn.
			Vector2 burstPosition = Core.sectionEffectManager.OtherToLocal(this.coinSprite, Vector2.zero);
			Core.sectionEffectManager.ShowParticleBurst(burstPosition.x, burstPosition.y, 30, "Collectibles/Bux1", this.coinType.particleColors);
			Core.popupEffectManager.DoCoinBurst(burstPosition, this.coinType.coins, "zooTipBux");
		}
		else
		{
			Vector2 burstPosition = Core.sectionEffectManager.OtherToLocal(this.coinSprite, Vector2.zero);
			Core.sectionEffectManager.ShowParticleBurst(burstPosition.x, burstPosition.y, Mathf.Min(50, 10 + this.coinType.coins), "Collectibles/TipCoin1", this.coinType.particleColors);
			Core.popupEffectManager.DoCoinBurst(burstPosition, this.coinType.coins, "zooTipCoins");
		}
		this.entityArea.RemoveEntity(this);
	}

	public override void HandleRemoved()
	{
		base.HandleRemoved();
		this.entityArea.entitiesToUpdate.Remove(this);
		this.coinContainer.RemoveFromContainer();
		if (this.shadowSprite != null)
		{
			this.shadowSprite.RemoveFromContainer();
		}
	}

	public FSprite coinSprite;

	public FContainer coinContainer;

	public FSprite shadowSprite;

	public CoinType coinType;

	public float targetX;

	public float targetY;

	public float timeUntilDead;

	public float startX;

	public float startY;

	public Rect coinLocalTouchRect;

	public RXTweenable flyTweenable = new RXTweenable(0f);

	private float _scaleRatio = 1f;
}
