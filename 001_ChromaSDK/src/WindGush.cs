/*
 * Plays its sprite animation when a Wind-tagged collider enters its trigger. When recycled, it is
 * parked at the pool manager's position.
 */
using UnityEngine;

public class WindGush : MonoBehaviour {
	
	SpriteAnimation _spriteAnim;
	
	// Use this for initialization
	void Start () {
		_spriteAnim = GetComponent<SpriteAnimation>();
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Wind")
		{
			_spriteAnim.Play ();
		}
	}
	
	public void InitFromPool ()
	{
		return;
	}
	
	public void RecycleToPool ()
	{
		transform.position = FPPoolManager.instance.transform.position;
		
		return;
	}
}
