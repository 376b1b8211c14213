/*
 * Each frame, moves this object to a Character's position and sets its sprite material's _Angle to
 * the negated targetAngle.
 */
using UnityEngine;

public class Pointer : MonoBehaviour {
	
	public Character character;
	public SpriteRenderer pointer;

	void Start() {
		
	}

	void Update() {
		transform.position = new Vector3(character.transform.position.x, character.transform.position.y, character.transform.position.z);
		pointer.material.SetFloat("_Angle", -character.targetAngle);
	}
}
