using UnityEngine;

/// <summary>
/// Sways the object along X as a sine wave of amplitude displacement and period time seconds; Y and
/// Z are forced to zero.
/// </summary>
public class HazeShift : MonoBehaviour {

	public float displacement = 0;
	public float time = 0;
	
	private float elapsedTime = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {		
		elapsedTime += Time.deltaTime;
		
		//Get the elapsedTime loop
		if(elapsedTime > time)
			elapsedTime -= time;
			
		transform.position = new Vector3(displacement * Mathf.Sin(2*Mathf.PI * (float)elapsedTime / time), 0, 0);
	}
}
