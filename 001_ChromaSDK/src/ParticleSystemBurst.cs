/*
 * Spawns copies of a particle prefab as children on Play and destroys each copy once its particles
 * finish. Play needs Start to have created the list first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleSystemBurst : MonoBehaviour
{
	private List<ParticleSystem> particleSystems;
	public GameObject particleSystem;

	// Use this for initialization
	void Start ()
	{
		this.particleSystems = new List<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		foreach (ParticleSystem ps in particleSystems)
		{
			if (!ps.IsAlive())
			{
				Destroy(ps.gameObject);
			}
		}
		
		// Destroy only takes effect after the current Update, so IsAlive still works here and
		// removes the same systems that were just destroyed.
		particleSystems.RemoveAll(delegate (ParticleSystem ps) {return !ps.IsAlive(); });
	}

	public void Play()
	{
		GameObject go = Instantiate(particleSystem, this.transform.position, this.transform.rotation);
		go.transform.parent = this.transform;
		ParticleSystem ps = go.GetComponent<ParticleSystem>();

		// An instance without a ParticleSystem stays parented and is never tracked or destroyed.
		if (ps != null)
		{
			particleSystems.Add(ps);
			ps.Play();
		}
	}
}
