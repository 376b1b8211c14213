/*
 * Drives a collectible power-up that roams, takes damage from rolling characters and weapons, gets
 * knocked back, and applies its effect to the hitter when its HP runs out. Start copies HP into
 * currentHP and begins movement for SINGLE_POINT; the other moving types begin only when the
 * movementType setter runs StartMovement. FixedUpdate steers powerUpObj toward _pointToMoveTo when
 * this peer has authority and keeps it bobbing above shadowObj. A hit flows through powerUpHit to
 * DamagePUP, which applies the effect, raises OnPowerUpCaught and destroys the object a frame
 * later. FlingFromHit pauses roaming while the knockback decays.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public PowerUp.PuPMovementType moveType;

    [HideInInspector]
    public Character characterThatGotMe;

    [Header("--- Properties ---")]
    public int HP;
    [HideInInspector]
    public int currentHP;

    /// <summary>
    /// Unlike writing moveType directly, the setter also runs StartMovement, which for
    /// ARENA_WAYPOINTS needs the two point containers present in the scene.
    /// </summary>
    public PowerUp.PuPMovementType movementType
    {
        get
        {
            return this.moveType;
        }
        set
        {
            this.moveType = value;
            this.StartMovement();
        }
    }

    private float _hitCurrentSpeed;

    [Header("--- References ---")]
    public Transform powerUpObj;
    public Transform shadowObj;

    /// <summary>
    /// Accumulated time fed into a cosine in FixedUpdate for the hover bob.
    /// </summary>
    private float _shadowCosValue;
    
    private Transform[] _leftSidePositionsToRoam, _rightSidePositionsToRoam;
    private Transform[] _currentPointsToRoam;
    private Vector3 _pointToMoveTo;
    private bool _isRoaming;
    /// <summary>
    /// How many random picks remain before ARENA_WAYPOINTS roaming moves to the other side.
    /// </summary>
    private int _pointsToChangeSide;

    public PowerUp.PowerUpType powerUpType;
    private IPowerUp _powerUpBehaviour;

    public event PowerUp.PowerUpCaught OnPowerUpCaught;

    /// <summary>
    /// True for HP_RECOVER and false for SLOW_DOWN_TIME; RECOVER_BLOCK leaves it at false.
    /// </summary>
    [HideInInspector]
    public bool isCharacterEffect;

    [Header("---Move in Specific Waypoints---")]
    public Transform[] specificWayPointsToMove;

    public float turnSpeed = 10f;
    /// <summary>
    /// speed is added each fixed step along powerUpObj's right axis, not scaled by time; friction
    /// multiplies the fling speed every frame.
    /// </summary>
    public float speed = 50f;
    public float hitSpeedMultiplier = 1.75f;
    public float friction = 0.97f;
    public bool hasRandomMovement = true;

    void Start()
    {
        currentHP = HP;

        switch (powerUpType)
        {
            case PowerUp.PowerUpType.HP_RECOVER:
                isCharacterEffect = true;
                break;
            case PowerUp.PowerUpType.SLOW_DOWN_TIME:
                isCharacterEffect = false;
                break;
        }

        // NO_MOVEMENT only marks the power-up as roaming so hits are accepted. ARENA_WAYPOINTS and
        // SPECIFIC_WAYPOINTS stay inert here and ignore hits until StartMovement runs.
        if (this.moveType == PowerUp.PuPMovementType.SINGLE_POINT)
        {
            StartMovement();
        }
        else if (this.moveType == PowerUp.PuPMovementType.NO_MOVEMENT)
        {
            _isRoaming = true;
        }

        // Overwrites any target just picked by StartMovement with the current position.
        _pointToMoveTo = transform.position;
    }

    public void powerUpHit(IPowerUpCollidable other)
    {
         // Hits are ignored during a fling and before movement starts, since both leave _isRoaming
         // false.
         if (!this._isRoaming)
            return;

        if (other is Character) //External Force Only
        {
            Character character = other as Character;
            // Damage values are truncated to int, so a roll damage of 2.9 deals 2.
            this.DamagePUP((int)character.damageOnRoll, character);
            if (this.HP > 0)
            {
                base.StartCoroutine(this.FlingFromHit(character.body.velocity));
            }
            return;
        }

        if (other is Weapon) //External Force Only
        {
            Weapon weapon = other as Weapon;
            this.DamagePUP((int)weapon.obstaclesDamage, weapon.player);
            if (this.HP > 0)
            {
                base.StartCoroutine(this.FlingFromHit(weapon.body.velocity));
            }
        }
    }

    public void DamagePUP(int damage, Character charToAffect = null)
    {
        // Damage is capped at the remaining HP, so 10 damage against 3 HP removes 3 and leaves 0.
        int num = (damage > this.currentHP) ? this.currentHP : damage;
        this.currentHP -= num;
        if (this.currentHP <= 0)
        {
            switch (this.powerUpType)
            {
                case PowerUp.PowerUpType.RECOVER_BLOCK:
                    // Block endurance rises by one only while it is below its maximum.
                    if (charToAffect.blockEndurance < charToAffect.blockEnduranceValue)
                    {
                        charToAffect.blockEndurance++;
                    }
                    
                    break;
                case PowerUp.PowerUpType.HP_RECOVER:
                    charToAffect.ReceiveHeal(15);
                    break;
                default:
                    break;
            }

            // Listeners are told before Die queues the destruction, so the object is still intact
            // inside handlers.
            if (this.OnPowerUpCaught != null)
            {
                this.OnPowerUpCaught(this);
            }

            this.Die();
        }
    }

    private System.Collections.IEnumerator KillPUP()
    {
        // Waiting one frame keeps the object alive for the rest of the current frame.
        yield return null;
        Destroy(base.gameObject);
        yield break;
    }

    public void Die()
    {
        base.StartCoroutine(this.KillPUP());
    }

    public void StartMovement()
    {
        if (this.movementType == PowerUp.PuPMovementType.ARENA_WAYPOINTS)
        {
            GameObject leftSideTransforms = GameObject.Find("leftSidePowerUpPoints");
            // GetComponentsInChildren also returns the container's own transform, which the filter
            // drops so only child points remain.
            Transform[] nLeftTransforms = leftSideTransforms.GetComponentsInChildren<Transform>();
            List<Transform> leftPoints = new List<Transform>(nLeftTransforms);
            leftPoints = leftPoints.FindAll((Transform t) =>
            {
                return t.gameObject != leftSideTransforms;
            });
            this._leftSidePositionsToRoam = leftPoints.ToArray();

            GameObject rightSideTransforms = GameObject.Find("rightSidePowerUpPoints");
            List<Transform> rightPoints = new List<Transform>(rightSideTransforms.GetComponentsInChildren<Transform>());
            rightPoints = rightPoints.FindAll((Transform t) =>
            {
                return t.gameObject != rightSideTransforms;
            });
            this._rightSidePositionsToRoam = rightPoints.ToArray();

            // A coin flip picks the starting side. The integer Range excludes its maximum, so a
            // side of 4 points allows 1 to 3 picks before switching.
            int roll = UnityEngine.Random.Range(0, 2);
            this._currentPointsToRoam = ((roll != 0) ? this._rightSidePositionsToRoam : this._leftSidePositionsToRoam);
            this._pointsToChangeSide = UnityEngine.Random.Range(1, this._currentPointsToRoam.Length);
        }
        this.SelectRandomPointToMove();
        this._isRoaming = true;
    }

    private int _currentIndex = -1;
    private List<Vector3> specificLocationRoamPositions = new List<Vector3>();

    private void SelectRandomPointToMove()
    {
        if (this.movementType == PowerUp.PuPMovementType.ARENA_WAYPOINTS)
        {
            if (this._pointsToChangeSide > 0)
            {
                // Rerolls until the index differs from the last one, so the same point is not
                // picked twice in a row; the first call starts from -1 and accepts any index.
                int tempIndex = _currentIndex;
                while (_currentIndex == tempIndex)
                {
                    this._currentIndex = UnityEngine.Random.Range(0, this._currentPointsToRoam.Length);
                }

                this._pointToMoveTo = this._currentPointsToRoam[this._currentIndex].position;
                this._pointsToChangeSide--;
            } else
            {
                // When the count runs out, the roam flips side, draws a new count and takes any
                // index there.
                this._currentPointsToRoam = ((this._currentPointsToRoam == this._leftSidePositionsToRoam) ? this._rightSidePositionsToRoam : this._leftSidePositionsToRoam);
                this._pointsToChangeSide = UnityEngine.Random.Range(1, this._currentPointsToRoam.Length);

                this._currentIndex = UnityEngine.Random.Range(0, this._currentPointsToRoam.Length);
                this._pointToMoveTo = this._currentPointsToRoam[this._currentIndex].position;
            }
        } else if (this.movementType == PuPMovementType.SPECIFIC_WAYPOINTS)
        {
            int tempIndex = _currentIndex;
            while (_currentIndex == tempIndex)
            {
                this._currentIndex = UnityEngine.Random.Range(0, this.specificWayPointsToMove.Length);
            }

            this._pointToMoveTo = this.specificWayPointsToMove[this._currentIndex].position;
        } else if (this.movementType == PuPMovementType.SINGLE_POINT)
        {
            // SINGLE_POINT fills five random points within 3 units of the current position once,
            // then picks one of them as the target on each call.
            if (specificLocationRoamPositions.Count == 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    float x = Random.Range(this.transform.position.x - 3f, this.transform.position.x + 3f);
                    float y = Random.Range(this.transform.position.y - 3f, this.transform.position.y + 3f);
                    specificLocationRoamPositions.Add(new Vector3(x, y, this.transform.position.z));
                }
            }
            this._pointToMoveTo = specificLocationRoamPositions[Random.Range(0, specificLocationRoamPositions.Count)];
        }
    }

    private void SelectNextPointToMove()
    {
        if (this.movementType == PowerUp.PuPMovementType.ARENA_WAYPOINTS)
        {
            // Walks points in order. Past the last one, ARENA_WAYPOINTS flips to the other side at
            // index 0, so with 3 points index 2 is followed by index 0 on the opposite side.
            if (_currentIndex + 1 > this._currentPointsToRoam.Length - 1)
            {
                this._currentPointsToRoam = ((this._currentPointsToRoam == this._leftSidePositionsToRoam) ? this._rightSidePositionsToRoam : this._leftSidePositionsToRoam);
                this._currentIndex = 0;
            }
            else
            {
                this._currentIndex++;
            }

            this._pointToMoveTo = this._currentPointsToRoam[this._currentIndex].position;
        }
        else if (this.movementType == PuPMovementType.SPECIFIC_WAYPOINTS)
        {
            if (_currentIndex + 1 > this.specificWayPointsToMove.Length - 1)
            {
                this._currentIndex = 0;
            }
            else
            {
                this._currentIndex++;
            }
            this._pointToMoveTo = this.specificWayPointsToMove[this._currentIndex].position;
        } else if (this.movementType == PuPMovementType.SINGLE_POINT)
        {
            // Until a random pick has filled the list, the target stays at the current position.
            if (specificLocationRoamPositions.Count > 0)
            {
                if (_currentIndex + 1 > this.specificLocationRoamPositions.Count - 1)
                {
                    this._currentIndex = 0;
                }
                else
                {
                    this._currentIndex++;
                }
                this._pointToMoveTo = this.specificLocationRoamPositions[this._currentIndex];
            } else
            {
                this._pointToMoveTo = this.transform.position;
            }
        }
    }

    //Handle roaming in here
    public void FixedUpdate()
    {
        // In remote play only the peer that owns the position moves it; without a NetworkObject,
        // or offline, this instance has authority.
        bool hasAuth = true;

        if (RemoteCtrl.remotePlay)
        {
            NetworkObject net = GetComponent<NetworkObject>();

            if (net)
            {
                if (net.positionOwnerPeerID != RemoteCtrl.localPeerId)
                {
                    hasAuth = false;
                }
            }
        }

        if (hasAuth)
        {
            // z is set to y plus 5 for both sprites, so depth follows screen height.
            powerUpObj.position = new Vector3(powerUpObj.position.x, powerUpObj.position.y, powerUpObj.position.y + 5);
            shadowObj.position = new Vector3(shadowObj.position.x, shadowObj.position.y, shadowObj.position.y + 5);
            // Only SINGLE_POINT steers here; the waypoint types pick targets but are not moved by
            // this method.
            if (this._isRoaming && this.moveType == PowerUp.PuPMovementType.SINGLE_POINT)
            {
                //Direction to
                Vector2 dirToMoveVector = new Vector2(this._pointToMoveTo.x - this.powerUpObj.position.x, this._pointToMoveTo.y - this.powerUpObj.transform.position.y);

                // Within 10 units of the target a new one is chosen, either randomly or the next
                // in sequence.
                if (dirToMoveVector.magnitude < 10f)
                {
                    if (hasRandomMovement)
                    {
                        this.SelectRandomPointToMove();
                    }
                    else
                    {
                        this.SelectNextPointToMove();
                    }
                }

                //Calculating direction in angle
                float dirInAngle = FPMath.ClampAngle(FPMath.AngleFromVector2(dirToMoveVector));;
                float currAngle = FPMath.ClampAngle(powerUpObj.eulerAngles.z);

                //Smooth rotation
                float togo = Mathf.LerpAngle(currAngle, dirInAngle, this.turnSpeed * Time.deltaTime);
                this.powerUpObj.localRotation = Quaternion.Euler(0, 0, togo);
                this.powerUpObj.position += this.powerUpObj.right * this.speed;
            }
        }

        //Start shadow animation here
        this._shadowCosValue += Time.deltaTime;
        float shadow = Mathf.Cos(this._shadowCosValue) * 5f - 20f;
        this.powerUpObj.position = new Vector3(this.shadowObj.position.x, this.shadowObj.transform.position.y - shadow, this.powerUpObj.transform.position.z);    
              
        
    }

    private System.Collections.IEnumerator FlingFromHit(Vector2 hitVelocity)
    {
        this._isRoaming = false;
        // The knockback heading comes from the hit velocity minus the power-up's own velocity,
        // which is built from the root transform's angle and speed.
        Vector2 powerUpVelocity = FPMath.Vector2FromAngle(this.transform.localEulerAngles.z);
        powerUpVelocity *= this.speed;

        Vector2 impactVelocity = hitVelocity - powerUpVelocity;
        float newAngle = FPMath.AngleFromVector2(impactVelocity);

        this.powerUpObj.localRotation = Quaternion.Euler(0, 0, newAngle);

        // Fling speed starts at 1.75 times the hit speed and decays by friction each frame until
        // it is 5 or less. A hit of 200 starts at 350 and, at 0.97, lasts about 140 frames.
        this._hitCurrentSpeed = hitVelocity.magnitude * hitSpeedMultiplier;
        while (this._hitCurrentSpeed > 5f)
        {
            this.powerUpObj.position += this.powerUpObj.right * this._hitCurrentSpeed * Time.deltaTime;
            this._hitCurrentSpeed *= this.friction;
            yield return null;
        }
        this._isRoaming = true;
        yield break;
    }

    public void ShootProjectile(Vector3 startPos, Vector3 endPos)
    {
        // Flight time is 0.8 to 1.6 seconds and the vertical gravity is a random negative value;
        // the end point also becomes the roaming target.
        float duration = Random.Range(0.8f, 1.6f);
        float randY = Random.Range(-200, -600);
        Vector3 gravity = new Vector3(0f, randY, 0f);

        _pointToMoveTo = endPos;

        StartCoroutine(ShootProjectileCR(startPos, endPos, gravity, duration));
    }

    private System.Collections.IEnumerator ShootProjectileCR(Vector3 startPos, Vector3 endPos, Vector3 gravity, float duration)
    {
        // Time advances after each yield, so the first frame places the object at the start of the
        // curve.
        float elapsedTime = 0f;
        while (elapsedTime < duration)
        {
            Vector3 point = FPMath.GetPointInGravityThrowCurve(startPos, endPos, gravity, elapsedTime, duration);
            transform.position = point;
            yield return null;
            elapsedTime += Time.deltaTime;
        }
        yield break;
    }

    /// <summary>
    /// Signature of OnPowerUpCaught handlers, which receive the caught power-up.
    /// </summary>
    public delegate void PowerUpCaught (PowerUp pup);

    public enum PowerUpType
    {
        HP_RECOVER,
        SLOW_DOWN_TIME,
        RECOVER_BLOCK
    }

    public enum PuPMovementType
    {
        ARENA_WAYPOINTS,
        SPECIFIC_WAYPOINTS,
        SINGLE_POINT,
        NO_MOVEMENT
    }
}
