/*
 * Drifts a cloud along (16,-9) at 10 units per second and wobbles its scale by up to 5% per axis;
 * Start copies the mask sprite from the parent CloudsManager.
 */
using UnityEngine;

public class Cloud : MonoBehaviour 
{
	Vector2 dir = new Vector2(16,-9).normalized;	
	float cos = 0;
	float sin = 0;
		
	public void Start () 
	{
		GetComponent<SpriteMask>().sprite = GetComponentInParent<CloudsManager>().mask.sprite;	
	}
		
	void Update () 
	{							
		// Cloud drift
		transform.position = transform.position + (dir * Time.deltaTime * 10).xyz(0);
		// Past x 360, the cloud jumps 720 units back along its drift.
		if( transform.position.x > 360 )
			transform.position += (-dir *  720).xyz(0);
		
		// Cloud change scale
		cos += Time.deltaTime * 1.2f;
		sin += Time.deltaTime * 0.9f;
		
		float randomX = Mathf.Cos(cos);			
		float randomY = Mathf.Sin(sin);			
		
		transform.localScale = new Vector3(1+ 0.05f * randomX, 1 + 0.05f * randomY);
	}

}
