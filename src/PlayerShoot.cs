using UnityEngine;

/// <summary>
/// The running player: swipes left and right change lane, up jumps, and it runs forward along z
/// until Kill. Lane n is at x = 2n, so the player starts at x = 0 in lane 0; the ground is y = 0.
/// </summary>
public class PlayerShoot : MonoBehaviour {

	public delegate void OnLaneSwitchDelegate(int fromLane, int toLane);

	public static PlayerShoot instance;

	public float runSpeed = 10f;
	public float jumpHeight = 2f;
	public float gravity = 9.8f;

	private LaneState laneState = new LaneState();
	private JumpState jumpState = new JumpState();

	private Animator playerAnimator;
	private float verticalSpeed;
	private bool isDead;

	void Awake()
	{
		instance = this;
		playerAnimator = GetComponent<Animator>();
		laneState.OnLaneTransitionFinished = OnLaneTransitionFinished;
	}

	void OnLaneTransitionFinished(int fromLane, int toLane)
	{
		Debug.Log("PlayerShoot: lane " + fromLane + " -> " + toLane);
	}

	void Start()
	{
		ShooterInput.Instance.OnSwipe += OnSwipe;
		ShooterInput.Instance.AcceptInput = true;
	}

	void OnSwipe(SwipeDir swipeDir)
	{
		if (swipeDir == SwipeDir.Left || swipeDir == SwipeDir.Right)
		{
			int relativeLane = swipeDir == SwipeDir.Left ? -1 : 1;
			laneState.MoveToLane(Time.time, transform.position, laneState.ComputeTargetLane(relativeLane), LaneState.kDefaultMoveTime);
		}
		else if (swipeDir == SwipeDir.Up && jumpState.NumJumpsSinceGrounded == 0)
		{
			// One jump until the player lands again.
			jumpState.StartJump(Time.time, transform.position.y, jumpHeight);
		}
	}

	void Update()
	{
		if (isDead)
		{
			return;
		}
		Vector3 position = transform.position;

		// LaneState returns this frame's sideways displacement.
		position.x += laneState.GetLaneSwitchStatePosition(position, Time.time, 1f).x;

		// JumpState gives the launch speed on the first frame of a jump; gravity does the rest.
		verticalSpeed = jumpState.GetJumpStatePosition(verticalSpeed, Time.time, 1f, gravity, position.y <= 0f);
		verticalSpeed -= gravity * Time.deltaTime;
		position.y += verticalSpeed * Time.deltaTime;
		if (position.y <= 0f)
		{
			position.y = 0f;
			verticalSpeed = 0f;
			jumpState.ClearJumpCount();
			jumpState.IsEndJump = true;
		}

		position.z += runSpeed * Time.deltaTime;
		transform.position = position;
	}

	/// <summary>
	/// Ends the run: input stops and the player stands still.
	/// </summary>
	public void Kill()
	{
		isDead = true;
		ShooterInput.Instance.AcceptInput = false;
		Debug.Log("PlayerShoot: the player is killed at " + transform.position + ", the run ends");
	}

	public void OnHandRail()
	{
		SetRail(true);
	}

	public void OffHandRail()
	{
		SetRail(false);
	}

	void SetRail(bool value)
	{
		playerAnimator.SetBool("IsSlider", value);
		foreach (AdornmentAnimator adornment in GetComponentsInChildren<AdornmentAnimator>())
		{
			adornment.SetSkateSliderWeight(value);
		}
	}

	public Animator GetPlayerAnimator()
	{
		return playerAnimator;
	}

	public int CurrentLane
	{
		get{return laneState.CurrentLane;}
	}
}
