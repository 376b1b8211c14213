/*
 * Drifts a randomly chosen, semi-transparent sprite down the screen and wraps it at the camera
 * edges. Start picks the sprite, opacity and speeds once and caches the camera helper. Update
 * wraps the position, pulses the Y scale and then moves the wave by its speeds.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{
    public Sprite[] waveSprites;
    public bool randomDir;

    [MinMaxRange(.35f, .6f)]
    public RangedFloat opacity;
    [MinMaxRange(-30.0f, -1f)]
    public RangedFloat verticalSpeedInterval;
    [MinMaxRange(-15.0f, 15.0f)]
    public RangedFloat horizontalSpeedInterval;

    float ySpeed;
    float xSpeed;
    FPCamera cam;

    float cosVal;
    public int outOfScreenOffset = 50;

    // Use this for initialization
    void Start()
    {
        //sets the sprite to a random one
        GetComponent<SpriteRenderer>().sprite = waveSprites[Random.Range(0, waveSprites.Length)];
        //sets the opacity to a random one within the range
        GetComponent<SpriteRenderer>().SetOpacity(Random.Range(opacity.minValue, opacity.maxValue));

        cam = Camera.main.GetComponent<FPCamera>();
        ySpeed = Random.Range(verticalSpeedInterval.minValue, verticalSpeedInterval.maxValue);
        xSpeed = randomDir ? Random.Range(horizontalSpeedInterval.minValue, horizontalSpeedInterval.maxValue) : 0;

        // With randomDir the wave starts at a point inside the camera and drifts sideways;
        // otherwise it keeps its placed position and has no horizontal speed.
        float x = randomDir ? cam.GetPointInsideCamera(0, 0, 0, 0).x : transform.position.x;
        float y = randomDir ? cam.GetPointInsideCamera(0, 0, 0, 0).y : transform.position.y;

        transform.position = new Vector3(x, y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        // Only the bottom edge is checked, so this wrap relies on a negative ySpeed; with bottom
        // -100 and offset 50, a wave below -150 jumps to top plus 50.
        if (transform.position.y < cam.screenBoundaryBot - outOfScreenOffset)
        {
            transform.position = new Vector3(transform.position.x, cam.screenBoundaryTop + outOfScreenOffset, transform.position.z);
        }

        // Wraps only in the direction of travel, so a wave with xSpeed 0 is never moved sideways.
        if (transform.position.x < cam.screenBoundaryLeft && xSpeed < 0)
        {
            transform.position = new Vector3(cam.screenBoundaryRight, transform.position.y, transform.position.z);
        }
        else if (transform.position.x > cam.screenBoundaryRight && xSpeed > 0)
        {
            transform.position = new Vector3(cam.screenBoundaryLeft, transform.position.y, transform.position.z);
        }

        // Phase grows by 3 rad/s, a period of about 2.1 s, swinging the Y scale between 0.9 and
        // 1.1.
        cosVal += Time.deltaTime * 3;
        float cos = Mathf.Cos(cosVal);
        transform.localScale = new Vector3(transform.localScale.x, 1 + 0.1f * cos, transform.localScale.z);


        transform.position = new Vector3(transform.position.x + xSpeed * Time.deltaTime, transform.position.y + ySpeed * Time.deltaTime, transform.position.z);
    }
}
