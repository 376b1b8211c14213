/*
 * Plays a wind-swept animation when a trigger tagged Wind enters, and clears the flag once that
 * animation has nearly finished so it plays once per hit.
 */
using UnityEngine;

public class WindSweepableObj : MonoBehaviour
{
	private Animator m_anim;

	void Start()
	{
		m_anim = GetComponent<Animator>();
	}

	void Update()
	{
		AnimatorStateInfo stateInfo = m_anim.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.IsName("Base.WindSwept") && stateInfo.normalizedTime >= 0.99f)
		{
			m_anim.SetBool("Wind", false);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Wind")
		{
			m_anim.SetBool("Wind", true);
		}
	}
}
