/*
 * Flies an object along a gravity arc from a jittered start to a jittered end over a random
 * duration, spinning its sprite as it goes. On landing it swaps in a splatter sprite, plays
 * particles, waits, fades out and destroys itself. Awake caches the child renderer and particle
 * system that the coroutine uses.
 */
using UnityEngine;
using System.Collections;

public class TwitchThrowable : MonoBehaviour
{
    float flightDuration;
    Vector3 gravity; 

    public Sprite splatterSprite;
    SpriteRenderer _renderer;

    ParticleSystem pSystem;

    private void Awake()
    {
        _renderer = GetComponentInChildren<SpriteRenderer>();
        pSystem = GetComponentInChildren<ParticleSystem>();
    }

    public void ShootProjectile(Vector3 startPos, Vector3 endPos, Vector3 _gravity)
    {
        // The flight takes between 0.8 and 1.6 seconds, and start and end are each moved by up to
        // 8 units in x and y.
        flightDuration = Random.Range(.8f, 1.6f);
        gravity = new Vector3(0, Random.Range(-200, -600), 0);

        float rndXOffset = 8;
        Vector3 rndStart = new Vector3(Random.Range(startPos.x + rndXOffset, startPos.x - rndXOffset), 
                                       Random.Range(startPos.y + rndXOffset, startPos.y - rndXOffset), startPos.z);
        Vector3 rndEnd = new Vector3(Random.Range(endPos.x + rndXOffset, endPos.x - rndXOffset),
                                     Random.Range(endPos.y + rndXOffset, endPos.y - rndXOffset), endPos.z);
        StartCoroutine(ShootProjectileCR(rndStart, rndEnd, gravity, flightDuration));
    }

    IEnumerator ShootProjectileCR(Vector3 startPos, Vector3 endPos, Vector3 gravity, float duration)
    {
        float elapsedTime = 0;
        // The spin direction follows the horizontal travel: +1 when flying right and -1 when
        // flying left.
        float rotDir = Mathf.Sign(endPos.x - startPos.x);

        while (elapsedTime < duration)
        {
            Vector3 point = FPMath.GetPointInGravityThrowCurve(startPos, endPos, gravity, elapsedTime, duration);
            transform.position = point;
            _renderer.transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z + 150f * rotDir * Time.deltaTime);

            yield return null;
            elapsedTime += Time.deltaTime;
        }

        _renderer.sprite = splatterSprite;

        pSystem.Play();

        yield return new WaitForSeconds(2.5f);

        // Alpha falls linearly from 1 to 0 over 1.5 seconds; with 0.75 seconds left it is 0.5.
        float fadeStartVal = 1.5f;
        float fadeDur = fadeStartVal;
        while(fadeDur > 0)
        {
            float alpha = fadeDur / fadeStartVal;
            _renderer.SetOpacity(alpha);
            fadeDur -= Time.deltaTime;
            yield return null;
        }

        Destroy(gameObject);
    }
}
