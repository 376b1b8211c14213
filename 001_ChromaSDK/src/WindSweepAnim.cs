/*
 * Plays a sprite animation at four times its starting frame rate for 1.5 seconds after it enters a
 * trigger tagged Wind. Further Wind contacts while the timer is still running do not extend it.
 */
using UnityEngine;
using DG.Tweening;

public class WindSweepAnim : MonoBehaviour {
    SpriteAnimation spriteAnim;

    float timer;
    float initialFPS;
    float windSweepTime = 1.5f;

    void Start() {
        spriteAnim = GetComponent<SpriteAnimation>();
        initialFPS = spriteAnim.framesPerSecond;
    }

    void Update() {
        if (timer > 0) {
            timer -= Time.deltaTime;
            spriteAnim.framesPerSecond = initialFPS * 4;
        } else {
            spriteAnim.framesPerSecond = initialFPS;
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Wind" && timer <= 0) {
            timer = windSweepTime;
        }
    }
}
