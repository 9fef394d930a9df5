/*
 * Tracks a timed flight. StartFly sets the flags, raises OnFlyInitiated and creates a timer
 * iterator that advances only when UpdateState is called. When the time passes, the iterator calls
 * AbortFly, which stops flying and raises OnFlyAnimationFinished. EndFly separately marks the end
 * and raises OnFlyFinished.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FlyState
{

	private const float kConfigFlyDuration = 6f;

	private bool _flying;
	private bool _isStartFly = false;
	private bool _isEndFly = false;

	private IEnumerator _flyState;
	private float _flyStartTime;

	public void StartFly(float flyTime) 
	{

		_isStartFly = true;
		_isEndFly = false;

		_flying = true;

		if (OnFlyInitiated != null) 
		{
			OnFlyInitiated();
		}
		
		_flyState = DoFlyState(flyTime);
	}

	IEnumerator DoFlyState(float flyTime)
	{
		// The start time is read on the first MoveNext, so the flight clock starts at the first
		// UpdateState rather than at StartFly.
		_flyStartTime = Time.time;
	
		while (Time.time < _flyStartTime + flyTime) 
		{
			yield return null;
		}

		AbortFly();
	}

	public void UpdateState() 
	{
		if(_flying && _flyState != null)
		{
			_flyState.MoveNext();
		}
	}

	public void AbortFly() 
	{
		if(_flying)
		{
			// Dropping the iterator stops further steps, including when AbortFly is reached from
			// inside the iterator.
			_flyState = null;
			
			_flying = false;
			
			if (OnFlyAnimationFinished != null) 
			{
				OnFlyAnimationFinished();
			}
		}
	}

	public void EndFly()
	{ 
		_isEndFly = true;
		_isStartFly = false;
		
		_flying = false;
		
		if(OnFlyFinished != null)
		{
			OnFlyFinished();
		}
	}	

	public void ResetState() 
	{			
		_isEndFly = true;
		_isStartFly = false;

		_flying = false;
	}

	public bool Flying
	{
		get{return _flying;}
	}

	public bool IsEndFly
	{
		get{return _isEndFly;}
	}

	public bool IsStartFly
	{
		get{return _isStartFly;}
	}

	public event Action OnFlyInitiated;
	public event Action OnFlyAnimationFinished;
	public event Action OnFlyFinished;

}
