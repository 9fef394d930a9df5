/*
 * Computes sideways movement between lanes spaced kRoadwidth apart. MoveToLane starts a timed move
 * from the lane nearest the current x. GetLaneSwitchStatePosition, called repeatedly, interpolates
 * the lane position, updates the logical lane and fires OnLaneTransitionFinished when time runs
 * out. It returns the change in offset since its previous call.
 */
using System;
using UnityEngine;

[Serializable]
public class LaneState {
	
	public const float kDefaultMoveTime = 0.1f;
	private const float kRoadwidth = 2f;
	
	public PlayerShoot.OnLaneSwitchDelegate OnLaneTransitionFinished;
	
	private Vector3	currentSpeed;
	private Vector3 lastSpeed;
	private int    moveLaneTarget;
	private int    moveLanePreviousLane;
	private int	   currentLane;
	private float  moveStartTime;
	private float  moveDuration;
	private float  moveLaneSource;
	private float  moveLaneCurrentPosition;
	private bool   movingToLane;
	
	public Vector3 GetLaneSwitchStatePosition(Vector3 p, float currentGameTime, float speedInBeats)
	{
		if (movingToLane) 
		{
			// Switch the logical lane once part of the move has elapsed.
			if (currentLane != moveLaneTarget) 
			{
				// currentLane switches once 20% of the move has elapsed, for example 0.02 into a
				// 0.1 move.
				if (moveStartTime + moveDuration * 0.2f < currentGameTime) 
				{
					currentLane = moveLaneTarget;
				}
			}
			
			// We are done.
			if (moveStartTime + moveDuration < currentGameTime) 
			{
				
				movingToLane = false;
				
				if (OnLaneTransitionFinished != null) 
				{
					OnLaneTransitionFinished(moveLanePreviousLane,moveLaneTarget);
				}
				
			}
			
			// InverseLerp clamps to 0..1, so the finishing call lands exactly on the target lane.
			// Halfway from lane 0 to lane 1 gives x = 2 * 0.5 = 1.
			float v = Mathf.InverseLerp(0f, moveDuration, currentGameTime - moveStartTime);
			moveLaneCurrentPosition = Mathf.Lerp(moveLaneSource,moveLaneTarget,v);
			
			p.x = kRoadwidth * moveLaneCurrentPosition;
			p.y = p.z = 0f;
			
			// The return value is a delta: lastSpeed holds the previous offset, and ResetState
			// zeroes it, so the first call after a reset returns the whole offset.
			currentSpeed = p - lastSpeed;
			lastSpeed = p;
			
			return currentSpeed;
		}
	
		return Vector3.zero;
	}
	
	public void MoveToLane(float currentGameTime, Vector3 currentWorldPosition, int targetLane, float duration) 
	{
		moveLaneTarget = targetLane;
		moveStartTime = currentGameTime;
		moveLanePreviousLane = currentLane;
		
		// A lane index is x divided by the road width: x = 1.9 gives Round(0.95) = lane 1. A new
		// move restarts from that lane, even in the middle of a move.
		moveLaneSource = moveLaneCurrentPosition = Mathf.Round(currentWorldPosition.x / kRoadwidth);	
			
		if (!movingToLane) 
		{
			movingToLane = true;
			moveDuration = duration;
		} else 
		{
			moveDuration = duration;
		}
		
		// The duration is at least kDefaultMoveTime, which also keeps the InverseLerp range above
		// zero.
		moveDuration = Mathf.Max(kDefaultMoveTime,moveDuration);
	}
	
	public int ComputeTargetLane(int relativeLane) 
	{
		if (movingToLane && relativeLane == 0) 
		{
			return currentLane;
		}
		
		return currentLane + relativeLane;
	}
	
	public void ResetState(int lane) 
	{
		currentLane = lane;
		movingToLane = false;
		
		currentSpeed = Vector3.zero;
		lastSpeed = Vector3.zero;
	}
	
	public bool CanCancelMove 
	{
		get{return !movingToLane;}
	}

	public int CurrentLane
	{
		get{return currentLane;}
	}

	public bool MovingToLane
	{
		get{return movingToLane;}
	}
}
