/*
 * Moves a pooled falling leaf. The root drifts sideways and along the wind vector while the leaf
 * sprite drops toward the root, and a wind hit briefly reverses and speeds up the fall. StartLeaf
 * sets the launch values and starts the motion. Once the leaf sprite is within 2 units of the
 * root, Update freezes the animators and fades out before returning the object to the pool. Leaves
 * without an Animator get a random small scale and fade in when taken from the pool.
 */
using System.Collections;
using UnityEngine;

public class WindLeaf : MonoBehaviour
{
	/// <summary>
	/// Looked up on every access, so a missing Animator reads as false wherever it is tested.
	/// </summary>
	private Animator _leafAnim
	{
		get { return leaf.GetComponent<Animator>(); }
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
	private Coroutine fadeRoutine;

	void Start()
	{
		if (_shadowAnim)
			_shadowAnim.SetBool("Shadow", true);

		if (!_leafAnim)
		{
			var randScale = Random.Range(0.3f, 0.5f);
			transform.localScale = new Vector3(randScale, randScale, 1.0f);
		}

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

		if (_leafAnim)
			_leafAnim.speed = 1;

		if (_shadowAnim)
			_shadowAnim.speed = 1;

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
			// Keeps z equal to y so that depth follows the vertical position.
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
			float deltaY = -leafFallSpeed * Time.deltaTime;
			leaf.transform.position += new Vector3(0.0f, deltaY, 0.0f);

			float deltaX = leafXmove * Time.deltaTime;
			transform.position += new Vector3(deltaX, 0.0f, 0.0f);

			Vector3 windsweepMove = new Vector3(windStruckMove.x * Time.deltaTime, windStruckMove.y * Time.deltaTime, 0.0f);
			transform.position += windsweepMove;

			if (_leafAnim)
			{
				var stateInfo = _leafAnim.GetCurrentAnimatorStateInfo(0);
				// When the wind animation finishes, speeds return to their launch values and the
				// wind vector is halved, undoing the doubling in CollidedWithWind: (10,-10) goes
				// to (20,-20) and back.
				if (stateInfo.IsName("Base.WindLeaf") && stateInfo.normalizedTime >= 0.99f)
				{
					if (_leafAnim)
						_leafAnim.SetBool("Wind", false);
					if (_shadowAnim)
						_shadowAnim.SetBool("Wind", false);
					leafXmove = leafXmoveDefaultValue;
					leafFallSpeed = leafFallSpeedDefaultValue;
					windStruckMove /= 2.0f;
				}
			}

			if (leaf.transform.localPosition.y <= 2.0f)
			{
				isRunning = false;
				if (_leafAnim)
					_leafAnim.speed = 0;
				if (_shadowAnim)
					_shadowAnim.speed = 0;

				if (fadeRoutine != null) StopCoroutine(fadeRoutine);
				fadeRoutine = StartCoroutine(FadeLeaf(false));
			}
		}
	}

	public void CollidedWithWind()
	{
		if (isRunning && _leafAnim && !_leafAnim.GetBool("Wind"))
		{
			if (_leafAnim)
				_leafAnim.SetBool("Wind", true);
			if (_shadowAnim)
				_shadowAnim.SetBool("Wind", true);

			leafXmove *= 2.0f;
			// The negative factor makes the leaf rise: a fall speed of 10 becomes -25, so Update
			// moves the leaf up 25 units per second until the wind animation ends.
			leafFallSpeed *= -2.5f;
			windStruckMove *= 2;
		}
	}

	/// <summary>
	/// Fading out at 0.5 alpha per second takes about 1.8 seconds from full opacity before
	/// recycling; when fading in, the shadow climbs more slowly and is snapped to 0.15 at the end.
	/// </summary>
	private IEnumerator FadeLeaf(bool toVisible)
	{
		var alphaLeaf = leaf.color;
		var alphaShadow = shadow.color;

		if (toVisible)
		{
			while (leaf.color.a < 0.95f)
			{
				alphaLeaf.a += Time.deltaTime * 0.5f;
				alphaShadow.a += Time.deltaTime * 0.2f;
				leaf.color = alphaLeaf;
				shadow.color = alphaShadow;
				yield return null;
			}
			leaf.SetOpacity(1.0f);
			shadow.SetOpacity(0.15f);
		}
		else
		{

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

		fadeRoutine = null;
	}

	public void InitFromPool()
	{
		if (_shadowAnim)
			_shadowAnim.SetBool("Shadow", true);
		if (_leafAnim)
			_leafAnim.SetBool("Wind", false);
		if (_shadowAnim)
			_shadowAnim.SetBool("Wind", false);

		// Only leaves without an Animator fade in here; animated ones become visible in StartLeaf.
		if (_leafAnim == null)
		{
			leaf.SetOpacity(0.0f);
			shadow.SetOpacity(0.0f);
			if (fadeRoutine != null) StopCoroutine(fadeRoutine);
			fadeRoutine = StartCoroutine(FadeLeaf(true));
		}
	}

	public void RecycleToPool()
	{
		isRunning = false;
		leaf.SetOpacity(0.0f);
		shadow.SetOpacity(0.0f);
	}
}
