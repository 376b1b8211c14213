/*
 * Simulates and draws a hook on a chain. Firing moves the tip outward while link points spawn at
 * the start and move toward the tip; retracting pulls the tip and links back to the start, then
 * hides and destroys the links. Each frame while the hook is active, every link is sprung between
 * its neighbours (start, links, tip) using the current spring, friction and gravity values, which
 * Start, firing and retracting swap between saved and fixed settings. Links are then turned to
 * face the next point, given a shadow offset and copied into the LineRenderer. isShooting,
 * isAnimatingShot, posAtFireEnd and canGrow are public so the owning weapon can read and steer the
 * shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChainHook : MonoBehaviour
{
    [Header("---Hook---")]
	public GameObject chainPointPrefab;
	public Transform hookTip;
	SpriteRenderer hookTipRenderer;
	Collider2D hookTipCollider;
	public Transform hookStart;
	public int chainSpritesWidth;
	public Sprite chainSprite1;
	public Sprite chainSprite2;
	[HideInInspector]
	public List<ChainCP> cPoints = new List<ChainCP>();
	LineRenderer line;
	
	/// <summary>
	/// Read only by CreatePoints when fixedWidth is set, with integer division: 100 / 20 gives 5
	/// links.
	/// </summary>
	[Range(50, 180)]
	public int chainWidth = 100;

	[Header("---Physics---")]
	[Range(0f, 0.3f)]
	public float springForce = 0.1f;
	[Range(0.1f, 1f)]
	public float friction = 0.85f;
	/// <summary>
	/// Passed to every link's UpdateCP; it is held at 0 while idle or retracting and restored only
	/// while firing.
	/// </summary>
	[Range(-0f, -0.25f)]
	public float gravity = -0.05f; 
	/// <summary>
	/// Lowers both ends of the shadow reference line built in UpdateCPoints.
	/// </summary>
	public float armHeight = 30f;
	
	[HideInInspector]
	public bool isShooting, isAnimatingShot;
	[HideInInspector]
	public Vector3? posAtFireEnd;
	
	//CONTROLS FORCES WHEN SLIDING
	[HideInInspector]
	public bool externalMovement = false;
	
	/// <summary>
	/// Inspector values saved in Start so that a retraction can restore them after firing overrides
	/// them.
	/// </summary>
	float _gravityAtStart;
	float _frictionAtStart;
	float _springAtStart;
	bool isHookActive = false;
	
	public bool fixedWidth;
	
	/// <summary>
	/// ShootChain keeps extending while this is true; clearing it from outside, as the hook does on
	/// sticking or bouncing, ends the growth.
	/// </summary>
	[HideInInspector]
	public bool canGrow = true;
	
    // Start is called before the first frame update
    void Start()
    {
		// With fixedWidth the links exist from the start; otherwise UpdateLinks spawns them while
		// firing.
		if(fixedWidth)
			CreatePoints();
		
        line = GetComponentInChildren<LineRenderer>();
		
		_gravityAtStart = gravity;
		_springAtStart = springForce;
		_frictionAtStart = friction;
		// Gravity stays off until a shot begins.
		gravity = 0f;
		
		hookTipRenderer = hookTip.GetComponent<SpriteRenderer>();
		hookTipCollider = hookTip.GetComponent<Collider2D>();
		// After half a second this hides the tip, links and collider and stops the per-frame
		// spring update until the first shot.
		StartCoroutine(DeactivateHookAtStart());
    }
	
	Coroutine shootingCR;
	Coroutine retractCR;

    // Update is called once per frame
    void Update()
    {
		if(isHookActive)
			UpdateCPoints();
    }
	
	IEnumerator DeactivateHookAtStart()
	{
		yield return new WaitForSeconds(.5f);
		ToggleHookActive(false);
	}
	
	/// <summary>
	/// Each link spawns at hookStart and is parented to this object.
	/// </summary>
	void CreatePoints()
	{
		var numPoints = Mathf.FloorToInt(chainWidth/chainSpritesWidth);;
		for(int i = 0; i < numPoints; i++)
		{
			var p = Instantiate(chainPointPrefab, hookStart.position, Quaternion.identity);
			var cp = p.GetComponent<ChainCP>();
			cPoints.Add(cp);
			cp.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Inserting at index 0 adds new links at the start end, so existing links keep their order
	/// toward the tip.
	/// </summary>
	void AddPoint(int amount)
	{
		for(int i = 0; i < amount; i++)
		{
			var p = Instantiate(chainPointPrefab, hookStart.position, Quaternion.identity);
			var cp = p.GetComponent<ChainCP>();
			cPoints.Insert(0, cp);
			cp.transform.parent = transform;
		}
	}
	
	void ClearPoints()
	{
		foreach(var cp in cPoints)
		{
			Destroy(cp.gameObject);
		}
		cPoints.Clear();
	}
	
	void ToggleHookActive(bool active)
	{
		if(active)
		{
			foreach(var cp in cPoints)
			{
				cp.linkSprite.enabled = true;
				cp.shadow.enabled = true;
			}
			hookTipRenderer.enabled = true;
			hookTipCollider.enabled = true;
			isHookActive = true;
		}
		else
		{
			foreach(var cp in cPoints)
			{
				cp.linkSprite.enabled = false;
				cp.shadow.enabled = false;
			}
			hookTipRenderer.enabled = false;
			hookTipCollider.enabled = false;
			isHookActive = false;
		}
	}
	
	/// <summary>
	/// Cancels any running retraction, shows the hook and switches to firing physics (restored
	/// gravity, friction 0.6, spring 0.5) before ShootChain starts.
	/// </summary>
	public void FireHookChain(float angle, float distance = 0)
	{
		if(retractCR != null)
		{
			StopCoroutine(retractCR);
			retractCR = null;
		}
		
		isShooting = true;
		isAnimatingShot = true;
		ToggleHookActive(true);
		gravity = _gravityAtStart;
		canGrow = true;
		friction = .6f;
		springForce = .5f;
		
		shootingCR = StartCoroutine(ShootChain(angle, distance));
	}
	
	/// <summary>
	/// Points the tip along angle and, each frame, moves it 800 units per second along its local
	/// right axis until canGrow is cleared, then records posAtFireEnd.
	/// </summary>
	IEnumerator ShootChain(float angle, float distance = 0)
	{
		hookTip.transform.localRotation = Quaternion.Euler(0, 0, angle);
		
		while(canGrow)
		{
			var distFromOrigin = Vector2.Distance(new Vector2(hookStart.transform.position.x, hookStart.transform.position.y), new Vector2(hookTip.transform.position.x, hookTip.transform.position.y));
			
			// Past 500 units the shot gives up: growth stops, the parent Hook is made harmless
			// after 0.1 s and retraction begins.
			if(distFromOrigin > 500)
			{
				canGrow = false;
				yield return new WaitForSeconds(.1f);
				var hook = GetComponentInParent<Hook>();
				if(hook != null)
					hook.isHarmful = false;
				isAnimatingShot = false;
				RetractHookChain();
			}
			
			// externalMovement lets another component move the tip instead.
			if(!externalMovement)
				hookTip.transform.position += hookTip.transform.right * Time.deltaTime * 800f;
			
			UpdateLinks();
			yield return null;
		}
		
		posAtFireEnd = hookTip.transform.position;
		isAnimatingShot = false;
		UpdateLinks();
		shootingCR = null;
	}
	
	/// <summary>
	/// Aims for one link per 1.5 sprite widths of distance: 300 units with chainSpritesWidth 20
	/// gives floor(300 / 30) = 10 links. It only adds links, never removes them, then moves every
	/// link toward the tip at 650 units per second.
	/// </summary>
	void UpdateLinks()
	{
		var distFromOrigin = Vector2.Distance(new Vector2(hookStart.transform.position.x, hookStart.transform.position.y), new Vector2(hookTip.transform.position.x, hookTip.transform.position.y));
		int numPoints = Mathf.FloorToInt(distFromOrigin / (chainSpritesWidth * 1.5f));
		var diff = numPoints - cPoints.Count;
		if(diff > 0)
			AddPoint(diff);
		
		foreach(var cp in cPoints)
			cp.transform.position = Vector3.MoveTowards(cp.transform.position, hookTip.transform.position, Time.deltaTime * 650);
	}
	
	/// <summary>
	/// Stops a running shot, restarts any running retraction and restores idle physics (saved
	/// friction and spring, zero gravity). endCallback runs once the tip is back at the start.
	/// </summary>
	public void RetractHookChain(System.Action endCallback = null)
	{
		GetComponentInParent<Weapon>().RemoveStuck();
		if(isShooting && shootingCR != null)
		{
			StopCoroutine(shootingCR);
			isShooting = true;
			isAnimatingShot = false;
			UpdateLinks();
			shootingCR = null;
		}
		if(retractCR != null)
			StopCoroutine(retractCR);

		isAnimatingShot = true;
		posAtFireEnd = null;
		retractCR = StartCoroutine(RetractChain(endCallback));
		friction = _frictionAtStart;
		gravity = 0;
		springForce = _springAtStart;
    }
	
	/// <summary>
	/// The distance is measured before the loop, so a tip already within 10 units finishes in this
	/// same frame.
	/// </summary>
	IEnumerator RetractChain(System.Action endCallback = null)
	{
		var distFromOrigin = Vector2.Distance(new Vector2(hookStart.transform.position.x, hookStart.transform.position.y), new Vector2(hookTip.transform.position.x, hookTip.transform.position.y));
		while(distFromOrigin > 10)
		{
			GetComponentInParent<Weapon>().RemoveStuck();
			
			foreach(var cp in cPoints)
				cp.transform.position = Vector3.MoveTowards(cp.transform.position, hookStart.transform.position, Time.deltaTime * 900);

			if(!externalMovement)
				hookTip.transform.position = Vector3.MoveTowards(hookTip.transform.position, hookStart.transform.position, Time.deltaTime * 900);
			
			distFromOrigin = Vector2.Distance(new Vector2(hookStart.transform.position.x, hookStart.transform.position.y), new Vector2(hookTip.transform.position.x, hookTip.transform.position.y));
			
			yield return null;
		}
		
		// Hides the hook, destroys every link and clears isShooting before running the callback.
		isAnimatingShot = false;
		ToggleHookActive(false);
		ClearPoints();
		isShooting = false;
		if(endCallback != null)
			endCallback();
		GetComponentInParent<Weapon>().RemoveStuck();
		retractCR = null;
	}
	
	public void Wiggle()
	{
		posAtFireEnd = null;
		StartCoroutine(WiggleChainCR());
	}
	
	/// <summary>
	/// Bounce animation: kicks ten spread-out links 70 units sideways, swings the tip back while it
	/// slows, drops it while it speeds up, waits 0.2 s and retracts.
	/// </summary>
	public IEnumerator WiggleChainCR()
	{
		posAtFireEnd = null;
		int amount = 10;
		float force = 70;
		if(cPoints.Count > 3){
			for(int i = 0; i < amount; i++)
			{
				// Alternating +90 and -90 degrees from each link's facing pushes neighbouring
				// kicks to opposite sides.
				var allign = (i % 2  == 0)?  90 : -90;
				// Spreads the ten kicks over the chain: with 21 links, i = 5 gives floor(20 / 10 *
				// 5) = 10.
				int chainLink = Mathf.FloorToInt(((float)(cPoints.Count - 1)/(float)amount) * i);
				var chainLinkObj = cPoints[chainLink];
				var angle = chainLinkObj.transform.eulerAngles.z + allign;
				var forceDir = FPMath.Vector2FromAngle(angle);

				chainLinkObj.transform.position = new Vector3(
					chainLinkObj.transform.position.x + forceDir.x * force, 
					chainLinkObj.transform.position.y + forceDir.y * force, 
					chainLinkObj.transform.position.z);				
			}
		}
		
		float randomAngleHit = Random.Range(120, 160);
		
		// The swing target lies 50 units away, at 120 to 160 degrees from the tip's current
		// heading.
		float angleTip = hookTip.transform.eulerAngles.z + randomAngleHit;
		var forceDirTip = FPMath.Vector2FromAngle(angleTip);
		Vector3 pointToReach = new Vector3(
				hookTip.transform.position.x + forceDirTip.x * 50f ,
				hookTip.transform.position.y + forceDirTip.y * 50f,
				hookTip.transform.position.z);
		
		Vector2 direction = new Vector2(pointToReach.x - hookTip.transform.position.x, pointToReach.y - hookTip.transform.position.y);
		float speed = 200;
		// This local and the gravity below shadow the fields of the same name, so the chain
		// physics values stay unchanged.
		float friction = .9f;
		
		// Speed decays per frame, not per second: 200 * 0.9^n stays above 30 until n = 19, so the
		// swing lasts 19 frames.
		while(speed > 30)
		{
			isAnimatingShot = true;
			speed *= friction;
			hookTip.transform.position = Vector3.MoveTowards(hookTip.transform.position, pointToReach, Time.deltaTime * speed);
			direction = new Vector2(pointToReach.x - hookTip.transform.position.x, pointToReach.y - hookTip.transform.position.y);
			float rotAngle = FPMath.ClampAngle(FPMath.AngleFromVector2(direction));
			float currentAngle = FPMath.ClampAngle(hookTip.transform.eulerAngles.z);
			float angularSpeed = 7;
			float lerpedAngle = Mathf.LerpAngle(currentAngle, rotAngle, angularSpeed * Time.deltaTime);
			hookTip.transform.localRotation = Quaternion.Euler(0, 0, lerpedAngle);

			yield return null;
		}
		
		// The drop angle is absolute, not relative to the tip. Speed rises by 15 per frame until
		// it reaches 600, which takes 40 frames.
		angleTip = Random.Range(230, 250);
		forceDirTip = FPMath.Vector2FromAngle(angleTip);
		pointToReach = new Vector3(
				hookTip.transform.position.x + forceDirTip.x * 60f ,
				hookTip.transform.position.y + forceDirTip.y * 60f,
				hookTip.transform.position.z);
		
		speed = 0;
		float gravity = 15;
		while(speed < 600)
		{
			isAnimatingShot = true;
			speed += gravity;
			hookTip.transform.position = Vector3.MoveTowards(hookTip.transform.position, pointToReach, Time.deltaTime * speed);
			direction = new Vector2(pointToReach.x - hookTip.transform.position.x, pointToReach.y - hookTip.transform.position.y);
			float rotAngle = FPMath.ClampAngle(FPMath.AngleFromVector2(direction));
			float currentAngle = FPMath.ClampAngle(hookTip.transform.eulerAngles.z);
			float angularSpeed = 7;
			// Adding 180 turns the tip away from its direction of travel.
			float lerpedAngle = Mathf.LerpAngle(currentAngle, rotAngle + 180, angularSpeed * Time.deltaTime);
			hookTip.transform.localRotation = Quaternion.Euler(0, 0, lerpedAngle);
				
			yield return null;
		}
		
		yield return new WaitForSeconds(0.2f);
		
		isAnimatingShot = false;
		RetractHookChain();
	}

	void UpdateCPoints()
	{
		// Both ends need a link neighbour, so one link or none is left unsimulated.
		if(cPoints.Count < 2)
			return;

		int numPoints = cPoints.Count;
		// The first link uses hookStart and the last uses hookTip in place of a missing neighbour.
		// Links update in order, so each later link sees its earlier neighbour's new position from
		// this same frame.
		cPoints[0].UpdateCP(hookStart.transform.position, cPoints[1].transform.position, springForce, friction, gravity);
		for(int b = 1; b < numPoints - 1; b++)
		{
			cPoints[b].UpdateCP(cPoints[b - 1].transform.position, cPoints[b + 1].transform.position, springForce, friction, gravity);
		}
		cPoints[numPoints - 1].UpdateCP(cPoints[numPoints - 2].transform.position, hookTip.transform.position, springForce, friction, gravity);
		
		for(int i = 0; i < numPoints; i++)
		{
			float nextAngle = 0;
			if(i != numPoints - 1){
				nextAngle = FPMath.AngleFromVector2(new Vector2(cPoints[i + 1].transform.position.x - cPoints[i].transform.position.x, cPoints[i + 1].transform.position.y - cPoints[i].transform.position.y));
			}
			else
			{
				// The last link faces the tip, since it has no next link.
				nextAngle = FPMath.AngleFromVector2(new Vector2(hookTip.transform.position.x - cPoints[i].transform.position.x, hookTip.transform.position.y - cPoints[i].transform.position.y));
			}
			cPoints[i].transform.localRotation = Quaternion.Euler(0, 0, nextAngle);
		}

		Vector3 hackedPosAtFireEnd = posAtFireEnd != null ? posAtFireEnd.Value : hookTip.transform.position;
		
		//shadow
		Vector2 p1 = new Vector2(hookStart.transform.position.x, hookStart.transform.position.y - armHeight);
		Vector2 p2 = new Vector2(hackedPosAtFireEnd.x, hackedPosAtFireEnd.y - armHeight);
		Vector2 newP2 = p2 - p1;
		foreach(var cp in cPoints)
		{
			Vector2 newP3 = new Vector2(cp.transform.position.x - p1.x, cp.transform.position.y - p1.y);
			// A vertical reference line has no slope, so every shadow offset becomes 0.
			if(newP2.x == 0)
			{
				cp.SetShadowDist(0);
				continue;
			}
			// The shadow offset is the link's height above the line from p1 to p2: with p2 - p1 =
			// (100, 50) and the link at (40, 30) relative to p1, the ratio 0.5 gives a line height
			// of 20 and an offset of 10.
			float ratio = newP2.y/newP2.x;
			float y1 = ratio * newP3.x;
			float y = newP3.y - y1;
			cp.SetShadowDist(y);
		}
		
		// The physics and shadows above still run without a LineRenderer.
		if(line == null)
			return;
		
		var points = new List<Vector3>();
		points.Add(hookStart.transform.position);
		foreach(var cp in cPoints)
			points.Add(cp.transform.position);
		points.Add(hookTip.transform.position);
		
		var pointsArr = points.ToArray();
		
		// The vertices are the start, each link and the tip, hence the count plus two.
		line.SetVertexCount(numPoints + 2);
		line.SetPositions(pointsArr);
	}
}
