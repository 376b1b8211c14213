/*
 * Uses the same falling-leaf motion as WindLeaf, but the leaf is driven by a SpriteAnimation whose
 * frame rate is randomized at launch. The wind state is read and cleared only through the shadow
 * Animator. StartLeaf also applies a random scale of 0.85 to 1.15. When the leaf nears its root,
 * both animations stop and the leaf fades out before returning to the pool.
 */
using System.Collections;
using UnityEngine;

public class WindLeaf2 : MonoBehaviour
{
	private SpriteAnimation _leafAnim
	{
		get { return leaf.GetComponent<SpriteAnimation>(); }
	}

	private Animator _shadowAnim
	{
		get { return shadow.GetComponent<Animator>(); }
	}

	[HideInInspector]
	public bool isRunning;
	public SpriteRenderer leaf;
	public SpriteRenderer shadow;

	public float leafHeightStart = 70.0f;
	public float leafFallSpeed = 20.0f;
	public float leafXmove = 15.0f;
	public Vector2 windStruckMove = new Vector2(10.0f, -10.0f);
	private float leafFallSpeedDefaultValue;
	private float leafXmoveDefaultValue;

	void Start()
	{
		_shadowAnim.SetBool("Shadow", true);
		leaf.transform.localPosition = new Vector3(0.0f, leafHeightStart, 0.0f);
		leafFallSpeedDefaultValue = leafFallSpeed;
		leafXmoveDefaultValue = leafXmove;
	}

	public void StartLeaf(Vector3 startPos, float height, float fallSpeed, float Xmove, float windSpeed)
	{
		if (_leafAnim)
		{
			leaf.SetOpacity(1.0f);
			shadow.SetOpacity(0.15f);
		}

		// The int overload of Random.Range excludes the maximum, so the rate is 45 to 79 frames
		// per second.
		_leafAnim.framesPerSecond = Random.Range(45, 80);
		_shadowAnim.speed = 1;

		var randScale = Random.Range(0.85f, 1.15f);
		transform.localScale = new Vector3(randScale, randScale, transform.localScale.z);

		transform.position = startPos;
		leaf.transform.localPosition = new Vector3(0.0f, height, 0.0f);
		leafFallSpeed = fallSpeed;
		leafFallSpeedDefaultValue = fallSpeed;
		leafXmove = Xmove;
		leafXmoveDefaultValue = Xmove;
		windStruckMove = new Vector2(windSpeed, -windSpeed);
		isRunning = true;
	}

	void Update()
	{
		if (isRunning)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
			float deltaY = -leafFallSpeed * Time.deltaTime;
			leaf.transform.position += new Vector3(0.0f, deltaY, 0.0f);

			float deltaX = leafXmove * Time.deltaTime;
			transform.position += new Vector3(deltaX, 0.0f, 0.0f);

			Vector3 windsweepMove = new Vector3(windStruckMove.x * Time.deltaTime, windStruckMove.y * Time.deltaTime, 0.0f);
			transform.position += windsweepMove;

			var stateInfo = _shadowAnim.GetCurrentAnimatorStateInfo(0);
			// The end of the shadow's wind animation resets the speeds and halves the wind vector
			// that CollidedWithWind doubled.
			if (stateInfo.IsName("Base.WindLeaf") && stateInfo.normalizedTime >= 0.99f)
			{
				_shadowAnim.SetBool("Wind", false);
				leafXmove = leafXmoveDefaultValue;
				leafFallSpeed = leafFallSpeedDefaultValue;
				windStruckMove /= 2.0f;
			}

			if (leaf.transform.localPosition.y <= 2.0f)
			{
				isRunning = false;
				_leafAnim.framesPerSecond = 0;
				_shadowAnim.speed = 0;

				// Fades at 0.5 alpha per second, about 1.8 seconds from full opacity, then
				// recycles through the pool.
				StartCoroutine(FadeOutLeaf());
			}
		}
	}

	public void CollidedWithWind()
	{
		if (isRunning && !_shadowAnim.GetBool("Wind"))
		{
			_shadowAnim.SetBool("Wind", true);
			leafXmove *= 2.0f;
			// A negative speed lifts the leaf: 10 becomes -25 until the wind animation ends.
			leafFallSpeed *= -2.5f;
			windStruckMove *= 2;
		}
	}

	private IEnumerator FadeOutLeaf()
	{
		var alphaLeaf = leaf.color;
		var alphaShadow = shadow.color;
		while (leaf.color.a >= 0.1f)
		{
			alphaLeaf.a -= Time.deltaTime * 0.5f;
			alphaShadow.a -= Time.deltaTime * 0.5f;
			leaf.color = alphaLeaf;
			shadow.color = alphaShadow;
			yield return null;
		}

		FPPoolManager.instance.RecycleObject(GetComponent<FPPoolObject>());
	}

	public void InitFromPool()
	{
		_shadowAnim.SetBool("Shadow", true);
		_shadowAnim.SetBool("Wind", false);
	}

	public void RecycleToPool()
	{
		isRunning = false;
		leaf.SetOpacity(0.0f);
		shadow.SetOpacity(0.0f);
	}
}
