/*
 * Moves an animal or visitor about its area in hops. It waits timeToWait seconds (a random time
 * between the config's waitMinTime and waitMaxTime), then makes a trip of distMin to distMax points
 * in a random free direction, or heads for targetX/targetY while shouldGoToTarget is set (the
 * owner sets that each frame for a finger or a ball). A trip moves at baseSpeed and is cut into
 * jumps of jumpDistance, so one jump takes timePerJump seconds; jumpY rises from 0 to jumpHeight
 * and back over each jump. A step into a blocked point (the area's CheckPointHit) ends the trip
 * after the current jump. While isAwake is false it stands still.
 */
using System;
using UnityEngine;

public class Hopper
{
	// Closer than this to the target counts as being there.
	private const float ARRIVE_DISTANCE = 2f;
	// Shortest jump time, for configs with no speed or no jump distance.
	private const float MIN_TIME_PER_JUMP = 0.05f;
	// Wait before trying again when no free direction was found.
	private const float RETRY_WAIT = 0.25f;
	private const int TRIP_TRIES = 10;

	public IHoppingEntity hoppingEntity;
	public Entity entity;
	public HopperConfig config;

	public float baseSpeed;
	public float jumpDistance;
	public float jumpHeight;

	public bool isAwake = true;
	public bool isMoving;

	public float timeToWait;
	public float timePerJump;
	// Seconds into the current jump, from 0 to timePerJump.
	public float jumpingTimeToUse;
	public float jumpY;

	// Velocity of the current trip; its sign gives the facing.
	public float speedX;
	public float speedY;

	public bool shouldGoToTarget;
	public float targetX;
	public float targetY;

	private float _destX;
	private float _destY;
	private bool _hasArrived;

	public Hopper(IHoppingEntity hoppingEntity, HopperConfig config)
	{
		this.hoppingEntity = hoppingEntity;
		this.entity = (Entity)hoppingEntity;
		this.config = config;

		this.baseSpeed = config.baseSpeed;
		this.jumpDistance = config.jumpDistance;
		this.jumpHeight = config.jumpHeight;

		this.timeToWait = RXRandom.Range(config.waitMinTime, config.waitMaxTime);
		this.UpdateTimePerJump();
	}

	// ---------------------------------------------------------------------------
	public void Update()
	{
		float deltaTime = Time.deltaTime;
		this.UpdateTimePerJump();

		if (!this.isAwake)
		{
			this.isMoving = false;
			this.jumpingTimeToUse = 0f;
			this.jumpY = 0f;
			return;
		}

		if (this.shouldGoToTarget)
		{
			float dX = this.targetX - this.entity.x;
			float dY = this.targetY - this.entity.y;
			if (dX * dX + dY * dY > ARRIVE_DISTANCE * ARRIVE_DISTANCE)
			{
				this.StartTrip(this.targetX, this.targetY);
			}
		}

		if (!this.isMoving)
		{
			// Someone to follow stands still once there, rather than wandering off.
			if (this.shouldGoToTarget)
			{
				return;
			}
			this.timeToWait -= deltaTime;
			if (this.timeToWait > 0f)
			{
				return;
			}
			if (!this.StartRandomTrip())
			{
				this.timeToWait = RETRY_WAIT;
				return;
			}
		}

		this.jumpingTimeToUse += deltaTime;

		if (!this._hasArrived)
		{
			this.Step(deltaTime);
		}

		if (this.jumpingTimeToUse >= this.timePerJump)
		{
			if (this._hasArrived)
			{
				// Lands at the end of the jump and waits before the next trip.
				this.isMoving = false;
				this.jumpingTimeToUse = 0f;
				this.jumpY = 0f;
				this.timeToWait = RXRandom.Range(this.config.waitMinTime, this.config.waitMaxTime);
				return;
			}
			this.jumpingTimeToUse = this.jumpingTimeToUse % this.timePerJump;
		}

		float jumpPercent = this.jumpingTimeToUse / this.timePerJump;
		this.jumpY = this.jumpHeight * 4f * jumpPercent * (1f - jumpPercent);
	}

	// ---------------------------------------------------------------------------
	private void UpdateTimePerJump()
	{
		if (this.baseSpeed > 0f && this.jumpDistance > 0f)
		{
			this.timePerJump = Mathf.Max(MIN_TIME_PER_JUMP, this.jumpDistance / this.baseSpeed);
		}
		else
		{
			this.timePerJump = MIN_TIME_PER_JUMP;
		}
	}

	private bool StartRandomTrip()
	{
		EntityArea area = this.entity.entityArea;
		for (int i = 0; i < TRIP_TRIES; i++)
		{
			float angle = RXRandom.Float() * Mathf.PI * 2f;
			float distance = RXRandom.Range(this.config.distMin, this.config.distMax);
			float destX = this.entity.x + Mathf.Cos(angle) * distance;
			float destY = this.entity.y + Mathf.Sin(angle) * distance;
			if (!area.CheckPointHit(destX, destY))
			{
				this.StartTrip(destX, destY);
				return true;
			}
		}
		return false;
	}

	// Also used to turn a trip toward a moving target; a jump in progress carries on.
	private void StartTrip(float destX, float destY)
	{
		this._destX = destX;
		this._destY = destY;
		this._hasArrived = false;

		float dX = destX - this.entity.x;
		float dY = destY - this.entity.y;
		float distance = Mathf.Sqrt(dX * dX + dY * dY);
		if (distance > 0f)
		{
			this.speedX = dX / distance * this.baseSpeed;
			this.speedY = dY / distance * this.baseSpeed;
		}

		if (!this.isMoving)
		{
			this.isMoving = true;
			this.jumpingTimeToUse = 0f;
		}
	}

	private void Step(float deltaTime)
	{
		float dX = this._destX - this.entity.x;
		float dY = this._destY - this.entity.y;
		float distance = Mathf.Sqrt(dX * dX + dY * dY);
		float stepLength = this.baseSpeed * deltaTime;

		float nextX;
		float nextY;
		bool willArrive = stepLength >= distance;
		if (willArrive)
		{
			nextX = this._destX;
			nextY = this._destY;
		}
		else
		{
			nextX = this.entity.x + dX / distance * stepLength;
			nextY = this.entity.y + dY / distance * stepLength;
		}

		// An entity that starts inside a blocked spot may still walk out of it.
		EntityArea area = this.entity.entityArea;
		if (area.CheckPointHit(nextX, nextY) && !area.CheckPointHit(this.entity.x, this.entity.y))
		{
			this._hasArrived = true;
			return;
		}

		this.entity.x = nextX;
		this.entity.y = nextY;
		if (willArrive)
		{
			this._hasArrived = true;
		}
	}
}
