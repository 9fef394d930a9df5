/*
 * Holds jump state. StartJump records the start time, target height and jump count, then raises
 * OnJumpInitiated. GetJumpStatePosition is then called repeatedly to get the launch speed and to
 * end the jump. NumJumpsSinceGrounded grows with every StartJump until ClearJumpCount resets it.
 */
using System;
using UnityEngine;

[Serializable]
public class JumpState {
	
	private bool _jumping;
	
	private float _jumpRelativeHeight;
	private float _jumpStartGameTime;

	private bool _isStartJump = false;

	private int _numJumpsSinceGrounded;
	
	private bool _isEndJump = true;
	
	public void AbortJump() 
	{
		_jumping = false;
	}
	
	public void ClearJumpCount() 
	{
		_numJumpsSinceGrounded = 0;
	}
	
	public float GetJumpStatePosition(float p, float currentGameTime, float currentSpeedInBeats, float gravity, bool isGround)
	{		
		if (_jumping) 
		{		
			// Elapsed time is divided by currentSpeedInBeats. The jump flag clears once that time
			// passes the apex time for the stored height.
			float time = (currentGameTime - _jumpStartGameTime) / currentSpeedInBeats;
			
			if (time > JumpUtils.JumpApexTime(_jumpRelativeHeight, -gravity)) 
			{
				_jumping = false;
			}

			if(_isStartJump)
			{
				// On the first call after StartJump only, p becomes sqrt(2hg), the launch speed
				// that reaches height h under gravity g; h = 2 and g = 9.8 give about 6.26. Later
				// calls return p unchanged.
				p = Mathf.Sqrt(2f * _jumpRelativeHeight * gravity);
			}

			if(_isStartJump)
			{
				_isStartJump = false;
			}
		}
		
		return p;
	}
	
	public void ResetState() 
	{
		_jumping = false;
	}
	
	public void StartJump(float currentGameTime, float currentWorldY, float relativeHeight, bool forceJump = false) {
		
		_numJumpsSinceGrounded++;
		
		_isStartJump = true;
		_isEndJump = false;
		
		_jumping = true;
		_jumpStartGameTime = currentGameTime;
		_jumpRelativeHeight = relativeHeight;
		
		if (OnJumpInitiated != null) 
		{
			OnJumpInitiated();
		}
	}
	
	public event Action OnJumpInitiated;
	
	public bool Jumping 
	{
		get{return _jumping;}
	}
	
	public bool IsStartJump 
	{
		get{return _isStartJump;}
	}
	
	public bool IsEndJump 
	{
		get{return _isEndJump; }
		set{_isEndJump = value;}
	}
	
	public int NumJumpsSinceGrounded 
	{
		get{ return _numJumpsSinceGrounded; }
	}
	
	public float RelativeJumpHeight 
	{
		get{return _jumpRelativeHeight;}
	}
}
