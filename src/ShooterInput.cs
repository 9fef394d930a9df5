/*
 * Turns per-finger touches into swipe-direction and tap events while input is enabled. Update
 * calls HandleControls each frame only when AcceptInput is true. Each finger id indexes a Swipe
 * record in _currentSwipes that tracks start, end and whether that touch has already produced an
 * event. A touch that is moving, ending or cancelled goes through AnalyzeSwipe, and its first
 * non-None direction fires OnSwipe once. A touch that ends without a swipe becomes a tap, timed in
 * HandleTap. Changing AcceptInput marks every open swipe handled, so a gesture in progress cannot
 * fire afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ShooterInput : MonoBehaviour
{
	[Serializable]
	public class InputInfo
	{
		public float distanceMin = 0.1f;

		public float doubleTapDuration = 0.3f;
	}

	private delegate void SendDoubleTapDelegate();

	private delegate void SendTapDelegate();

	public delegate void SendSwipeDelegate(SwipeDir swipeDir);

	private void Awake()
	{
		instance = this;
		_currentSwipes = new List<Swipe>(10);
	}

	public static ShooterInput Instance
	{
		get
		{
			// AddComponent runs Awake at once, which sets instance and creates the swipe list.
			if (instance == null)
			{
				GameObject obj = new GameObject();
				obj.name = "ShooterInput";
				instance = obj.AddComponent<ShooterInput>();
			}
			return instance;
		}
	}

	public bool AcceptInput
	{
		get
		{
			return _acceptInput;
		}
		set
		{
			if (_acceptInput != value)
			{
				_acceptInput = value;
				lastTouchCount = 0;
				for (int i = 0; i < _currentSwipes.Count; i++)
				{
					_currentSwipes[i].handled = true;
				}
				if (_currentSwipe != null || _wasDoubleTapped)
				{
					_currentSwipe = null;
					_wasDoubleTapped = false;
				}
			}
		}
	}

	private void Update()
	{
		if (AcceptInput)
		{
			HandleControls();
		}
	}

	private void HandleControls()
	{
		if (Input.touchCount <= 0)
		{
			return;
		}
		foreach (Touch touch in Input.touches)
		{
			// Grows the list so fingerId can index it directly; for example, fingerId 3 with one
			// entry adds three records.
			while (touch.fingerId >= _currentSwipes.Count)
			{
				_currentSwipes.Add(new Swipe());
			}
			Swipe swipe = _currentSwipes[touch.fingerId];
			// Also restarts tracking for a finger whose record was released, not only on Began.
			if (touch.phase == TouchPhase.Began || !swipe.pressed)
			{
				// Ignores touches that start in the bottom 15% of the height and the right 20% of
				// the width; Unity's screen y grows upward.
				if (CheckLimitedXAndYRange(touch.position.x, touch.position.y))
				{
					continue;
				}
				swipe.pressed = true;
				swipe.handled = false;
				// Subtracting deltaPosition includes the first frame's movement in the swipe.
				swipe.start = touch.position - touch.deltaPosition;
				swipe.startTime = Time.realtimeSinceStartup;
			}
			if (swipe.handled)
			{
				continue;
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				swipe.endTime = Time.realtimeSinceStartup;
				swipe.end = touch.position;
				SwipeDir swipeDir = AnalyzeSwipe(swipe);
				if (swipeDir != SwipeDir.None && this.OnSwipe != null)
				{
					this.OnSwipe(swipeDir);
					swipe.handled = true;
				}
			}
			if (touch.phase != TouchPhase.Ended)
			{
				continue;
			}
			swipe.pressed = false;
			if (!swipe.handled)
			{
				swipe.handled = true;
				HandleTap();
			}
		}
	}

	private SwipeDir AnalyzeSwipe(Swipe swipe)
	{
		float dpi = Screen.dpi;
		// Screen.dpi can report 0 when unknown, so 96 is used to keep the inch conversion finite.
		if (dpi <= 1f)
		{
			dpi = 96f;
		}
		float inches = Vector2.Distance(swipe.start, swipe.end) / dpi;
		if (inches < _swipeInfo.distanceMin)
		{
			return SwipeDir.None;
		}
		Vector3 v = swipe.end - swipe.start;
		SwipeDir result = SwipeDir.None;
		float bestScore = 0f;
		// The weights favour sideways, then down: v=(10,-9) scores up -9, down 10.8, left -16,
		// right 16, so the result is Right.
		float upWeight = 1f;
		float downWeight = 1.2f;
		float sideWeight = 1.5999999f;
		float score = Vector3.Dot(v, Vector3.up * upWeight);
		if (score > bestScore)
		{
			bestScore = score;
			result = SwipeDir.Up;
		}
		score = Vector3.Dot(v, Vector3.down * downWeight);
		if (score > bestScore)
		{
			bestScore = score;
			result = SwipeDir.Down;
		}
		score = Vector3.Dot(v, Vector3.left * sideWeight);
		if (score > bestScore)
		{
			bestScore = score;
			result = SwipeDir.Left;
		}
		score = Vector3.Dot(v, Vector3.right * sideWeight);
		if (score > bestScore)
		{
			bestScore = score;
			result = SwipeDir.Right;
		}
		return result;
	}

	private bool CheckLimitedXAndYRange(float inputX, float inputY)
	{
		return inputY < Screen.height * 0.15f && inputX > Screen.width * 0.8f;
	}

	private void HandleTap()
	{
		if (this.OnSingleTap != null)
		{
			this.OnSingleTap();
		}
		// With 0.3 s, taps at 1.0 and 1.2 fire OnDoubleTap; a third at 1.35 only clears
		// _wasDoubleTapped, so triples don't double-fire.
		if (Time.realtimeSinceStartup < _lastTapTime + _swipeInfo.doubleTapDuration)
		{
			if (!_wasDoubleTapped)
			{
				if (this.OnDoubleTap != null)
				{
					this.OnDoubleTap();
				}
				_wasDoubleTapped = true;
			}
			else
			{
				_wasDoubleTapped = false;
			}
		}
		else
		{
			_wasDoubleTapped = false;
			if (this.OnDelayedSingleTap != null)
			{
				this.OnDelayedSingleTap();
			}
		}
		// Stamped on every tap, so the window is measured from the previous tap.
		_lastTapTime = Time.realtimeSinceStartup;
	}

	[SerializeField]
	private readonly InputInfo _swipeInfo = new InputInfo();

	private event SendDoubleTapDelegate OnDoubleTap;

	private event SendTapDelegate OnSingleTap;

	private event SendTapDelegate OnDelayedSingleTap;

	public event SendSwipeDelegate OnSwipe;

	private bool _acceptInput;

	private Swipe _currentSwipe;

	private List<Swipe> _currentSwipes;

	private float _lastTapTime;

	private bool _wasDoubleTapped;

	private static ShooterInput instance;

	private int lastTouchCount;
}
