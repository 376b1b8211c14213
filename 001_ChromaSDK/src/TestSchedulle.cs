/*
 * Survives scene loads and, while any Weapon exists, logs the current time from each FixedUpdate
 * and each Update call.
 */
using UnityEngine;

public class TestSchedulle : MonoBehaviour {

    private void Start() {
        DontDestroyOnLoad(gameObject);
    }

    private void FixedUpdate() {
        if(FindObjectOfType<Weapon>() != null) {
            Debug.Log("" + Time.time + ":FixedUpdate");
        }
    }

    private void Update() {
        if(FindObjectOfType<Weapon>() != null) {
            Debug.Log("" + Time.time + ":Update");
        }
    }
}
