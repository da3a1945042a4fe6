/*
 * Runs random zoo incidents while the zoo section exists. A 15-second check loop, sped up by
 * Config.ACCOUNTANT_TIME_MULTIPLIER, reads the player's incident timer. When the timer has run
 * out, it resets the timer and draws incident types from the stockpile until one starts. At most
 * one incident runs at a time. An incident clears itself through EndCurrentIncident, which also
 * restarts the timer.
 */
using System;

public class IncidentManager
{
	public Incident currentIncident;

	public RXStockpile<IncidentType> sp;

	public float secondsUntilCheckIncident = 15;

	public IncidentManager ()
	{
		this.sp = new RXStockpile<IncidentType>();
		this.sp.AddItem(IncidentType.SellAnimal, 50f);
		this.sp.AddItem(IncidentType.MissingAnimal, 100f);
		this.sp.AddItem(IncidentType.HappyEvent, 25f);
		this.sp.AddItem(IncidentType.LostHat, 50f);
	}

	public void Update() {
		if (ZooSection.instance == null) return;

		this.secondsUntilCheckIncident -= (float)(Config.ACCOUNTANT_TIME_MULTIPLIER * UnityEngine.Time.deltaTime);
		
		// While an incident is active the countdown keeps falling below zero, so a check runs on
		// the first frame after the incident ends.
		if (this.currentIncident == null && this.secondsUntilCheckIncident <= 0f) {
			this.secondsUntilCheckIncident = 15f;
			
			if (Core.playerData.incidentTimer.ticksLeft <= 0) {
				// The timer is reset before any attempt, so if all 20 draws fail, the next try
				// waits a full new interval.
				this.ResetTimer();
				
				bool isStarted = false;
				
				int i = 0;
				while (!isStarted && i++ < 20) {
					isStarted = this.StartIncident();
				}
			}
		}
	}

	void ResetTimer ()
	{
		// A random 4 to 11 minutes in ticks. For example, 5.5 minutes gives 5.5 × 600,000,000 =
		// 3,300,000,000 ticks.
		Core.playerData.incidentTimer.ticksLeft = (long)(RXRandom.Range(4f, 11f) * (float)TimeSpan.TicksPerMinute);
	}

	bool StartIncident ()
	{
		IncidentType incidentType = this.sp.GetRandomItem();
		int penCount = Core.zooData.penDatas.Count;
		this.currentIncident = null;

		// Each type needs a minimum pen count. With 8 pens only HappyEvent can start, and
		// SellAnimal needs 16 or more.
		if (incidentType == IncidentType.HappyEvent && penCount > 5) {
			this.currentIncident = new HappyEventIncident();
		} else if (incidentType == IncidentType.SellAnimal && penCount > 15) {
			this.currentIncident = new SellAnimalIncident();
		} else if (incidentType == IncidentType.MissingAnimal && penCount > 10) {
			this.currentIncident = new MissingAnimalIncident();
		} else if (incidentType == IncidentType.LostHat && penCount > 10) {
			this.currentIncident = new LostHatIncident();
		}

		if (this.currentIncident == null) return false;

		bool isStarted = this.currentIncident.Start();

		if (isStarted) return true;
		
		this.currentIncident = null;
		return false;
	}

	public void EndCurrentIncident ()
	{
		this.currentIncident = null;

		this.ResetTimer();
	}

	public void Clear ()
	{
		this.currentIncident = null;
		this.ResetTimer();
	}
}
