/*
 * Polls the accountant every tenth frame to refresh the coins-and-animals badge and to switch
 * party mode on or off. Switching on adds the timer and drops a new ball in; switching off removes
 * the timer and raises the ball away. belowContainer and cardContainer are added first, so every
 * later child draws over them.
 */
using UnityEngine;

public class ZooHeader : FContainer {
	private bool _isDiscoShowing;
	
	private DiscoTimer _discoTimer;
	public DiscoBall discoBall;
	
	private bool _isSleepWarningShowing;
	
	private CoinsPerMin _coinsPerMin;
	
	public FContainer belowContainer;
	public FContainer cardContainer;
	
	public ZooHeader() {
		AddChild(belowContainer = new FContainer());
		AddChild(cardContainer = new FContainer());
		
		_discoTimer = new DiscoTimer();
		_discoTimer.SetPosition(Config.HALF_WIDTH - 2, -1);
		
		_coinsPerMin = new CoinsPerMin();
		_coinsPerMin.SetPosition(-Config.HALF_WIDTH + 2, -2);
		AddChild(_coinsPerMin);
		
		ListenForUpdate(Update);
	}
	
	private void Update() {
		if (Time.frameCount % 10 != 0) return;
		
		_coinsPerMin.Update();
		
		bool isDisco = Core.accountant.IsDisco();
		int sleepingAnimals = Core.accountant.GetSleepingAnimalCount();
		bool isSleepingAnimals = sleepingAnimals > 0;
		
		if (!isSleepingAnimals || isDisco) {
			if (_isSleepWarningShowing) {
				_isSleepWarningShowing = false;
			}
		}
		
		if (!isDisco && isSleepingAnimals && !_isSleepWarningShowing) {
			_isSleepWarningShowing = true;
		}
		
		if (isDisco && !_isDiscoShowing) {
			_isDiscoShowing = true;
			
			AddChild(_discoTimer);
			
			discoBall = new DiscoBall();
			AddChild(discoBall);
			discoBall.y = 25;
			
			// The ball starts 25 above its rest and drops to 0 with a BackOut overshoot, while
			// cardContainer jumps 18 lower at once to make room.
			Go.to(discoBall, 0.3f, new TweenConfig().floatProp("y", 0).setEaseType(EaseType.BackOut));
			
			cardContainer.y = -18;
		} else if (!isDisco && _isDiscoShowing) {
			_isDiscoShowing = false;
			
			RemoveChild(_discoTimer);
			
			Go.to(discoBall, 0.3f, new TweenConfig().floatProp("y", 25).removeWhenComplete());
			// The field is cleared at once while removeWhenComplete detaches the ball after its
			// 0.3 s rise, so readers of discoBall see null during the exit.
			discoBall = null;
			
			// Killing first stops an unfinished tween on cardContainer from fighting the return to
			// 0.
			Go.killAllTweensWithTarget(cardContainer);
			Go.to(cardContainer, 0.3f, new TweenConfig().floatProp("y", 0));
		}
	}
}
