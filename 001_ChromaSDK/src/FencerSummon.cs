/*
 * Shows a summon cast effect for a fixed time. Play turns the effect on and tints its sprite for
 * fire or ice. Update then counts the timer down, spins the rotation transform and hides the
 * object again when the timer runs out.
 */
using UnityEngine;

public class FencerSummon : MonoBehaviour 
{
	[SerializeField] public Transform rotationTransf;
	[SerializeField] public float rotationSpeed = 150;
	[SerializeField] public float duration = 0.5f;
	[SerializeField] public ParticleSystem[] particles;
	[SerializeField] public SpriteRenderer castSprite;
	[SerializeField] public ParticleSystem pSystem;
	[SerializeField] public Color iceColor;
	[SerializeField] public Color fireColor;
	Quaternion initialRot;
	float playTime = 0;

	void Awake()
	{
		initialRot = rotationTransf.rotation;
		// The object stays hidden until Play, so Update does nothing before a summon.
		this.gameObject.SetActive(false);
	}

	public void Play(bool isFire)
	{
		this.gameObject.SetActive(true);
		playTime = duration;
		// Restoring the rotation cached in Awake makes each play start its spin from the same
		// angle.
		rotationTransf.rotation = initialRot;
		castSprite.color = isFire? fireColor : iceColor;
		castSprite.enabled = true;
	}

	void Update()
	{
		if(playTime > 0)
		{
			playTime -= Time.deltaTime;
			// The cast sprite is shown only for the first 0.15 s; with duration 0.5 it hides once
			// playTime drops below 0.35.
			if(playTime < (duration - 0.15f))
				castSprite.enabled = false;
			
			// Spins about local z at 75 degrees per second.
			rotationTransf.localRotation = Quaternion.Euler(rotationTransf.localEulerAngles.x, rotationTransf.localEulerAngles.y, rotationTransf.localEulerAngles.z + 75 * Time.deltaTime);
		}else if(this.gameObject.activeInHierarchy)
			this.gameObject.SetActive(false);
	}
}
