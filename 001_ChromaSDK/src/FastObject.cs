/*
 * Sweeps a 2D shape along the distance an object moved in each physics step, so fast objects still
 * report colliders they would pass through between steps. FixedUpdate casts a ray, box or circle
 * from the last position, with the shape chosen in Start from the attached collider. It sends
 * Unity's OnTrigger or OnCollision Enter, Stay and Exit messages to this collider and, depending
 * on flags, to the hit one. collisionTime records when each collider was last hit, which separates
 * Enter from Stay and drives Exit. Another FastObject can call Ignore so that this one skips a
 * collider during its next sweep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FastObject : MonoBehaviour
{
	private enum ColliderType
	{
		Ray = 0,
		Box,
		Circle
	}

	[Flags]
	public enum Flags
	{
		AutoColliderType = 1,
		NotifyAllColliders = 2,
		MoveToFirstCollision = 4,
		DisableDefaultCollisions = 8,
		UseVelocity = 16,
		DebugLines = 32
	}

	private const int FlagsDefault = (int)Flags.AutoColliderType | (int)Flags.NotifyAllColliders;

	[BitMaskAttribute(typeof(Flags))]
	public Flags flags = Flags.AutoColliderType | Flags.NotifyAllColliders;

	public LayerMask layers;
	/// <summary>
	/// Minimum movement per physics step, in world units, before any sweep or exit check runs.
	/// </summary>
	public float tolerance = 0.1f;

	/// <summary>
	/// While set, the next FixedUpdate only records the position. The first step, and a step after
	/// Reset, therefore never sweep across a jump.
	/// </summary>
	bool resetLastPos = true;

	Vector3 lastPos = Vector3.zero;

	new Collider2D collider = null;
	private ColliderType defaultColliderType;

	private bool trigger;

	private Rigidbody2D rigidBody;

	class DebugLine
	{
		public Vector3 start;
		public Vector3 end;
		public Color color;
		public float life;
	}

	private List<DebugLine> debugPositions;

	void Start()
	{
		// Ray is the fallback when AutoColliderType is off or the collider is neither a box nor a
		// circle.
		this.defaultColliderType = ColliderType.Ray;

		this.collider = this.GetComponent<Collider2D>();

		if (this.collider)
		{
			if ((this.flags & Flags.AutoColliderType) != 0)
			{
				if (this.collider as BoxCollider2D != null)
				{
					this.defaultColliderType = ColliderType.Box;
				}
				else if (this.collider as CircleCollider2D != null)
				{
					this.defaultColliderType = ColliderType.Circle;
				}
			}

			// Read once here; changing isTrigger later does not switch between trigger and
			// collision messages.
			this.trigger = this.collider.isTrigger;

			if ((this.flags & Flags.DisableDefaultCollisions) != 0)
			{
				// Disabling the collider stops Unity's own contacts for it, leaving contact
				// reporting to the sweep.
				this.collider.enabled = false;
			}
		}
		else
		{
			Debug.LogError("FastObject component can't be linked in an object without a collider component!");
		}

		this.collisionTime = new Dictionary<Collider2D, float>();

		if ((this.flags & Flags.UseVelocity) != 0)
		{
			this.rigidBody = GetComponentInParent<Rigidbody2D>();
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (this.debugPositions != null)
		{
			foreach (DebugLine debug in this.debugPositions)
			{
				debug.life -= Time.deltaTime;
			}

			this.debugPositions.RemoveAll(elem => elem.life <= 0);
		}
	}

	void FixedUpdate()
	{
		if (this.collider == null)
		{
			return;
		}

		if (this.resetLastPos)
		{
			this.lastPos = this.transform.position;
			this.resetLastPos = false;
			return;
		}

		var delta = this.transform.position - this.lastPos;

		if (this.rigidBody)
		{
			// Example: a Rigidbody2D velocity of (10, 0) with a fixed step of 0.02 gives delta
			// (0.2, 0), and magnitude 0.2 passes the default tolerance of 0.1.
			delta = (Vector3)(this.rigidBody.velocity * Time.fixedDeltaTime);
		}

		var magnitude = delta.magnitude;

		FastObject.Notify = 1;

		if (magnitude >= this.tolerance)
		{
			var dir = new Vector2(delta.x, delta.y);
			dir.Normalize();

			RaycastHit2D[] hits = null;

			if((this.flags & Flags.DebugLines) != 0)
			{
				if (this.debugPositions == null)
				{
					this.debugPositions = new List<DebugLine>();
				}

				var debug = new DebugLine();
				debug.start = this.lastPos;
				debug.end = this.lastPos + (dir.xyz() * magnitude);
				debug.color = new Color(UnityEngine.Random.Range(0.5f, 1), UnityEngine.Random.Range(0.5f, 1), UnityEngine.Random.Range(0.5f, 1), 1);

				debug.life = 1f;

				this.debugPositions.Add(debug);
			}

			Vector2 origin = (Vector2)this.lastPos;

			// Velocity predicts the coming step, so with a rigidbody the sweep starts at the
			// current position. Without one, it covers the path already moved since lastPos.
			if (this.rigidBody)
			{
				origin = (Vector2)this.transform.position;
			}

			if (this.defaultColliderType == ColliderType.Ray)
			{
				hits = Physics2D.RaycastAll(origin, dir, magnitude, (int)this.layers);
			}
			else if (this.defaultColliderType == ColliderType.Box)
			{
				var boxCollider = this.collider as BoxCollider2D;

				Vector2 size = boxCollider.size;
				// Vector2.Angle is unsigned (0 to 180), so a sweep straight down gets the same 90
				// degree box angle as a sweep straight up.
				float angle = Vector2.Angle(Vector2.right, dir);

				hits = Physics2D.BoxCastAll(origin, size, angle, dir, magnitude, (int)this.layers);
			}
			else if (this.defaultColliderType == ColliderType.Circle)
			{
				var circleCollider = this.collider as CircleCollider2D;

				float radius = circleCollider.radius;
				hits = Physics2D.CircleCastAll(origin, radius, dir, magnitude, (int)this.layers);
			}

			if (hits != null)
			{
				var notifyOthers = (this.flags & Flags.NotifyAllColliders) != 0;

				foreach (var hit in hits)
				{
					// While this collider is disabled, hits count only if DisableDefaultCollisions
					// is set.
					if (!this.collider.enabled && (this.flags & Flags.DisableDefaultCollisions) == 0)
					{
						continue;
					}

					if (!hit.collider.enabled)
					{
						continue;
					}

					if (this.toIgnore.Contains(hit.collider))
					{
						continue;
					}

					var notifyHitOther = notifyOthers;

					var others = hit.collider.GetComponent<FastObject>();

					// Without NotifyAllColliders, a hit FastObject is still notified here. It is
					// also told to ignore this collider, and that entry lasts until the end of its
					// next FixedUpdate.
					if (!notifyHitOther && others)
					{
						others.Ignore(this.collider);

						notifyHitOther = true;
					}

					// IsSame compares the owning Rigidbody2D, so hits on any collider of the same
					// body are skipped.
					if (!this.IsSame(hit.collider.gameObject, this.gameObject))
					{
						float time = 0f;

						// A collider absent from collisionTime leaves time at 0 and takes the
						// Enter branch; a known collider takes Stay.
						if (this.collisionTime.ContainsKey(hit.collider))
						{
							time = Time.time;
						}

						if (time == 0f) //OnCollisionEnter
						{
							if (this.trigger)
							{
								this.collider.SendMessageUpwards("OnTriggerEnter2D", hit.collider, SendMessageOptions.DontRequireReceiver);

								if (notifyHitOther)
								{
									hit.collider.SendMessageUpwards("OnTriggerEnter2D", collider, SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								this.collider.SendMessageUpwards("OnCollisionEnter2D", hit.collider, SendMessageOptions.DontRequireReceiver);

								if (notifyHitOther)
								{
									hit.collider.SendMessageUpwards("OnCollisionEnter2D", collider, SendMessageOptions.DontRequireReceiver);
								}
							}

							time = Time.time;

							if ((this.flags & Flags.MoveToFirstCollision) != 0)
							{
								// Places the object at the hit distance along the sweep from
								// the sweep origin.
								this.transform.position = new Vector3(origin.x, origin.y, this.lastPos.z) + new Vector3(dir.x, dir.y, 0) * hit.distance;
							}
						}
						else //OnCollisionStay
						{
							if (this.trigger)
							{
								this.collider.SendMessageUpwards("OnTriggerStay2D", hit.collider, SendMessageOptions.DontRequireReceiver);

								if (notifyHitOther)
								{
									hit.collider.SendMessageUpwards("OnTriggerStay2D", collider, SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								this.collider.SendMessageUpwards("OnCollisionStay2D", hit.collider, SendMessageOptions.DontRequireReceiver);

								if (notifyHitOther)
								{
									hit.collider.SendMessageUpwards("OnCollisionStay2D", collider, SendMessageOptions.DontRequireReceiver);
								}
							}

							time = Time.time;
						}

						this.collisionTime[hit.collider] = time;
					}
				}
			}

			this.lastPos = this.transform.position;

			// The exit pass runs only after a sweep. Below tolerance, recorded contacts stay as
			// they are.
			var newDict = new Dictionary<Collider2D, float>();

			foreach (var pair in this.collisionTime) //just check the all collision
			{
				// Time.time does not change within a physics step, so an entry below it was not
				// hit in this sweep. An entry stored at 1.00 and checked at 1.02 sends Exit and is
				// dropped.
				if (pair.Value < Time.time)
				{
					if (this.trigger)
					{
						this.collider.SendMessageUpwards("OnTriggerExit2D", pair.Key, SendMessageOptions.DontRequireReceiver);

						// The implicit bool check skips colliders destroyed since they were hit.
						// Unlike Enter and Stay, Exit reaches the other side only with
						// NotifyAllColliders.
						if (pair.Key && this.collider && (this.flags & Flags.NotifyAllColliders) != 0)
						{
							pair.Key.SendMessageUpwards("OnTriggerExit2D", this.collider, SendMessageOptions.DontRequireReceiver);
						}
					}
					else
					{
						this.collider.SendMessageUpwards("OnCollisionExit2D", pair.Key, SendMessageOptions.DontRequireReceiver);

						if (pair.Key && this.collider && (this.flags & Flags.NotifyAllColliders) != 0)
						{
							pair.Key.SendMessageUpwards("OnCollisionExit2D", this.collider, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				else
				{
					newDict.Add(pair.Key, pair.Value);
				}
			}

			this.collisionTime = newDict;
		}

		FastObject.Notify = 0;
		this.toIgnore.Clear();
	}

	public static int Notify = 0;

	bool IsSame(GameObject obj1, GameObject obj2)
	{
		var rg1 = obj1.GetComponentInParent<Rigidbody2D>();
		var rg2 = obj2.GetComponentInParent<Rigidbody2D>();

		return rg1 != null ? rg1 == rg2 : obj1 == obj2;
	}

	bool CheckCollision(Collider2D col1, Collider2D col2)
	{
		return col1.IsTouching(col2);
	}

	/// <summary>
	/// Unity also calls Reset when the component is added or reset in the Inspector.
	/// </summary>
	public void Reset()
	{
		resetLastPos = true;
	}

	public void Ignore(Collider2D col)
	{
		this.toIgnore.Add(col);
	}

	/// <summary>
	/// Maps each collider to the Time.time of its last reported contact. It is created in Start.
	/// </summary>
	Dictionary<Collider2D, float> collisionTime = null;
	List<Collider2D> toIgnore = new List<Collider2D>();
}
