/*
 * Animates a sprite's scale and alpha along curves over a set duration, then loops or removes
 * itself. InitEffect sets the start state and fills in default curves. Update advances time,
 * evaluates the curves and calls Die when a non-looping run ends. Die hands the object back to
 * FPPoolManager when it carries an FPPoolObject. The pool hooks then freeze the timer or reset it.
 */
using UnityEngine;
using DG.Tweening;

public class DistortEffectElement : MonoBehaviour
{
	public bool loop = false;
	
	//Scale
	public Vector2 scaleMagnitudeX = new Vector3(1, 2);
	public Vector2 scaleMagnitudeY = new Vector3(1, 2);
	
	public AnimationCurve scaleOverTimeX;
	public AnimationCurve scaleOverTimeY;
	
	//Colors
	public Vector2 alphaMagnitude = new Vector3(0, 0.2f);
	public AnimationCurve alphaOverTime;

	//Duration
	public float duration = 500; //In Milliseconds
	
	private float currentTime;
	
	void Start ()
	{
		InitEffect();
	}
	
	void InitEffect()
	{
		//Scale
		transform.localScale = new Vector3(scaleMagnitudeX.x, scaleMagnitudeY.x, 1);

		updateColor(0);

		// An empty curve gets a linear 0-to-1 ramp, so the scale grows from the x magnitude to the
		// y magnitude.
		if(scaleOverTimeX.keys.Length == 0)
		{
			scaleOverTimeX.AddKey(0, 0);
			scaleOverTimeX.AddKey(1, 1);			
		}
		
		if(scaleOverTimeY.keys.Length == 0)
		{
			scaleOverTimeY.AddKey(0, 0);
			scaleOverTimeY.AddKey(1, 1);
		}
		
		//Color
		
		if(alphaOverTime.keys.Length == 0)
		{
			// The default curve runs from 1 to 0, so alpha fades from alphaMagnitude.y to
			// alphaMagnitude.x, by default from 0.2 to 0.
			alphaOverTime.AddKey(0, 1);
			alphaOverTime.AddKey(1, 0);
		}

		currentTime = 0;
	}
	
	void Update ()
	{
		// A negative time marks a recycled element, which stays frozen until InitFromPool resets
		// the time to 0.
		if (currentTime < 0)
			return;

		currentTime += Time.smoothDeltaTime;
		// currentTime is in seconds and duration in milliseconds; with duration 500, 0.25 s gives
		// t = 0.5.
		float t = currentTime * 1000 / duration;
		
		if(t > 1 && loop == true)
		{
			// Subtracting one duration in seconds restarts the run near t = 0 on the following
			// frames.
			currentTime -= duration / 1000;
		}
		
		//Scale
		Vector3 newScale = transform.localScale;
		
		newScale.x = Mathf.Lerp(scaleMagnitudeX.x, scaleMagnitudeX.y, scaleOverTimeX.Evaluate(t));
		
		newScale.y = Mathf.Lerp(scaleMagnitudeY.x, scaleMagnitudeY.y, scaleOverTimeY.Evaluate(t));
		
		transform.localScale = newScale;
		
		updateColor(t);
		
		//Ends
		if (t > 1 && loop == false)
		{
			Die();
		}
	}
	
	void updateColor(float t)
	{
		//Color
		Color newColor = GetComponent<SpriteRenderer>().color;
		newColor.a = Mathf.Lerp(alphaMagnitude.x, alphaMagnitude.y, alphaOverTime.Evaluate(t));

		GetComponent<SpriteRenderer>().color = newColor;
	}

	void Die()
	{
		FPPoolObject poolObject = gameObject.GetComponent<FPPoolObject>();
		if(poolObject != null)
		{
			FPPoolManager.instance.RecycleObject(poolObject);	
		}
		else
		{		
			Destroy(this.gameObject);
		}
	}

    public void InitFromPool() {
        InitEffect();
    }

    public void RecycleToPool() {
		this.transform.position = FPPoolManager.instance.transform.position;
		// -1 makes Update return early until the element is reused.
		this.currentTime = -1;
	}
}
