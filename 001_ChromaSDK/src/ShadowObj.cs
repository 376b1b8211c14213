/*
 * Simulates a piece of debris with fake height. The root Rigidbody2D slides across the ground
 * while the obj sprite bounces above the shadow sprite, spins, fades, and is removed when a random
 * lifetime runs out. Awake, or InitFromPool on reuse, rolls lifetime, spin and sprite, then
 * launches through ShootProjectile unless waitForInitialization is set, in which case
 * SetObjectProperties launches it instead. Weight scales friction, fall acceleration, spin and
 * launch force. Kill hands the object to FPPoolManager when it has an FPPoolObject and destroys it
 * otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShadowObj : MonoBehaviour
{
    public SpriteRenderer obj, shadow;
    public Collider2D coll;

    private Rigidbody2D _body;

    private float _aliveTime;
    private float _bounceForce;
    private float _rotationSpeed;
    private float _startSpeed;
    private float _objSpeed;
    private float _objAcceleration = 3f;
    /// <summary>
    /// The _start fields keep unweighted values, so each launch scales from them rather than from
    /// an earlier weighted result.
    /// </summary>
    private float _startObjAcceleration = 3f;
    private float _objFriction = 0.94f;
    private float _startFriction = 0.94f;
    private float _bounceFriction = 0.7f;
    private float _startBounceFriction = 0.7f;

    private float lifeTimeAtStart;

    public float startWeight = 1f;
    public float weight = 1f;

    [Space]
    [Header("Vars")]
    public Vector2 startHeightRand = new Vector2( 5f, 25f);
    public Vector2 aliveTimeRand = new Vector2( 1.5f, 3.5f);
    public Vector2 bouncinessRand = new Vector2( 3f, 12f);
    public Vector2 rotationRand = new Vector2( 5f, 15f);
    public Vector2 startSpeedRand = new Vector2( 200f, 300f);
    public Vector2 startAngle = new Vector2( 45f, 135f);

    public bool hasCollision = true;
    public bool waitForInitialization;
    private bool shadowObjActive = true;

    [Space]
    [Header("Graphic")]
    public Sprite[] sprites;

    [Space]
    public bool stopAfterFirstBounce = false;

    public UnityEvent onBounceAction;
    float startTime;

    float groundFriction = 0.99f;


    private FPPoolObject poolObject;

    void Awake()
    {
        this._body = GetComponent<Rigidbody2D>();
        poolObject = GetComponent<FPPoolObject>();

        coll.enabled = hasCollision;

        _aliveTime = Random.Range(aliveTimeRand.x, aliveTimeRand.y);
        this.lifeTimeAtStart = _aliveTime;
        _rotationSpeed = Random.Range(rotationRand.x, rotationRand.y);
        obj.sprite = sprites[Random.Range(0, sprites.Length)];

        if (!waitForInitialization)
        {
            ShootProjectile(startAngle, startSpeedRand, weight);
        }

        // Captured after the first launch, which already read the same initializer values.
        _startFriction = _objFriction;
        _startBounceFriction = _bounceFriction;
        _startObjAcceleration = _objAcceleration;

        startWeight = weight;
    }

    public void ShootProjectile(Vector2 randAngle, Vector2 randForce, float _weight = -5f)
    {
        // -5 marks "use startWeight". With weight 2, object friction becomes 0.88, bounce friction
        // 0.4 and acceleration 6, while spin and launch force are halved.
        weight =  _weight == -5f ? startWeight : _weight;

        _objFriction = 1f - ((1f - _startFriction) * weight);
        _bounceFriction = 1f - ((1f - _startBounceFriction) * weight);
        _bounceForce = Random.Range(bouncinessRand.x, bouncinessRand.y);
        _rotationSpeed *= (1f/weight);
        _objAcceleration = _startObjAcceleration * weight;
        var force = Random.Range(randForce.x, randForce.y) * ( 1f / weight);
        startTime = Time.time;

        obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + Random.Range(startHeightRand.x, startHeightRand.y), obj.transform.position.z);

        var angle = Random.Range(randAngle.x, randAngle.y);
        var dir = FPMath.Vector2FromAngle(angle);
        // Starts slightly downward, so the raised sprite begins by falling.
        _objSpeed = -_objAcceleration * 0.5f;

        _body.AddForce(dir * force, ForceMode2D.Impulse);
    }

    void Update()
    {   
        if (!shadowObjActive)
            return;

        // _objSpeed is the sprite's vertical step per frame; bouncing continues while the bounce
        // force is above 0.25.
        if (_bounceForce > 0.25f)
        {
            var yDistanceToGround = obj.transform.position.y - shadow.transform.position.y;

            if (yDistanceToGround > 0.25f)
            {
                // Falling speeds up by acceleration times frame time; rising speed decays by
                // friction and turns into a small fall below 0.5.
                if (_objSpeed < 0)
                {
                    _objSpeed -= _objAcceleration * Time.deltaTime;
                }
                else if (_objSpeed > 0)
                {
                    _objSpeed *= _objFriction;

                    if (_objSpeed < 0.5f)
                    {
                        _objSpeed = -_objAcceleration * Time.deltaTime;
                    }
                }
            }
            else
            {
                // On reaching the shadow, the sprite rebounds with the current bounce force, which
                // then shrinks: 10 at 0.7 gives 10, 7, 4.9 and so on, ending after 11 bounces.
                _objSpeed = _bounceForce;
                _bounceForce *= _bounceFriction;

                // Contacts in the first 0.1 s after launch neither fire onBounceAction nor stop
                // the bounce.
                if (Time.time - this.startTime > 0.1f)
                {
                    if (stopAfterFirstBounce)
                    {
                        _bounceForce = 0f;
                        // For one frame ground friction is 0.1, cutting slide velocity by 90%, and
                        // the sprite lifts 0.4. On the next frame the zero bounce force sends
                        // Update to the branch that sets 0.92.
                        groundFriction = 0.1f;
                        _objSpeed = 0.4f;
                    }

                    if (onBounceAction != null)
                        onBounceAction.Invoke();
                }
            }
                
            // The sprite keeps the root's x and z and only its y moves; spin slows by 0.5% per
            // frame.
            obj.transform.position = new Vector3(transform.position.x, obj.transform.position.y + _objSpeed, transform.position.z);
            obj.transform.localEulerAngles = new Vector3(obj.transform.localEulerAngles.x, obj.transform.localEulerAngles.y, obj.transform.localEulerAngles.z + _rotationSpeed);
            _rotationSpeed *= 0.995f;
        }
        else
        {
            groundFriction = 0.92f;
        }

        // Opacity tracks the remaining share of lifetime plus 0.15, so it is 0.65 halfway through.
        if (!stopAfterFirstBounce)
            obj.SetOpacity((_aliveTime / lifeTimeAtStart) + 0.15f);

        if (_aliveTime <= 0)
        {
            Kill();
        }

        _aliveTime -= Time.deltaTime;

        // Velocity damping per frame: 0.99 while bouncing, 0.92 afterwards.
        _body.velocity *= groundFriction;
    }

    /// <summary>
    /// Bounce force is drawn within plus or minus bounceVariation. Object friction is weighted from
    /// its start value, then lowered by up to frictionVariation, and acceleration multiplies its
    /// current value. The impulse and unparenting let the object move independently of its spawner.
    /// </summary>
    public void SetObjectProperties(float _startHeight, float _bounceForce, float bounceVariation, float _aliveTime, float angle, float angleVariation, float force, float forceVariation, float _bounceFriction = 0.8f, float friction = 0.97f, float frictionVariation = 0.7f, float weight = 1f)
    {

        //Randomize Properties

        this._bounceForce = Random.Range(_bounceForce - bounceVariation, _bounceForce + bounceVariation);
        this._aliveTime = _aliveTime;
        this.weight = weight;
        this._bounceFriction = _bounceFriction;
        this._objFriction = 1f - ((1f - _startFriction) * this.weight);
        this._objFriction = Random.Range(this._objFriction - frictionVariation, _objFriction);
        _objAcceleration = _objAcceleration * this.weight;
        this.obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + _startHeight, obj.transform.position.z);
        _objSpeed -= _objAcceleration;

        var dir_angle = Random.Range(angle - angleVariation, angle + angleVariation);
        var dir = FPMath.Vector2FromAngle(dir_angle);
        var final_force = Random.Range(force - forceVariation, force + forceVariation);

        GetComponent<Rigidbody2D>().AddForce(dir * final_force, ForceMode2D.Impulse);

        transform.parent = null;
    }

    public void Kill()
    {
        if (poolObject == null)
            Destroy(this.gameObject);
        else
            FPPoolManager.instance.RecycleObject(poolObject);
    }


    public void InitFromPool()
    {
        // Mirrors Awake for a reused object, and also restores full opacity and the Update flag
        // that RecycleToPool clears.
        coll.enabled = hasCollision;

        obj.gameObject.SetActive(true);
        shadow.gameObject.SetActive(true);

        _body.simulated = true;

        _aliveTime = Random.Range(aliveTimeRand.x, aliveTimeRand.y);
        this.lifeTimeAtStart = _aliveTime;
        _rotationSpeed = Random.Range(rotationRand.x, rotationRand.y);
        obj.sprite = sprites[Random.Range(0, sprites.Length)];

        if (!waitForInitialization)
        {
            ShootProjectile(startAngle, startSpeedRand, weight);
        }

        obj.SetOpacity(1f);
        this.shadowObjActive = true;
    }

    public void RecycleToPool()
    {
        // Clearing the flag first makes Update return early; the body is parked at the pool
        // manager's position with its scale reset.
        this.shadowObjActive = false;

        this.obj.gameObject.SetActive(false);
        shadow.gameObject.SetActive(false);

        _body.simulated = false;

        transform.position = FPPoolManager.instance.transform.position;
        transform.localScale = Vector3.one;
    }
}
