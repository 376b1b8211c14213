using UnityEngine;

public static class CameraShakeExtension
{
    /// <summary>
    /// Shakes the camera for duration seconds (real time, so hit freezes do not stretch it) by
    /// random offsets of up to magnitude. falloff 0 keeps the strength, 1 fades it linearly to
    /// nothing. The camera is back at its place when the shake ends. A stronger or longer shake
    /// takes over a running one.
    /// </summary>
    public static void Shake(this Camera camera, float duration, float magnitude, float falloff)
    {
        if (!camera || duration <= 0f)
            return;

        Shaker shaker = camera.GetComponent<Shaker>();
        if (!shaker)
            shaker = camera.gameObject.AddComponent<Shaker>();
        shaker.Begin(duration, magnitude, falloff);
    }

    public class Shaker : MonoBehaviour
    {
        float duration, timeLeft, magnitude, falloff;
        Vector3 offset, shakenPosition;

        public void Begin(float duration, float magnitude, float falloff)
        {
            if (timeLeft > 0f && magnitude < this.magnitude && duration < timeLeft)
                return;

            this.duration = timeLeft = duration;
            this.magnitude = magnitude;
            this.falloff = falloff;
        }

        void LateUpdate()
        {
            // The last offset is taken back unless something else has placed the camera since.
            if (transform.localPosition == shakenPosition)
                transform.localPosition -= offset;
            offset = Vector3.zero;

            if (timeLeft <= 0f)
                return;

            timeLeft -= Time.unscaledDeltaTime;
            if (timeLeft > 0f)
            {
                float strength = magnitude * Mathf.Lerp(1f, timeLeft / duration, falloff);
                offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * strength;
                transform.localPosition += offset;
            }
            shakenPosition = transform.localPosition;
        }

        void OnDisable()
        {
            if (transform.localPosition == shakenPosition)
                transform.localPosition -= offset;
            offset = Vector3.zero;
            timeLeft = 0f;
        }
    }
}
