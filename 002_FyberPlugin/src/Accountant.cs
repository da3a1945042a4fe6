using System;
using System.Collections.Generic;
using UnityEngine;

public class Accountant
{
	public void Init()
	{
	}

	public void MarkNextUpdateAsReturning()
	{
		_isPlayerReturningToTheGame = true;
	}

	public void ModifyCoins(int coinDelta, string source)
	{
		int i = Core.playerData.coins;
		i += coinDelta;

		if (i < 0)
		{
			i = 0;
		}

		Core.playerData.coins = i;
		Core.statsData.ModifyCoins(coinDelta, source);
	}

	public void ModifyBux(int buxDelta, string source)
	{
		int need = Core.playerData.bux;
		need += buxDelta;

		if (need < 0)
		{
			need = 0;
		}

		Core.playerData.bux = need;
		Core.statsData.ModifyBux(buxDelta, source);

		if (buxDelta < 0 && Config.FLURRY_ENABLED)
		{
			FlurryPlugin.instance.LogEvent("Bux", "Spend", source);
		}
		else if (buxDelta > 0 && Config.FLURRY_ENABLED)
		{
			FlurryPlugin.instance.LogEvent("Bux", "Get", source);
		}
	}

	public void ModifySpaceCoins(int delta, string source)
	{
		int spaceNeed = Core.playerData.spaceCoins;
		spaceNeed += delta;

		if (spaceNeed < 0)
		{
			spaceNeed = 0;
		}

		Core.playerData.spaceCoins = spaceNeed;
		Core.statsData.ModifySpaceCoins(delta, source);
	}

	public bool IsDisco()
	{
		return Core.playerData.discoTimer.ticksLeft > 0;
	}

	private void HandleDiscoEnded()
	{
		Core.toastManager.QueueToast(new DiscoToast(false));
	}

	private void HandleDiscoStarted()
	{
		Core.toastManager.QueueToast(new DiscoToast(true));
	}

	public void StartDisco(long timeInTicks)
	{
		if (Core.playerData.discoTimer.ticksLeft <= 0)
		{
			Core.playerData.discoTimer.ticksLeft = timeInTicks;
			HandleDiscoStarted();
			Core.cardManager.DoValidCheck();
		}
		else
		{
			Core.playerData.discoTimer.ticksLeft += timeInTicks;
		}
	}

	public int GetSleepingAnimalCount()
	{
		int theCount = 0;
		var penDatas = Core.zooData.penDatas;
		for (int i = 0, len = penDatas.Count; i < len; i++)
		{
			if (penDatas[i].penMode == PenMode.Sleeping)
			{
				theCount++;
			}
		}
		return theCount;
	}

	public void Update(bool isFirstRun)
	{
		var events = Advance();

		int coinsDelta = 0;

		for (int i = 0; i < events.Count; i++)
		{
			if (events[i] is PenCoinsEarnedEvent)
			{
				var e = (PenCoinsEarnedEvent)events[i];
				coinsDelta += e.numCoins;
				Core.accountant.ModifyCoins(e.numCoins, "penEarn_" + e.penData.slug);
			}
			else if (events[i] is PenFellAsleepEvent)
			{
				if (!isFirstRun)
				{
					var e = (PenFellAsleepEvent)events[i];
					Core.cardManager.AddCard(new AnimalAsleepCard(e.penData), true);
				}
			}
			else if (events[i] is PenBuildCompleteEvent)
			{
				var e = (PenBuildCompleteEvent)events[i];
				Core.toastManager.QueueToast(new BuildToast(false, e.penData));
			}
			else if (events[i] is DiscoEndedEvent)
			{
				HandleDiscoEnded();
			}
		}

		if (_isPlayerReturningToTheGame)
		{
			_isPlayerReturningToTheGame = false;

			long deltaSeconds = _lastAdvanceDeltaTicks / TimeSpan.TicksPerSecond;
			if (coinsDelta > 50 && deltaSeconds > 30 && Config.SHOULD_SHOW_WHILE_AWAY_POPUP)
			{
				if (Core.popupManager.currentPopup == null)
				{
					Core.popupManager.CloseThenShowPopup(new WhileYouWereAwayPopup(coinsDelta));
				}
				else
				{
					var aliPopup = Core.popupManager.currentPopup as WhileYouWereAwayPopup;

					if (aliPopup != null)
					{
						aliPopup.UpdateCoinsEarned(coinsDelta);
					}
				}
			}

			if (GetSleepingAnimalCount() >= 10 && Core.playerData.tutorialAccounts.Get("FiveAnimal") == 1 && !Core.settingsData.toddlerModeOn)
			{
				shouldShowDiscoNotification = true;
				Core.cardManager.AddCard(new DiscoWakeCard(), true);
			}
		}

		if (isFirstRun)
		{
			var penDatas = Core.zooData.penDatas;
			for (int i = 0, len = penDatas.Count; i < len; i++)
			{
				var pen = penDatas[i];
				if (pen.penMode == PenMode.Sleeping)
				{
					Core.cardManager.AddCard(new AnimalAsleepCard(pen), false);
				}
			}
		}
	}

	public List<AccountantEvent> Advance()
	{
		long ticksToAdvance = AdvanceTicksAndGetDelta();
		ticksToAdvance = (long)(ticksToAdvance * Config.ACCOUNTANT_TIME_MULTIPLIER);
		return ForceAdvance(ticksToAdvance);
	}

	public List<AccountantEvent> ForceAdvance(long deltaTicks)
	{
		_lastAdvanceDeltaTicks = deltaTicks;

		var events = new List<AccountantEvent>();

		// Build list of TickTimers to manage.
		var tickTimers = new List<TickTimer>();

		// Handle total time of play.
		if (!_isPlayerReturningToTheGame)
		{
			Core.playerData.totalInGameTicks += deltaTicks;

			if (Core.playerData.incidentTimer.ticksLeft > 0)
			{
				Core.playerData.incidentTimer.ticksLeft -= deltaTicks;
			}
		}

		// Add disco to list.
		Core.playerData.totalRealWorldTicks += deltaTicks;
		TickTimer discoTimer = Core.playerData.discoTimer;
		discoTimer.useTicksLeft = discoTimer.ticksLeft;
		discoTimer.ProcessTicks = delegate(long ticks) { };
		discoTimer.HandleEnd = delegate
		{
			events.Add(new DiscoEndedEvent());
		};
		if (discoTimer.useTicksLeft > 0)
		{
			tickTimers.Add(discoTimer);
		}

		// Add animal build timers to list.
		var penDatas = Core.zooData.penDatas;
		int penDatasCount = penDatas.Count;
		for (int i = 0; i < penDatasCount; i++)
		{
			// Loop over all pens.
			PenData penData = penDatas[i];
			TickTimer buildTimer = penData.buildTimer;
			TickTimer awakeTimer = penData.awakeTimer;

			// Add build timer to list.
			buildTimer.useTicksLeft = buildTimer.ticksLeft;
			if (buildTimer.useTicksLeft > 0)
			{
				tickTimers.Add(buildTimer);
			}

			if (buildTimer.useTicksLeft > 0 || discoTimer.useTicksLeft > 0)
			{
				awakeTimer.ticksLeft = penData.levelMaxAwakeTicks;
			}
			awakeTimer.useTicksLeft = Math.Max(discoTimer.useTicksLeft, buildTimer.useTicksLeft) + awakeTimer.ticksLeft;
			if (awakeTimer.useTicksLeft > 0)
			{
				tickTimers.Add(awakeTimer);
			}

			buildTimer.ProcessTicks = delegate(long ticks) { };
			buildTimer.HandleEnd = delegate
			{
				events.Add(new PenBuildCompleteEvent(penData));
			};

			awakeTimer.ProcessTicks = delegate(long ticks)
			{
				bool isBuild = buildTimer.useTicksLeft > 0;
				bool isDisco = discoTimer.useTicksLeft > 0;

				if (!isBuild)
				{
					double coinsPerTick = (penData.levelCoinsPerMinute * penData.GetMultiplier()) / 60.0;

					if (isDisco)
					{
						coinsPerTick *= Config.DISCO_COIN_MULTIPLIER;
					}

					double numTicks = ticks / (double)TimeSpan.TicksPerSecond;
					long totalBilcoins = penData.bilcoins;
					totalBilcoins += (long)(coinsPerTick * numTicks * 1e9);

					long coinsEarned = totalBilcoins / 1000000000L;
					penData.bilcoins = totalBilcoins - (coinsEarned * 1000000000L);

					if (coinsEarned > 0)
					{
						bool foundEvent = false;
						for (int j = 0; j < events.Count; j++)
						{
							var e = events[j] as PenCoinsEarnedEvent;

							if (e != null && e.penData == penData)
							{
								e.numCoins += (int)coinsEarned;
								foundEvent = true;
								break;
							}
						}

						if (!foundEvent)
						{
							events.Add(new PenCoinsEarnedEvent(penData, (int)coinsEarned));
						}
					}
				}
			};

			awakeTimer.HandleEnd = delegate
			{
				penData.bilcoins = 0;
				penData.wakeUpBonus = 0;
				events.Add(new PenFellAsleepEvent(penData));
			};
		}

		// Remove timers that will have no time passed.
		for (int i = tickTimers.Count - 1; i >= 0; i--)
		{
			TickTimer tickTimer = tickTimers[i];
			if (tickTimer.useTicksLeft <= 0)
			{
				tickTimer.ticksLeft = 0;
				tickTimer.useTicksLeft = 0;
				tickTimers.RemoveAt(i);
			}
		}

		// Sort by the shortest.
		tickTimers.Sort((a, b) =>
		{
			long dt = a.useTicksLeft - b.useTicksLeft;
			if (dt < 0) return -1;
			else if (dt > 0) return 1;
			else return 0;
		});

		// Process/consume the ticksToAdvance.
		while (deltaTicks > 0 && tickTimers.Count > 0)
		{
			long amount = 0;

			// Find out how much will end the shortest timer.
			TickTimer shortestTimer = tickTimers[0];
			if (shortestTimer.useTicksLeft <= deltaTicks)
			{
				amount = shortestTimer.useTicksLeft;
			}
			else
			{
				amount = deltaTicks;
			}

			// Give each timer the delta ticks.
			for (int i = tickTimers.Count - 1; i >= 0; i--)
			{
				tickTimers[i].ProcessTicks(amount);
			}

			// Subtract ticks, check if ended, and handle ending.
			for (int i = tickTimers.Count - 1; i >= 0; i--)
			{
				TickTimer tickTimer = tickTimers[i];
				tickTimer.useTicksLeft -= amount;

				// Check if timer ended.
				if (tickTimer.useTicksLeft <= 0)
				{
					tickTimer.ticksLeft = 0;
					tickTimer.useTicksLeft = 0;
					tickTimer.HandleEnd();
					tickTimers.RemoveAt(i);
				}
			}

			// Subtract ticks from delta.
			deltaTicks -= amount;
		}

		// Timer was removed, so set correct to non-use ticksLeft.
		for (int i = tickTimers.Count - 1; i >= 0; i--)
		{
			TickTimer tickTimer = tickTimers[i];
			tickTimer.ticksLeft = Math.Min(tickTimer.ticksLeft, tickTimer.useTicksLeft);
		}

		// Set mode on pens.
		ZooMode zooMode = (discoTimer.ticksLeft > 0) ? ZooMode.Disco : ZooMode.Normal;
		for (int i = 0; i < penDatasCount; i++)
		{
			// Loop over all pens.
			PenData penData = penDatas[i];

			// Calculate pen mode.
			PenMode penMode;
			if (penData.buildTimer.ticksLeft > 0)
			{
				penMode = PenMode.Building;
			}
			else if (penData.awakeTimer.ticksLeft <= 0)
			{
				penMode = PenMode.Sleeping;
			}
			else
			{
				penMode = (zooMode == ZooMode.Disco) ? PenMode.Disco : PenMode.Awake;
			}

			penData.SetMode(zooMode, penMode);
		}

		return events;
	}

	private long AdvanceTicksAndGetDelta()
	{
		// Calculate the ticks delta and update the lastTime.
		long lastTicks = Core.playerData.ticks;
		long nowTicks = DateTime.UtcNow.Ticks;
		Core.playerData.ticks = nowTicks;
		if (lastTicks > nowTicks && lastTicks - nowTicks > TimeSpan.TicksPerMinute * 5)
		{
			Core.statsData.ModifyStat(TIME_TRAVEL_A_STAT, 1);
			int modulo = Core.statsData.GetStat(TIME_TRAVEL_A_STAT);
			if (modulo >= 2)
			{
				Core.statsData.ModifyStat(TIME_TRAVEL_A_STAT, -2);

				Core.popupManager.ShowPopup(new AlertPopup("Oh no!", "A bunch of your animals\ndisappeared in a\ntime travel accident!", 140f), true);
				if(Core.zooData.penDatas.Count > 0)
				{
					PenData penData = RXRandom.GetRandomItem(Core.zooData.penDatas);
					Core.zooData.RemoveAnimalFromPen(penData, 10);

					if(ZooSection.instance != null)
					{
						ZooSection.instance.Refresh();
					}
				}
			}
		}
		long ticksToAdvance = Math.Max(1, nowTicks - lastTicks);
		return (long)(ticksToAdvance * (double)UnityEngine.Time.timeScale);
	}

	public void ScheduleLocalNotifications()
	{
		if (Core.sectionManager.currentSection is BusSection)
		{
			return;
		}

		DZNotifier.CancelAllLocalNotifications();

		long now = DateTime.Now.Ticks + (3 * TimeSpan.TicksPerSecond);
		long discoTicksLeft = Core.playerData.discoTimer.ticksLeft;
		var penDatas = Core.zooData.penDatas;
		int penDatasCount = penDatas.Count;
		int zeroCount = 0;
		var badges = new List<BadgeInfo>();
		for (int i = 0; i < penDatasCount; i++)
		{
			// Loop over all pens.
			PenData penData = penDatas[i];

			long ticks = Math.Max(discoTicksLeft, penData.buildTimer.ticksLeft) + penData.awakeTimer.ticksLeft;
			if (ticks > 0)
			{
				var badge = new BadgeInfo();
				badge.penData = penData;
				badge.ticks = ticks;

				badges.Add(badge);
			}
			else
			{
				zeroCount++;
			}
		}

		badges.Sort((a, b) =>
		{
			long dt = a.ticks - b.ticks;
			if (dt < 0) return -1;
			else if (dt > 0) return 1;
			else return 0;
		});

		bool hasNotifications = badges.Count > 0;
		bool hasMultipleNotifications = badges.Count > 1;

		bool shouldShowFirstAnimalSleepNotification = Core.settingsData.shouldShowFirstAnimalSleepNotification;
		bool shouldShowAllAnimalsSleepNotification = Core.settingsData.shouldShowAllAnimalsSleepNotification;
		int zeroBadgeNumber = zeroCount > 0 ? 1 : 0;

		DateTime zeroTime = new DateTime(now);
		DZNotifier.ScheduleBadge(zeroBadgeNumber, zeroTime);

		if ((hasMultipleNotifications && shouldShowFirstAnimalSleepNotification) ||
		    ((hasNotifications && shouldShowFirstAnimalSleepNotification) && !shouldShowAllAnimalsSleepNotification))
		{
			var firstBadge = badges[0];
			DateTime firstTime = new DateTime(now + firstBadge.ticks);
			DZNotifier.ScheduleLocalNotificationWithBadge(
				"WAKE UP!",
				"Your " + firstBadge.penData.animalData.titlePlural + " have fallen asleep!",
				1,
				firstTime,
				"elephant.wav"
			);
		}
		else if (hasNotifications)
		{
			var firstBadge = badges[0];
			DateTime firstTime = new DateTime(now + firstBadge.ticks);
			DZNotifier.ScheduleBadge(1, firstTime);
		}

		if (hasNotifications && shouldShowAllAnimalsSleepNotification)
		{
			var lastBadge = badges[badges.Count - 1];
			DateTime lastTime = new DateTime(now + lastBadge.ticks);
			DZNotifier.ScheduleLocalNotificationWithBadge(
				"WAKE UP!",
				"All of your animals are asleep!",
				1,
				lastTime,
				"elephant.wav"
			);
		}
	}

	private class BadgeInfo
	{
		public PenData penData;
		public long ticks;
		public int badgeNumber;
	}

	public double GetTotalCoinsPerMinute()
	{
		double sum = 0;
		var penDatas = Core.zooData.penDatas;
		for (int i = 0, len = penDatas.Count; i < len; i++)
		{
			var penData = penDatas[i];
			if (penData.awakeTimer.ticksLeft > 0 && penData.buildTimer.ticksLeft <= 0)
			{
				double minuteRate = penData.levelCoinsPerMinute;
				sum += minuteRate;
			}
		}

		if (IsDisco())
		{
			sum *= Config.DISCO_COIN_MULTIPLIER;
		}

		return sum;
	}

	public int GetCoinsRemainingInDisco()
	{
		long discoElapsedTicks = Core.playerData.discoTimer.ticksLeft;
		var penDatas = Core.zooData.penDatas;
		int penDatasCount = penDatas.Count;
		long total = 0;
		for (int i = 0; i < penDatasCount; i++)
		{
			PenData penData = penDatas[i];
			long buildTicks = penData.buildTimer.ticksLeft;
			long ticks = discoElapsedTicks - buildTicks;
			if (ticks > 0)
			{
				double coinsPerTick = penData.levelCoinsPerMinute * penData.GetMultiplier() / 60.0;
				coinsPerTick *= Config.DISCO_COIN_MULTIPLIER;
				double numTicks = ticks / (double)TimeSpan.TicksPerSecond;
				long totalBilcoins = penData.bilcoins;
				totalBilcoins += (long)(coinsPerTick * numTicks * 1e9);

				long coinsEarned = totalBilcoins / 1000000000L;
				total += coinsEarned;
			}
		}

		return (int)total;
	}

	private bool _isPlayerReturningToTheGame = true;
	private long _lastAdvanceDeltaTicks = 0;
	private float _timeUntilScheduleLocalNotifications = LOCAL_NOTIFICATION_INTERVAL;

	private const float LOCAL_NOTIFICATION_INTERVAL = 0.5f;
	private const string TIME_TRAVEL_A_STAT = "TimeTravelA";

	public bool shouldShowDiscoNotification;

	public void Test()
	{
		_isPlayerReturningToTheGame = true;

		// 60 hours.
		long deltaTicks = 60L * 60 * 60 * TimeSpan.TicksPerSecond;
		var events = ForceAdvance(deltaTicks);
		var sb = new System.Text.StringBuilder();
		sb.AppendLine("TEST RESULTS _______________");
		for (int i = 0; i < events.Count; i++)
		{
			sb.AppendLine(events[i].ToString());
		}
		string path = DZUtils.WriteTempFile("AccountantTest.text", sb.ToString());
		DZDebug.Log("writing accountant test to " + path);

		_isPlayerReturningToTheGame = false;
	}
}
