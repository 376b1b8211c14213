/*
 * Moves a thrown axe and, when the throw is charged, drives it each physics step along a Hermite
 * curve. The curve runs from its launch point to a point axeTravelDist away in the aim direction,
 * and it bends one way or the other depending on isLeftAxe. Shoot starts the curve, and
 * FixedUpdate advances it through GetNextArcPoint and the static GetArcPoints. Bouncing, sticking,
 * hitting or the special each clear canRunChargedCurve and hand the axe back to base Weapon
 * behavior. Two charged axes of the same player collide with each other, and DoSpecial pulls one
 * toward their midpoint before resetting it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Axe : Weapon
{
    [Header("---WepSpecific---")]
    public GameObject superTrailPrefab;
    public AudioClip specialMagnetSfx;
    public AudioClip axeVaxeSfx;
    public AxeParams axeParams;

    [HideInInspector]
    public bool canRunChargedCurve = false;
    [HideInInspector]
    public bool isLeftAxe = true;
    /// <summary>
    /// Progress along the curve from 0 to 1; GetArcPoints advances it by reference, and the curve
    /// ends once it reaches 1.
    /// </summary>
    private float lastCurveT = 0f;
    /// <summary>
    /// Seconds spent on the charged curve; it only grows while the curve runs, and OnTriggerEnter2D
    /// checks it.
    /// </summary>
    private float aliveTime = 0f;

    private List<Vector2> axeCurvePoints = new List<Vector2>();
    private Coroutine specialRoutine;

    public override void Start()
    {
        base.Start();

        // Charged axes get a separate trail object that follows this weapon.
        if (isCharged)
        {
            GameObject trail = Instantiate(superTrailPrefab);
            FollowWeaponTrail followTrail = trail.GetComponent<FollowWeaponTrail>();
            followTrail.weapon = this;
        }
        if (spiralCone != null)
            spiralCone.gameObject.SetActive(isCharged);

        weaponDamageType = WeaponDamageType.Damage | WeaponDamageType.Deflectable;
    }

    public override IEnumerator BounceCR(bool fromWeapon)
    {
        anim.SetBool("Single", true);
        // Stopping the curve here lets the base bounce move the axe without FixedUpdate
        // overwriting its position.
        canRunChargedCurve = false;

        yield return base.BounceCR(fromWeapon);
    }

    public override void SetStuck(Character character, Obstacle obstacle)
    {
        base.SetStuck(character, obstacle);
        canRunChargedCurve = false;
    }

    public override void OnHit(Character characterHit, float timeToDestroy)
    {
        base.OnHit(characterHit, timeToDestroy);
        canRunChargedCurve = false;
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();

        // While the curve runs, the position is set directly each step, so velocity has no effect;
        // once t reaches 1 the axe resets only if it is still harmful.
        if (canRunChargedCurve)
        {
            aliveTime += Time.deltaTime;

            if (lastCurveT < 1)
            {
                transform.position = GetNextArcPoint();
            } else
            {
                canRunChargedCurve = false;
                if (isHarmful)
                    ResetWeapon();
            }
        }
    }

    public override void Shoot(float angle, bool isCharged, bool applyForce, bool multiplySpeed, bool isOnDefense)
    {
        // Charged throws pass applyForce false and then zero the velocity, since the curve
        // supplies the motion; startPoint anchors the curve at the launch position.
        base.Shoot(angle, isCharged, isCharged ? false : true, multiplySpeed, isOnDefense);

        if (isCharged)
        {
            startPoint = transform.position;
            body.velocity = Vector2.zero;
            canRunChargedCurve = true;
            isCritical = false;
        }
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        // For the first 0.25 s of a charged curve all triggers are ignored, so the axe cannot hit
        // anything right at launch.
        if (aliveTime < 0.25f && isCharged)
            return;

        base.OnTriggerEnter2D(other);
    }

    public override void WeaponCollisionSameTeam(Weapon weapon)
    {
        // Only a pair of charged axes owned by the same player collide; any other same-team
        // contact is ignored and the base handler is not called.
        Axe otherAxe = weapon.GetComponent<Axe>();
        if (isCharged && otherAxe != null && otherAxe.isCharged)
        {
            if (otherAxe.player == player)
            {
                SoundManager.instance.PlaySingleSfx(1, false, axeVaxeSfx, 0.9f, 1.1f);
                WeaponCollision(weapon, false);
            }
        }
    }

    private Vector3 GetNextArcPoint()
    {
        Debug.Log("travelDist: " + ((Viking)player).axeTravelDist);
        Vector3 arcPoint = GetArcPoints(isLeftAxe, startPoint, player.facingTargetDirection, transform, ((Viking)player).axeTravelDist, axeParams.chargedAxeSpeed, axeParams.curveTangents, axeParams.curveStrength, axeParams.curveDetail, ref lastCurveT);
        axeCurvePoints.Add(arcPoint);

        return arcPoint;
    }        
    /// <summary>
    /// Previews a whole curve by calling the stepping overload from t = 0 until t reaches 1, so the
    /// list holds the per-step positions FixedUpdate would produce for the same inputs.
    /// </summary>
    public static List<Vector3> GetArcPoints(bool isLeftAxe, Vector3 startPoint, Character player, Transform targetDir, float axeMaxTravel, float chargedAxeSpeed, Vector2 curveTangents, Vector2 curveStrength, float curveDetail)
    {
        List<Vector3> allArcPoints = new List<Vector3>();
        float lastCurveT = 0f;
        while (lastCurveT < 1)
        {
            Vector3 nextArcPoint = GetArcPoints(isLeftAxe, startPoint, player.facingTargetDirection, targetDir, axeMaxTravel, chargedAxeSpeed, curveTangents, curveStrength, curveDetail, ref lastCurveT);
            allArcPoints.Add(nextArcPoint);
        }
        return allArcPoints;
    }

    public static Vector3 GetArcPoints(bool isLeftAxe, Vector3 startPoint, int facingTargetDirection, Transform transform, float axeMaxTravel, float chargedAxeSpeed, Vector2 curveTangents, Vector2 curveStrength, float curveDetail, ref float lastCurveT)
    {
        // Left axes negate the tangent offsets, which mirrors the curve across the aim line.
        // Example: with curveTangents (90, 100), a right axe leaves at aim+90 and arrives at
        // aim−100, and a left axe leaves at aim−90 and arrives at aim+100.
        float multiplyByTan = isLeftAxe ? -1 : 1;
        float tAngle = GetCorrectedAngle(facingTargetDirection, transform);

        Vector2 start = startPoint.xy();
        // The end point lies axeMaxTravel along the corrected aim angle, so the curve always
        // closes on that straight-line target.
        Vector2 end = startPoint.xy() + FPMath.Vector2FromAngle(tAngle) * axeMaxTravel;
        float startAngle = tAngle + (curveTangents.x * multiplyByTan);
        float endAngle = tAngle + (-curveTangents.y * multiplyByTan);
        Vector2 lastCurvePoint = FPMath.GetPointInHermiteSpline(start, end, startAngle, endAngle, curveStrength.x, curveStrength.y, lastCurveT);

        Vector2 distanceCurvePoint = lastCurvePoint;

        // Move arc travel if too slow
        float nextCurveT= lastCurveT + (1 / curveDetail);
        if (nextCurveT > 1)
            nextCurveT = 1;

        // Samples are taken in t steps of 1/curveDetail until the summed chord length reaches this
        // step's budget of chargedAxeSpeed * fixedDeltaTime. Example: curveDetail 100, speed 100
        // and fixedDeltaTime 0.02 give a 2-unit budget walked in t steps of 0.01, so the axe
        // covers a similar distance each step whatever the curve's shape.
        float distTraveled = 0f;
        while (distTraveled < chargedAxeSpeed * Time.fixedDeltaTime && nextCurveT < 1)
        {
            distanceCurvePoint = FPMath.GetPointInHermiteSpline(start, end, startAngle, endAngle, curveStrength.x, curveStrength.y, nextCurveT);
            distTraveled += Vector2.Distance(distanceCurvePoint, lastCurvePoint);
            lastCurvePoint = distanceCurvePoint;
            nextCurveT += 1 / curveDetail;

            if (nextCurveT >= 1)
            {
                nextCurveT = 1;
                break;
            }
        }

        // The stored t is one step past the returned sample. If the loop did not run, the point at
        // the old t is returned and t becomes 1, which ends the curve.
        lastCurveT = nextCurveT;

        return distanceCurvePoint.xyz();
    }

    public void DoSpecial(Axe otherAxe)
    {
        Debug.Log("Do Special on axe: " + this.name);
        SoundManager.instance.PlaySingleSfx(1, false, specialMagnetSfx, 0.9f, 1.1f);

        isHarmful = false;
        canRunChargedCurve = false;

        // Half the vector to the other axe, which is the offset to their midpoint.
        Vector2 distToCenter = (otherAxe.transform.position.xy() - transform.position.xy()) / 2f;
        // A second call while the move is running starts no new routine.
        if (specialRoutine == null)
        {
            specialRoutine = StartCoroutine(SpecialMoveOutIn(distToCenter));
        }
    }
    IEnumerator SpecialMoveOutIn(Vector2 distToCenter)
    {
        // The out point backs away by a quarter of the separation, and the in point is the
        // midpoint. Example: axes 400 apart give an offset of 200, so the axe pulls back 100 over
        // 0.1 s, waits 0.1 s, then travels 300 to the midpoint over 0.2 s.
        Vector2 finalOutPoint = transform.position.xy() - (distToCenter * 0.5f);
        Vector2 finalInPoint = transform.position.xy() + distToCenter;

        float moveOutDuration = 0.1f;
        float holdOutDuration = 0.1f;
        float moveInDuration = 0.2f;

        float t = 0f;
        Vector2 startPos = transform.position.xy();
        // SmoothStep clamps t, so the lerp lands exactly on the target and the 2-unit check ends
        // the loop; z is forced to 0.
        while (Vector2.Distance(transform.position.xy(), finalOutPoint) > 2f)
        {
            if (t < 1f)
            {
                t += Time.deltaTime / moveOutDuration;

                float t2 = Mathf.SmoothStep(0, 1, t);
                transform.position = new Vector3(Mathf.Lerp(startPos.x, finalOutPoint.x, t2), Mathf.Lerp(startPos.y, finalOutPoint.y, t2), 0f);
            }

            yield return null;
        }

        // After the hold the axe becomes harmful again, so only the inward move can hit.
        yield return new WaitForSeconds(holdOutDuration);

        // Reset values
        isHarmful = true;
        t = 0f;
        startPos = transform.position.xy();

        while (Vector2.Distance(transform.position.xy(), finalInPoint) > 2f)
        {
            if (t < 1f)
            {
                t += Time.deltaTime / moveInDuration;

                float t2 = Mathf.SmoothStep(0, 1, t);
                transform.position = new Vector3(Mathf.Lerp(startPos.x, finalInPoint.x, t2), Mathf.Lerp(startPos.y, finalInPoint.y, t2), 0f);
            }

            yield return null;
        }

        // ResetWeapon ends the special; the curve does not resume because canRunChargedCurve stays
        // false.
        ResetWeapon();
    }
}
