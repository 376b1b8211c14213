/*
 * Moves an aiming target around a character on each physics step, keeps it inside screen and
 * team-side bounds, and drives its look. Movement follows the player's control type, or an
 * automatic sweeping arc when the autoAim mod is on. Start reads the camera bounds, starts a
 * coroutine that waits for the player info before setting horizontal limits, and begins the arming
 * slide that carries the target out to its far distance; while that slide runs, no movement method
 * repositions the target. MoveJoyInput or MoveJoyInputFree store stick input in moveInput and
 * _move for the FixedUpdate methods to read. Update aims the target, drives the charge animation,
 * and pops or fades the tip during shot cooldown; FixedUpdate tints the tip when a circle cast
 * toward it hits.
 */
using GameSparks.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class Target : MonoBehaviour
{
	/// <summary>
	/// FixedUpdate picks the movement method from this value. ANGULAR_MIXED switches between the
	/// incremental and twin-stick methods on every step.
	/// </summary>
	public enum TargetControlType
	{
		ANGULAR_INCREMENTAL,
		ANGULAR_TWINSTICK,
		ANGULAR_MIXED,
		VERTICAL,
	}

	/// <summary>
	/// Used by MoveFromJoyValues. accel scales stick input into _move. When body speed exceeds
	/// maxSpeed, velocity is multiplied by friction, so 0.9 keeps 90% of it.
	/// </summary>
	public float maxSpeed = 2f;
	public float accel = 0.3f;
	public float friction = 0.9f;

	/// <summary>
	/// When armed, the target sits maxDistanceFromChar from its anchor; when unarmed, it sits
	/// minDistanceFromChar away. ToggleArmed slides it between the two.
	/// </summary>
	public float maxDistanceFromChar = 180.0f;
	public float minDistanceFromChar = 30.0f;

	[Header("Angular")]
	public float angularTopAccel = 1.55f;
	/// <summary>
	/// Degrees per second added to AngularMovement for each unit of vertical stick in
	/// MoveWithAngle.
	/// </summary>
	public float angularAccel = 50f;
	/// <summary>
	/// Half-width of the allowed aiming arc either side of the facing direction, and the amplitude
	/// of the auto sweep. MoveAngleMixed also uses it as the threshold between its two modes.
	/// </summary>
	public float angleClamp = 60f;
	/// <summary>
	/// AngularMovement is multiplied by this after each incremental step, so with 0.7 the leftover
	/// turn decays to 70% per physics step.
	/// </summary>
	public float angularFriction = 0.7f;
    /// <summary>
    /// On stick release, speeds above this are damped by friction; lower speeds snap to zero and
    /// set stoppedMovement.
    /// </summary>
    protected float m_stopTreshold = 5; 

	[Space]
	[Header("Visuals")]
	public float tailLocalOpacity = 0.85f;
	public float tailOnlineOpacity = 0.5f;
	public float tipLocalOpacity = 1f;
	public float tipOnlineOpacity = 0.65f;

	private float _angularMovement;

	public float AngularMovement
	{
		get { return _angularMovement; }
		// The range is ±(angularTopAccel + verticalAccel). With the defaults 1.55 and 1 that is
		// ±2.55. It widens while the vertical stick is held and shrinks to ±1.55 after
		// verticalAccel resets to 0.
		set { _angularMovement = Mathf.Clamp(value, -angularTopAccel - verticalAccel, angularTopAccel + verticalAccel); }
	}

	public Character character;
	public SpriteRenderer mouseTarget;

	/// <summary>
	/// Refreshed from character.targetAngle on every Update.
	/// </summary>
	protected float angle;
	public Animator anim;
	protected Animator _tailAnim;
	public SpriteRenderer tipSprite;
	public SpriteRenderer tail;

	protected Rigidbody2D _body;
	/// <summary>
	/// Becomes true only when the outward slide in ToggleArmed finishes, because that routine flips
	/// it.
	/// </summary>
	private bool _isArmed;
	/// <summary>
	/// Non-null while ToggleArmed is sliding the target. UpdateTargetAngle and the mouse methods
	/// skip positioning during that time.
	/// </summary>
	private Coroutine _armingRoutine;

	/// <summary>
	/// Stick input multiplied by accel, or zero inside the MoveJoyInput dead zone.
	/// </summary>
	protected Vector2 _move;

	protected bool stoppedMovement = true;

	/// <summary>
	/// topLimit and botLimit are world y bounds taken from the camera. xLeftClamp and xRightClamp
	/// are viewport x fractions, while horizontalLimits holds a world x range.
	/// </summary>
	protected float topLimit,
		 		 botLimit,
				 xLeftClamp,
				 xRightClamp;

	protected Vector2 horizontalLimits;

	public LayerMask raycastMask;
	public Color targetCollidingColor;
	private NetworkObject networkObject;


	#region Unity Functions

	/// <summary>
	/// FindObjectOfType-free setup: the main camera must carry FPCamera, because its bounds are
	/// read straight away. Horizontal limits come from a coroutine, since pInfo may not be assigned
	/// yet.
	/// </summary>
	void Start()
	{
		var cam = Camera.main.gameObject.GetComponent<FPCamera>();
		topLimit = cam.screenBoundaryTop;
		botLimit = cam.screenBoundaryBot;
		StartCoroutine(CalculateHorizontalLimits());
		_tailAnim = tail.GetComponent<Animator>();
		_body = GetComponent<Rigidbody2D>();
		networkObject = GetComponent<NetworkObject>();
		// This is captured before the collision warning can recolor the tip, and it is the color
		// restored whenever the cast hits nothing.
		defaultColor = tipSprite.color;
		ResetTarget();
	}

	/// <summary>
	/// Restores tip scale, marks the target unarmed and restarts the arming slide. Because _isArmed
	/// is now false, the slide moves outward and ends with the target armed.
	/// </summary>
	public void ResetTarget()
	{
		tipSprite.transform.localScale = Vector3.one;

		_isArmed = false;
		if (_armingRoutine != null)
		{
			StopCoroutine(_armingRoutine);
		}
		// StartCoroutine runs ToggleArmed up to its first yield before this assignment, so during
		// that part the field still holds the previous handle.
		_armingRoutine = StartCoroutine(ToggleArmed());

		// The tail takes the character's color, after which the unfaded opacity is applied.
		tail.color = character.charColor;
		SetTailOpacity(false);
	}

	private bool debugHide = false;
	private Color defaultColor;	
	private Coroutine _tintRoutine;

	/// <summary>
	/// While hidden, both opacity setters and TintTip return early and the collision tint stops.
	/// Unhiding reapplies the unfaded opacities.
	/// </summary>
	public void DebugHide()
	{
		debugHide = !debugHide;

		if (debugHide)
		{
			tail.SetOpacity(0);
			tipSprite.SetOpacity(0);
		}
		else
		{
			SetTailOpacity(false);
			SetTipOpacity(false);
		}
	}

	/// <summary>
	/// Training mode and the local player get tailLocalOpacity and remote players get
	/// tailOnlineOpacity. A missing character or pInfo also falls back to the local value. For
	/// example, a faded local tail is 0.85 - 0.35 = 0.5.
	/// </summary>
	void SetTailOpacity(bool faded)
	{
		if (debugHide) return;

		float typeDependentOpacity = tailLocalOpacity;
		if (GameManager.instance.gameMode == GameManager.GameMode.TRAINING)
		{
			typeDependentOpacity = tailLocalOpacity;
		}
		else if (character != null && character.pInfo != null)
		{
			if (character.pInfo.userID == NetworkLobby.GetLocalID())
			{
				typeDependentOpacity = tailLocalOpacity;
			}
			else
			{
				typeDependentOpacity = tailOnlineOpacity;
			}
		}

		tail.SetOpacity(faded ? typeDependentOpacity - 0.35f : typeDependentOpacity);
	}

	/// <summary>
	/// Unlike the tail, a null pInfo counts as local here. A faded remote tip is 0.65 - 0.5 = 0.15.
	/// </summary>
	void SetTipOpacity(bool faded)
	{
		if (debugHide) return;

		float typeDependentOpacity = 0;
		if (GameManager.instance.gameMode == GameManager.GameMode.TRAINING)
		{
			typeDependentOpacity = tipLocalOpacity;
		}
		else if (character.pInfo == null || character.pInfo.userID == NetworkLobby.GetLocalID())
		{
			typeDependentOpacity = tipLocalOpacity;
		}
		else
		{
			typeDependentOpacity = tipOnlineOpacity;
		}

		tipSprite.SetOpacity(faded ? typeDependentOpacity - 0.5f : typeDependentOpacity);
	}

	/// <summary>
	/// Non-null while a pop runs. _hasAnimatedPop turns true when the pop ends, so during the same
	/// cooldown Update fades the target instead of popping it again.
	/// </summary>
	protected Coroutine _popRoutine;
	protected bool _hasAnimatedPop = false;

	private void OnEnable()
	{
		// Unity stops coroutines when the object is disabled, so the handles are cleared here to
		// allow a new pop and a new tint.
		tipSprite.transform.localScale = Vector3.one;
		_popRoutine = null;
		_tintRoutine = null;
	}

	#region Input Movement
	/// <summary>
	/// Raw stick vector from the input methods. MouseMoveWithMotion reads it as a per-step cursor
	/// offset instead.
	/// </summary>
	[HideInInspector]
	public Vector2 moveInput;



	/// <summary>
	/// Phase of the auto-aim cosine sweep in radians, growing 1.15 per second.
	/// </summary>
	private float autoMoveCounter;
	/// <summary>
	/// Seconds the armed mouse target has had _move magnitude of at most 1; it resets to 0
	/// otherwise.
	/// </summary>
	private float mouseIdleTime;

	private float idleLerpFromPosToMouse;

	private void FixedUpdate()
	{
		// Nothing moves until the character has player info.
		if (character.pInfo == null) return;

		//input controlled
		if (!WelneBex.Twitch.instance.twitchInteraction.twitchMods.autoAim)
		{
			switch (character.pInfo.controlType)
			{
				case TargetControlType.ANGULAR_INCREMENTAL:
					MoveWithAngle();
					break;
				case TargetControlType.ANGULAR_TWINSTICK:
					MoveTwinStick();
					break;
				case TargetControlType.ANGULAR_MIXED:
					MoveAngleMixed();
					break;
				case TargetControlType.VERTICAL:
					MoveFromJoyValues();
					break;
			}
		}
		//auto controlled
		else
		{
			// The "as" cast yields null for any other controller type, so the auto sweep runs only
			// when the controller is not a RemoteController.
			RemoteController _remoteController = character.pInfo.charController as RemoteController;
			if (_remoteController == null)
			{
				MoveAngleAuto();
			}
		}

		// The collision warning runs under both input and auto control.
		UpdateNearShotCollisionWarning();

	}

	void Update()
	{
		angle = character.targetAngle;

		transform.rotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, angle);
		tail.transform.rotation = Quaternion.Euler(tail.transform.localRotation.x,
														tail.transform.localRotation.y,
														angle);

		// The charge fraction is timeCharging / timeForChargedShot; 0.5 of 2 seconds gives 0.25.
		// Both animators receive the same values.
		if (character.timeCharging != 0)
		{
			float chargedPercent = character.timeCharging / character.timeForChargedShot;
			anim.SetFloat("ChargePercent", chargedPercent);
			anim.SetBool("Charging", true);

			_tailAnim.SetFloat("ChargePercent", chargedPercent);
			_tailAnim.SetBool("Charging", true);
		}
		else
		{
			anim.SetFloat("ChargePercent", 0);
			anim.SetBool("Charging", false);

			_tailAnim.SetFloat("ChargePercent", 0);
			_tailAnim.SetBool("Charging", false);
		}

		// On the first frame of cooldown the tip pops, and the pop also suppresses repeats because
		// PopTip ignores calls while one runs. Once the pop has finished, the target fades for the
		// rest of the cooldown. When the cooldown ends, the flag clears so the next shot pops
		// again.
		if (character.shootCooldown > 0f)
		{
			//hide target
			if (!_hasAnimatedPop)
			{
				PopTip();
			}
			else
			{
				SetTailOpacity(true);
				SetTipOpacity(true);
			}
		}
		else
		{
			SetTailOpacity(false);
			SetTipOpacity(false);
			_hasAnimatedPop = false;
		}

		// The mouse cursor sprite is shown only for keyboard players. If pInfo is missing, it is
		// looked up from a parent after logging.
		if (mouseTarget)
		{
			if (character == null) Debug.LogError("Character is not set for target!");
			else if (character.pInfo == null)
			{
				Debug.LogError("pInfo not set on character!");
				character.pInfo = character.GetComponentInParent<PlayerInfo>();
			}
			else
			{
				mouseTarget.enabled = character.pInfo.useKeyboard;
			}
		}
	}
	#endregion
	#region Collision Check

	/// <summary>
	/// Casts a circle of radius 2 from the shoot point toward the target for up to 100 units. The
	/// yellow lines are debug drawings of the cast's edges, offset 2.5 units to each side.
	/// </summary>
	void UpdateNearShotCollisionWarning()
	{
		float radius = 2f;
		Vector2 dir = new Vector2(transform.position.x - character.shootPoint.position.x, transform.position.y - character.shootPoint.position.y).normalized;
		var hit = Physics2D.CircleCast(character.shootPoint.position, radius, dir, 100f, raycastMask);

		float forwardAngle = FPMath.AngleFromVector2(dir);
		float leftAngle = forwardAngle + 90f;
		// Adding 90 degrees to the forward angle gives the perpendicular used for the left edge;
		// subtracting 90 gives the right edge.
		Vector3 leftCircleTransform = (character.shootPoint.position + FPMath.Vector2FromAngle(leftAngle).xyz(0f).normalized * 2.5f);
		Vector3 leftTargetCircleTransform = (transform.position + FPMath.Vector2FromAngle(leftAngle).xyz(0f).normalized * 2.5f);
		Debug.DrawLine(leftCircleTransform,
					   leftTargetCircleTransform,
					   Color.yellow);

		float rightAngle = forwardAngle - 90f;
		Vector3 rightCicleTransform = (character.shootPoint.position + FPMath.Vector2FromAngle(rightAngle).xyz(0f).normalized * 2.5f);
		Vector3 rightTargetCircleTransform = (transform.position + FPMath.Vector2FromAngle(rightAngle).xyz(0f).normalized * 2.5f);
		Debug.DrawLine(rightCicleTransform,
					   rightTargetCircleTransform,
					   Color.yellow);

		// Skipped while a TintTip is active, so a timed tint is not overwritten, and skipped while
		// hidden.
		if (_tintRoutine == null && !debugHide)
		{
			if (hit.collider != null)
			{
				tipSprite.color = targetCollidingColor;
			}
			else
			{
				tipSprite.color = defaultColor;
			}
		}
	}
	#endregion

	#endregion

	#region Armed / Disarmed

	/// <summary>
	/// Network position-sync setting saved at the start of a slide and restored at its end.
	/// </summary>
	private bool _posUpdateWasEnabled;

	/// <summary>
	/// An armed target moves toward the shoot point until within minDistanceFromChar; an unarmed
	/// one moves away until at least maxDistanceFromChar away. Either way it travels at 300 units
	/// per second along the line from the shoot point. The state then flips, five more frames pass,
	/// and only then is the handle cleared and movement allowed again.
	/// </summary>
	private IEnumerator ToggleArmed()
	{
		if (networkObject != null)
		{
			// Network position updates are paused during the slide and restored to their earlier
			// setting afterwards. A slide that ResetTarget cut short (its handle is still set) has
			// not restored them, so the setting it saved is kept.
			if (_armingRoutine == null) _posUpdateWasEnabled = networkObject.networkUpdatePosEnable;
			networkObject.networkUpdatePosEnable = false;
		}

		// This first yield lets StartCoroutine return, so the caller stores the handle before the
		// slide moves anything.
		yield return null;

		Vector2 dist = new Vector2(transform.position.x - character.shootPoint.position.x, transform.position.y - character.shootPoint.transform.position.y);

		if (_isArmed)
		{
			
			// The loop ends on the first frame past the threshold, so the target can overshoot by
			// one step, for example 5 units at 60 fps.
			while (dist.magnitude > minDistanceFromChar)
			{
				Vector2 movementVector = (-dist.normalized) * 300 * Time.deltaTime;
				transform.position = new Vector3(transform.position.x + movementVector.x, transform.position.y + movementVector.y, transform.position.z);
				dist = new Vector2(transform.position.x - character.shootPoint.position.x, transform.position.y - character.shootPoint.transform.position.y);
				yield return null;
			}
		}
		else
		{
			while (dist.magnitude < maxDistanceFromChar)
			{
				Vector2 movementVector = (dist.normalized) * 300 * Time.deltaTime;
				transform.position = new Vector3(transform.position.x + movementVector.x, transform.position.y + movementVector.y, transform.position.z);
				dist = new Vector2(transform.position.x - character.shootPoint.position.x, transform.position.y - character.shootPoint.transform.position.y);
				yield return null;
			}
		}

		_isArmed = !_isArmed;

		// Holds the target still for five frames after the slide before movement methods take
		// over.
		for (int i = 0; i < 5; i++) yield return null;

		_armingRoutine = null;

		if (networkObject != null)
		{
			networkObject.networkUpdatePosEnable = _posUpdateWasEnabled;
		}
	}

	#endregion

	#region Impact

	/// <summary>
	/// At most one pop runs at a time.
	/// </summary>
	public void PopTip()
	{
		if (_popRoutine == null) _popRoutine = StartCoroutine(ExecutePopTip());
	}

	/// <summary>
	/// Scales the tip up on x and y by deltaTime × 25 per frame (about 0.42 at 60 fps) until x
	/// reaches 2.5. It then shrinks at the same rate until x is at most 0.3, and finally snaps back
	/// to 1.
	/// </summary>
	IEnumerator ExecutePopTip()
	{
		float growthFactor = 25f;
		while (tipSprite.transform.localScale.x < 2.5f)
		{
			tipSprite.transform.localScale = tipSprite.transform.localScale.Offset(Time.deltaTime * growthFactor, Time.deltaTime * growthFactor, 0f);
			yield return null;
		}
		while (tipSprite.transform.localScale.x > 0.3f)
		{
			tipSprite.transform.localScale = tipSprite.transform.localScale.Offset(-Time.deltaTime * growthFactor, -Time.deltaTime * growthFactor, 0f);
			yield return null;
		}
		tipSprite.transform.localScale = Vector3.one;

		_hasAnimatedPop = true;
		_popRoutine = null;
	}

	/// <summary>
	/// Only one tint runs at a time, so later calls made during a tint are dropped.
	/// </summary>
	public void TintTip(Color color, float duration)
	{
		if (debugHide) return;
		if (_tintRoutine == null) _tintRoutine = StartCoroutine(ExecuteTintTip(color, duration));
	}

	IEnumerator ExecuteTintTip(Color color, float duration)
	{
		// The restored color is whatever the tip showed at the start, which may be the collision
		// color.
		var colorAtStart = tipSprite.color;
		tipSprite.color = color;
		yield return new WaitForSeconds(duration);
		tipSprite.color = colorAtStart;
		_tintRoutine = null;
	}

	#endregion
	#region Clamp

	/// <summary>
	/// Waits a frame at a time until pInfo is set. Team 1 gets the right part of the screen
	/// (viewport x 0.7–0.9, world x 100–240 with more than one member) and team 2 the mirrored left
	/// part; single-member teams get narrower bands. Other team numbers leave every limit at 0.
	/// </summary>
	protected IEnumerator CalculateHorizontalLimits()
	{
		while (character.pInfo == null) yield return null;

		if (character.pInfo.team == 1)
		{
			if (GameManager.instance.team1.members.Count > 1)
			{
				xLeftClamp = .7f;
				xRightClamp = .9f;
				horizontalLimits = new Vector2(100f, 240f);
			}
			else
			{
				xLeftClamp = .7f;
				xRightClamp = .8f;
				horizontalLimits = new Vector2(100f, 210f);
			}
		}
		else if (character.pInfo.team == 2)
		{
			if (GameManager.instance.team2.members.Count > 1)
			{
				xLeftClamp = .1f;
				xRightClamp = .3f;
				horizontalLimits = new Vector2(-240f, -100f);
			} else {
				xLeftClamp = .2f;
				xRightClamp = .3f;
				horizontalLimits = new Vector2(-210f, -100f);
			}

		}
	}

  	/// <summary>
  	/// In world mode, x is clamped to horizontalLimits and y to the camera bounds. In viewport mode
  	/// only x is clamped, to the team's fraction band, before converting to world space with the
  	/// main camera.
  	/// </summary>
  	private Vector3 ClampTargetBoundaryMouse(Vector3 endPoint, bool isWorld)
    {
		if (isWorld)
		{
			endPoint = new Vector3(
				Mathf.Clamp(endPoint.x, horizontalLimits.x, horizontalLimits.y),
				Mathf.Clamp(endPoint.y, botLimit, topLimit),
				endPoint.z
			);
			return endPoint;
		}
		else
		{
			endPoint = new Vector3(
				Mathf.Clamp(endPoint.x, xLeftClamp, xRightClamp),
				endPoint.y,
				endPoint.z
			);
			return Camera.main.ViewportToWorldPoint(endPoint);
		}
    }

	/// <summary>
	/// Same as the viewport path of ClampTargetBoundaryMouse: only x is clamped.
	/// </summary>
	private Vector3 ClampTargetBoundaryJoy(Vector3 endPoint)
	{
		endPoint = new Vector3(
			Mathf.Clamp(endPoint.x, xLeftClamp, xRightClamp),
			endPoint.y,
			endPoint.z
		);
		return Camera.main.ViewportToWorldPoint(endPoint);
	}

	#endregion
	#region Target Movement

	/// <summary>
	/// Keyboard players ease toward the clamped mouse point by deltaTime × 8 of the remaining gap,
	/// which is 16% at a 0.02 step, and x follows only when targetXmovement is on. Stick players
	/// move by Rigidbody velocity, and only when armed.
	/// </summary>
	void MoveFromJoyValues()
	{
		if (character.pInfo.useKeyboard)
		{
			var mouseViewportPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			var mouseWorldPoint = ClampTargetBoundaryMouse(mouseViewportPos, false);
			float heightLerp = Mathf.Lerp(this.transform.position.y, mouseWorldPoint.y, Time.deltaTime * 8);
			float horizontalLerp = character.pInfo.targetXmovement ? Mathf.Lerp(this.transform.position.x, mouseWorldPoint.x, Time.deltaTime * 8) : this.transform.position.x;
			this.transform.position = new Vector3(horizontalLerp, heightLerp, this.transform.position.z);
		}
		else
		{
			// When the stick is idle and follow is on, the target keeps its x and rides the
			// character's vertical velocity.
			if (_move == Vector2.zero && stoppedMovement && character.pInfo.targetFollow)
			{
				_body.velocity = new Vector2(0f, character.body.velocity.y);
			}

			if(_isArmed) 
			{
				//limits
				float horizontalMovement = character.pInfo.targetXmovement ? _body.velocity.x + _move.x : 0f;
				float verticalMovement = _move.y != 0f ? (_move.y) * 10f : _body.velocity.y;
				
				_body.velocity = new Vector2(horizontalMovement, verticalMovement);
				var currentVelocity = _body.velocity;
				// 3 exceeds maxSpeed 2, so the speed becomes 2.7. currentVelocity holds the speed
				// from before this damping, and the release check below also uses it.
				if (currentVelocity.magnitude > maxSpeed)
				{
					_body.velocity = new Vector2(currentVelocity.x * friction, currentVelocity.y * friction);
				}

				if (_move == Vector2.zero)
				{
					if (currentVelocity.magnitude > m_stopTreshold)
					{
						//fake friction on stick release
						_body.velocity = new Vector2(currentVelocity.x * friction, currentVelocity.y * friction);
					}
					else
					{
						_body.velocity = Vector2.zero;
						stoppedMovement = true;
					}
				}
				else
				{
					stoppedMovement = false;
				}

				// Position is clamped to the vertical bounds and the team's horizontalLimits after
				// velocity is set.
				if (transform.position.y <= botLimit)
				{
					transform.position = new Vector3(transform.position.x, botLimit, transform.position.z);
				}
				else if (transform.position.y >= topLimit)
				{
					transform.position = new Vector3(transform.position.x, topLimit, transform.position.z);
				}
				
				if (transform.position.x <= horizontalLimits.x)
				{
					transform.position = new Vector3(horizontalLimits.x, transform.position.y, transform.position.z);
				}

				if (transform.position.x >= horizontalLimits.y)
				{
					transform.position = new Vector3(horizontalLimits.y, transform.position.y, transform.position.z);
				}
			}
		}
	}

	/// <summary>
	/// Maps the stick directly to a screen point. Stick −1..1 becomes viewport 0..1, so stick x 1
	/// becomes viewport 1, which is then clamped to xRightClamp. Input under 0.15 leaves the target
	/// alone, apart from follow. Easing uses deltaTime × 14.
	/// </summary>
	void MoveWithDirectInput()
	{
		if (character.pInfo.useKeyboard)
		{
			var mouseViewportPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			var mouseWorldPoint = ClampTargetBoundaryMouse(mouseViewportPos, false);
			float heightLerp = Mathf.Lerp(this.transform.position.y, mouseWorldPoint.y, Time.deltaTime * 14);
			float horizontalLerp = character.pInfo.targetXmovement ? Mathf.Lerp(this.transform.position.x, mouseWorldPoint.x, Time.deltaTime * 14) : this.transform.position.x;
			this.transform.position = new Vector3(horizontalLerp, heightLerp, this.transform.position.z);
		}
		else if (Mathf.Abs(moveInput.magnitude) > .15f)
		{
			Vector3 joyViewportPos = new Vector3((moveInput.x + 1) / 2, (moveInput.y + 1) / 2, 0f);
			var joyWorldPoint = ClampTargetBoundaryJoy(joyViewportPos);
			float heightLerp = Mathf.Lerp(this.transform.position.y, joyWorldPoint.y, Time.deltaTime * 14);
			float horizontalLerp = character.pInfo.targetXmovement ? Mathf.Lerp(this.transform.position.x, joyWorldPoint.x, Time.deltaTime * 14) : this.transform.position.x;
			this.transform.position = new Vector3(horizontalLerp, heightLerp, this.transform.position.z);
		}
		else if (character.pInfo.targetFollow)
		{
			_body.velocity = new Vector2(0f, character.body.velocity.y);
		}
	}

	#endregion
	#region Angular Movement
	/// <summary>
	/// Sweeps the angle as angleClamp × cos(phase), giving one cycle about every 5.46 seconds.
	/// Facing 1 mirrors the sweep around 180 degrees, so cos 0.5 with a clamp of 60 gives 30, or
	/// 150 when facing 1.
	/// </summary>
	private void MoveAngleAuto()
	{
		autoMoveCounter += Time.deltaTime * 1.15f;
		float cosWave = Mathf.Cos(autoMoveCounter);
		float clampedCosWave = angleClamp * cosWave;
		float finalAngle = character.facingTargetDirection == 1 ? 180f - clampedCosWave : clampedCosWave;
		Vector2 pointToCalculateFrom = new Vector2(character.charCenter.position.x, character.shootPoint.position.y);
		UpdateTargetAngle(pointToCalculateFrom, finalAngle);
	}

    /// <summary>
    /// Vertical stick adds degrees to AngularMovement, with the sign flipped by facing direction.
    /// With stick 1, a 0.02 step and angularAccel 50, that is +1 per step before the clamp. The
    /// value offsets the current angle in UpdateTargetAngle and then decays by angularFriction.
    /// </summary>
    protected virtual void MoveWithAngle()
    {
		if (character.pInfo.useKeyboard)
		{
			MouseMoveWithMotion();
		}
		else
		{
			AngularMovement += character.facingTargetDirection == -1 ? moveInput.y * Time.deltaTime * angularAccel : -moveInput.y * Time.deltaTime * angularAccel;
			Vector2 pointToAnchorRotationFrom = new Vector2(character.charCenter.position.x, character.shootPoint.position.y);
			UpdateTargetAngle(pointToAnchorRotationFrom);
			AngularMovement *= angularFriction;
		}


    }

	/// <summary>
	/// Rotates the target's angle around the character toward the stick direction. Each step turns
	/// by at most fixedDeltaTime × angularTopAccel × 50 × dynAccel degrees. dynAccel ranges from 1
	/// when the stick matches the current angle to 3 when it is opposite, so the limit is 1.55 to
	/// 4.65 degrees per 0.02 step.
	/// </summary>
	private void MoveTwinStick()
	{
		if (character.pInfo.useKeyboard)
		{
			MouseMoveWithMotion();
		}
		else
		{
			float joyAngle = FPMath.AngleFromVector2(moveInput);
			Vector2 pointToAnchorRotationFrom = new Vector2(character.transform.position.x, character.transform.position.y);
			float currentAngleRelativeToPlanet = FPMath.AngleFromVector2(new Vector2(transform.position.x - pointToAnchorRotationFrom.x,
																			  transform.position.y - pointToAnchorRotationFrom.y));
			currentAngleRelativeToPlanet = FPMath.ClampAngle(currentAngleRelativeToPlanet);
			float dot = Vector2.Dot(FPMath.Vector2FromAngle(currentAngleRelativeToPlanet), FPMath.Vector2FromAngle(joyAngle)); //whether or not this change should be expected
			float dynAccel = 1 + (1 - dot);
			float slerpedAngle = Quaternion.RotateTowards(Quaternion.Euler(0, 0, currentAngleRelativeToPlanet),
												 Quaternion.Euler(0, 0, joyAngle),
												 Time.fixedDeltaTime * angularTopAccel * 50f * dynAccel)
										.eulerAngles.z;
			UpdateTargetAngle(pointToAnchorRotationFrom, slerpedAngle);
		}
	}

	/// <summary>
	/// Falls back to incremental control when the stick sits steeper from horizontal than
	/// angleClamp, is nearly centred, or points away from the facing vector. With a clamp of 60,
	/// cos is 0.5, so a stick at 70 degrees (cos 0.34) stays incremental. Otherwise twin-stick
	/// control is used.
	/// </summary>
	private void MoveAngleMixed()
	{
		float joyAngle = FPMath.AngleFromVector2(moveInput);
		float joyCosAngle = Mathf.Cos(joyAngle * Mathf.Deg2Rad);
		float cosClampedAngle = Mathf.Cos(angleClamp * Mathf.Deg2Rad);
		float facingDot = Vector2.Dot(character.facingTargetVector, moveInput);

		if (Mathf.Abs(joyCosAngle) < Mathf.Abs(cosClampedAngle) || moveInput.magnitude < .1f || facingDot < 0)
		{
			MoveWithAngle();
		}
		else
		{
			MoveTwinStick();
		}
	}
	#endregion

	#region  Angle Move Helpers

	/// <summary>
	/// Finds the target's current angle around the anchor and takes either the given angle or that
	/// angle plus AngularMovement. It limits the result with CalculateAngleForPlayerSide and places
	/// the target along that direction. Nothing is placed while an arming slide runs.
	/// </summary>
	private void UpdateTargetAngle(Vector2 pointToAnchorRotationFrom, float? desiredAngleToMoveTo = null)
	{
		float currentAngleRelativeToPlanet = FPMath.AngleFromVector2(new Vector2(transform.position.x - pointToAnchorRotationFrom.x, transform.position.y - pointToAnchorRotationFrom.y));
		currentAngleRelativeToPlanet = FPMath.ClampAngle(currentAngleRelativeToPlanet);
		float angleToMoveToPreClamp;
		if (desiredAngleToMoveTo != null)	//custom changeability with auto target move
		{
			angleToMoveToPreClamp = (float)desiredAngleToMoveTo;
		}
		else
		{
			angleToMoveToPreClamp = currentAngleRelativeToPlanet + AngularMovement;
		}

		angleToMoveToPreClamp = CalculateAngleForPlayerSide(angleToMoveToPreClamp);

		Vector2 newPosFromPlanet = FPMath.Vector2FromAngle(angleToMoveToPreClamp);

		float distanceToAnchor = _isArmed ? maxDistanceFromChar : minDistanceFromChar;

		if (_armingRoutine == null)
		{
			if (_isArmed)
			{
				//stab toward char logic 
				if (_move.magnitude <= .1 && character.pInfo.targetFollow && Mathf.Abs(AngularMovement) < angularTopAccel * .1f && !WelneBex.Twitch.instance.twitchInteraction.twitchMods.autoAim)
				{

					Vector2 characterDisplacement = new Vector2(character.body.velocity.x * Time.deltaTime,
														character.body.velocity.y * Time.deltaTime);
					Vector2 targetPoint = new Vector2(transform.position.x + characterDisplacement.x, transform.position.y + characterDisplacement.y);

					newPosFromPlanet = new Vector2(targetPoint.x - pointToAnchorRotationFrom.x, targetPoint.y - pointToAnchorRotationFrom.y).normalized;

				}

				//clamping eq
				Vector3 angularEndTargetPoint = new Vector3(pointToAnchorRotationFrom.x + newPosFromPlanet.x * distanceToAnchor,
				pointToAnchorRotationFrom.y + newPosFromPlanet.y * distanceToAnchor, transform.position.z);

				// The two-argument Vector3 constructor sets z to 0 when the y bound applies.
				if (angularEndTargetPoint.y > topLimit)
				{
					angularEndTargetPoint = new Vector3(angularEndTargetPoint.x, topLimit);
				}
				else if (angularEndTargetPoint.y < botLimit)
				{
					angularEndTargetPoint = new Vector3(angularEndTargetPoint.x, botLimit);
				}

				transform.position = angularEndTargetPoint;
			}
			else
			{
				// An unarmed target sits level with the character at minDistanceFromChar, to the
				// left when facing is 1 and to the right otherwise.
				distanceToAnchor = character.facingTargetDirection == 1 ? -distanceToAnchor : distanceToAnchor;

				transform.position = new Vector3(character.transform.position.x + distanceToAnchor, character.transform.position.y, transform.position.z);
			}
		}
	}

	/// <summary>
	/// When facing is −1, angles above 180 are read as negatives and limited to ±angleClamp: 80
	/// becomes 60 and 250 (read as −110) becomes −60. When facing is 1, angles below 180 −
	/// angleClamp become 120 and angles above 360 − 120 become −120 (the 240 direction). Any other
	/// facing value passes through unchanged.
	/// </summary>
	private float CalculateAngleForPlayerSide(float angleToMoveTo)
	{
		float angleMin = -angleClamp;
		float angleMax = angleClamp;
		float newAngle;

		if (character.facingTargetDirection == -1)
		{
			newAngle = angleToMoveTo > 180 ? angleToMoveTo - 360 : angleToMoveTo;

			if (newAngle > angleMax)
			{
				angleToMoveTo = angleMax * Mathf.Sign(newAngle);
			}
			else if (newAngle < angleMin)
			{
				angleToMoveTo = angleMax * Mathf.Sign(newAngle);
			}
		}
		else if (character.facingTargetDirection == 1)
		{

			newAngle = angleToMoveTo;

			angleMax = 180 - angleMax;
			if (newAngle < angleMax)
			{
				angleToMoveTo = angleMax;
			}
			else if (newAngle > -angleMax + 360)
			{
				angleToMoveTo = -angleMax;
			}
		}

		return angleToMoveTo;
	}

	#endregion

	#region Mouse Specific
	/// <summary>
	/// Eases the target's angle around the character toward the clamped mouse point with LerpAngle
	/// by deltaTime × angularTopAccel × 5. The follow case shifts the target by the character's
	/// velocity and returns before the cursor sprite is moved.
	/// </summary>
	private void MouseMoveWithClamp()
	{
		var mouseViewportPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		var mouseWorldPoint = ClampTargetBoundaryMouse(mouseViewportPos, false);

		Vector2 pointToAnchorRotationFrom = new Vector2(character.transform.position.x, character.transform.position.y);
		Vector2 mousePoint = new Vector2(mouseWorldPoint.x - pointToAnchorRotationFrom.x, mouseWorldPoint.y - pointToAnchorRotationFrom.y);

		float currentAngleRelativeToPlanet = FPMath.AngleFromVector2(new Vector2(transform.position.x - pointToAnchorRotationFrom.x, transform.position.y - pointToAnchorRotationFrom.y));
		currentAngleRelativeToPlanet = FPMath.ClampAngle(currentAngleRelativeToPlanet);

		float endAngle = FPMath.AngleFromVector2(mousePoint);
		float lerpedAngle = Mathf.LerpAngle(currentAngleRelativeToPlanet, endAngle, Time.deltaTime * angularTopAccel * 5);
		Vector2 newPosFromPlanet = FPMath.Vector2FromAngle(lerpedAngle);

		float distanceToAnchor = _isArmed ? maxDistanceFromChar : minDistanceFromChar;

		if (_armingRoutine == null)
		{
			if (_isArmed)
			{
				//stab toward char logic
				if (_move.magnitude <= .1 && character.pInfo.targetFollow)
				{
					transform.position = new Vector3(transform.position.x + character.body.velocity.x * Time.deltaTime,
													 transform.position.y + character.body.velocity.y * Time.deltaTime);
					return;
				}


				//clamping eq
				Vector3 angularEndTargetPoint = new Vector3(pointToAnchorRotationFrom.x + newPosFromPlanet.x * distanceToAnchor,
				pointToAnchorRotationFrom.y + newPosFromPlanet.y * distanceToAnchor, transform.position.z);

				if (angularEndTargetPoint.y > topLimit)
				{
					angularEndTargetPoint = new Vector3(angularEndTargetPoint.x, topLimit);
				}
				else if (angularEndTargetPoint.y < botLimit)
				{
					angularEndTargetPoint = new Vector3(angularEndTargetPoint.x, botLimit);
				}

				transform.position = angularEndTargetPoint;
			}
			else
			{
				distanceToAnchor = character.facingTargetDirection == 1 ? -distanceToAnchor : distanceToAnchor;

				transform.position = new Vector3(character.transform.position.x + distanceToAnchor, character.transform.position.y, transform.position.z);
			}
		}

		mouseTarget.transform.position = new Vector3(mouseWorldPoint.x, mouseWorldPoint.y, 0f);
	}

	/// <summary>
	/// Treats moveInput as a per-step offset to the cursor sprite, clamps that cursor to the world
	/// limits, and turns the target around the shoot point toward it. The step limit is
	/// perFrameSpeed × 7.5 + diffAngle × deltaTime × 0.5. With a 0.02 step, angularTopAccel 1.55
	/// and a 90-degree gap, that is 1.1625 + 0.9 ≈ 2.06 degrees.
	/// </summary>
	private void MouseMoveWithMotion()
	{
		Vector3 mousePointerPos = mouseTarget.transform.position;
		mousePointerPos = new Vector3(mousePointerPos.x + moveInput.x, mousePointerPos.y + moveInput.y, mousePointerPos.z);
		mousePointerPos = ClampTargetBoundaryMouse(mousePointerPos, true);
		mouseTarget.transform.position = new Vector3(mousePointerPos.x, mousePointerPos.y, mouseTarget.transform.position.z);

		Vector2 pointToAnchorRotationFrom = new Vector2(character.shootPoint.position.x, character.shootPoint.position.y);
		Vector2 mousePoint = new Vector2(mousePointerPos.x - pointToAnchorRotationFrom.x, mousePointerPos.y - pointToAnchorRotationFrom.y);

		float currentAngleRelativeToPlanet = FPMath.AngleFromVector2(new Vector2(transform.position.x - pointToAnchorRotationFrom.x, transform.position.y - pointToAnchorRotationFrom.y));
		currentAngleRelativeToPlanet = FPMath.ClampAngle(currentAngleRelativeToPlanet);

		float endAngle = FPMath.AngleFromVector2(mousePoint);
		float diffAngle = Mathf.Abs(FPMath.ClampAngle(endAngle)  - FPMath.ClampAngle(currentAngleRelativeToPlanet));
		float perFrameSpeed = Time.deltaTime * angularTopAccel * 5;

		float lerpedAngle = Mathf.MoveTowardsAngle(currentAngleRelativeToPlanet, endAngle, (perFrameSpeed * 7.5f) + diffAngle * Time.deltaTime * 0.5f);
		Vector2 newPosFromPlanet = FPMath.Vector2FromAngle(lerpedAngle);

		//Calculate Distance
		float distanceToAnchor = _isArmed ? maxDistanceFromChar : minDistanceFromChar;

		if (_armingRoutine == null)
		{
			if (_isArmed)
			{
				if (_move.magnitude <= 1)
				{
					mouseIdleTime += Time.deltaTime;
				}
				else {
					mouseIdleTime = 0;
				}

				// Once the angle is within 1 degree of the cursor, or the input has been idle for
				// over half a second, the target only rides the character's velocity and the
				// method returns early.
				if (_move.magnitude <= .1 && character.pInfo.targetFollow)
				{
					if (diffAngle < 1 || mouseIdleTime > .5f)
					{

						//including left right movement
						transform.position = new Vector3(transform.position.x + character.body.velocity.x * Time.deltaTime,
														 transform.position.y + character.body.velocity.y * Time.deltaTime);
						return;
					}

				}

				//stab toward char logic
				if (_move.magnitude <= .1 && character.pInfo.targetFollow)
				{
					if (diffAngle < 1 || mouseIdleTime > .5f)
					{

						if (!WelneBex.Twitch.instance.twitchInteraction.twitchMods.autoAim)
						{
							Vector2 characterDisplacement = new Vector2(character.body.velocity.x * Time.deltaTime,
							character.body.velocity.y * Time.deltaTime);
							Vector2 targetPoint = new Vector2(transform.position.x + characterDisplacement.x, transform.position.y + characterDisplacement.y);


							newPosFromPlanet = new Vector2(targetPoint.x - pointToAnchorRotationFrom.x, targetPoint.y - pointToAnchorRotationFrom.y).normalized;
						}
					}

				}

				//clamping eq
				Vector3 angularEndTargetPoint = new Vector3(pointToAnchorRotationFrom.x + newPosFromPlanet.x * distanceToAnchor,
				pointToAnchorRotationFrom.y + newPosFromPlanet.y * distanceToAnchor, transform.position.z);

				if (angularEndTargetPoint.y > topLimit)
				{
					angularEndTargetPoint = new Vector3(angularEndTargetPoint.x, topLimit);
				}
				else if (angularEndTargetPoint.y < botLimit)
				{
					angularEndTargetPoint = new Vector3(angularEndTargetPoint.x, botLimit);
				}

				transform.position = angularEndTargetPoint;
			}
			else
			{
				distanceToAnchor = character.facingTargetDirection == 1 ? -distanceToAnchor : distanceToAnchor;

				transform.position = new Vector3(character.transform.position.x + distanceToAnchor, character.transform.position.y, transform.position.z);
				if (character.name == "Player1")
				{
					Debug.Log("executing dist to anchor on mouse");
				}
			}
		}
		// The cursor is written again with z forced to 0.
		mouseTarget.transform.position = new Vector3(mousePointerPos.x, mousePointerPos.y, 0f);
	}
	#endregion

	#region Vertical Movement
	/// <summary>
	/// Starts at 1, grows 3.5 per second of fixed time while the vertical input repeats, and resets
	/// to 0 when it changes. It widens the AngularMovement clamp.
	/// </summary>
	private float verticalAccel = 1f;
	private float verticalHistory;
	private bool verticalDirHeldDown;
	/// <summary>
	/// Input of magnitude 0.05 or less zeroes both moveInput and _move. Held-down means the y value
	/// equals the previous call's, so a steady stick, including one resting at 0, keeps growing
	/// verticalAccel. After one second that adds 3.5.
	/// </summary>
	public void MoveJoyInput(Vector2 joyInput)
	{
		moveInput = joyInput;
		if (moveInput.magnitude > .05)
		{
			_move = new Vector2(moveInput.x * accel, moveInput.y * accel);
		}
		else
		{
			_move = Vector2.zero;
			moveInput = Vector2.zero;
		}

		verticalDirHeldDown = Mathf.Approximately(moveInput.y, verticalHistory);
		if (verticalDirHeldDown)
		{
			verticalAccel += Time.fixedDeltaTime * 3.5f;
		}
		else
		{
			verticalAccel = 0;
		}

		verticalHistory = moveInput.y;

	}

	/// <summary>
	/// Identical to MoveJoyInput but without the dead zone, so even tiny stick values produce a
	/// non-zero _move.
	/// </summary>
	public void MoveJoyInputFree(Vector2 joyInput)
	{
		moveInput = joyInput;

		_move = new Vector2(moveInput.x * accel, moveInput.y * accel);
		verticalDirHeldDown = Mathf.Approximately(moveInput.y, verticalHistory);
		if (verticalDirHeldDown)
		{
			verticalAccel += Time.fixedDeltaTime * 3.5f;
		}
		else
		{
			verticalAccel = 0;
		}

		verticalHistory = moveInput.y;
	}

	#endregion
}
