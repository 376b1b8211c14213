/*
 * Sprite that roams between waypoints and reflects the charge level of an Archer. Each frame it
 * moves first, then derives its state from the archer's charge percent. The state setter drives
 * the animator bools. When armed, it flies to the archer's armed position and disables itself on
 * arrival. ArcherShotBomb also disables it and starts a single cooldown coroutine that respawns it
 * at a waypoint after two seconds. UpdateState rewrites the state every frame, but the renderer
 * stays off until the coroutine turns it back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BombSprite : MonoBehaviour {

    private enum BombStates { ROAMING, CHARGING, ARMED, DISABLED}
    public float speed = 2f;
    public float turnSpeed = 0.6f;
    public Archer archer;

    public Transform[] wayPoints;
    public SpriteRenderer bombSprite;
    public Animator anim;

    private Transform pointToReach;
    private Vector3 _lastPos;
    private int _currentIndex;
    private Coroutine _disabledRoutine;
    private BombStates _bombState;
    /// <summary>
    /// Every assignment pushes matching Charging and Armed bools to the animator, even when the
    /// value is unchanged. DISABLED also clears Spawn and hides the renderer.
    /// </summary>
    private BombStates bombState
    {
        get { return _bombState; }
        set
        {
            _bombState = value;

            switch (_bombState)
            {
                case BombStates.ROAMING:
                    anim.SetBool("Charging", false);
                    anim.SetBool("Armed", false);
                    break;
                case BombStates.CHARGING:
                    anim.SetBool("Charging", true);
                    anim.SetBool("Armed", false);
                    break;
                case BombStates.ARMED:
                    anim.SetBool("Armed", true);
                    anim.SetBool("Charging", false);
                    break;
                case BombStates.DISABLED:
                    anim.SetBool("Charging", false);
                    anim.SetBool("Armed", false);
                    anim.SetBool("Spawn", false);
                    DisableBomb();
                    break;
                default:
                    break;
            }
        }
    }

    private void Update()
    {
        UpdateMovement();
        UpdateState();
    }

    private void UpdateState()
    {
        // Thresholds: above 0.7 and below 0.99 is CHARGING, 0.99 and up is ARMED, and 0.7 or below
        // is ROAMING. For example, a charge of 0.85 gives CHARGING.
        if(archer.currentChargedPercent > 0.7f && archer.currentChargedPercent < 0.99f)
        {
            bombState = BombStates.CHARGING;
        }
        else if(archer.currentChargedPercent >= 0.99f)
        {
            bombState = BombStates.ARMED;
        }
        else if (archer.currentChargedPercent <= 0.7f)
        {
            bombState = BombStates.ROAMING;
        }
    }

    private void DisableBomb()
    {
        bombSprite.enabled = false;
    }

    public void ArcherShotBomb()
    {
        bombState = BombStates.DISABLED;

        // The null check keeps repeated shots from stacking coroutines. The handle is cleared only
        // when the respawn finishes.
        if (_disabledRoutine == null)
            _disabledRoutine = StartCoroutine(CooldownAndRespawnBomb());
    }

    private IEnumerator CooldownAndRespawnBomb()
    {
        float waitTime = 2f;
        // Counts down with scaled frame time, so the wait is about two seconds of game time.
        while(waitTime > 0f)
        {
            waitTime -= Time.deltaTime;

            yield return null;
        }

        transform.position = wayPoints[Random.Range(0, wayPoints.Length - 1)].position;
        bombSprite.enabled = true;
        anim.SetTrigger("Spawn");
        bombState = BombStates.ROAMING;
        _disabledRoutine = null;
    }

    private void UpdateMovement()
    {
        // Only ROAMING and ARMED move; CHARGING and DISABLED hold position.
        if (bombState != BombStates.ROAMING && bombState != BombStates.ARMED)
            return;

        var animStateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // Holds still while the spawn animation plays.
        if(animStateInfo.IsName("Base.Spawning"))
            return;

        if (pointToReach == null)
        {
            var index = Random.Range(0, wayPoints.Length - 1);
            pointToReach = wayPoints[index];
        }

        // While armed, the waypoint target is overridden every frame with the archer's armed
        // position.
        if (bombState == BombStates.ARMED)
            pointToReach = archer.bombSpriteArmedPosition;

        Vector2 pos = new Vector2(pointToReach.position.x - transform.position.x,
                                     pointToReach.position.y - transform.transform.position.y);
        float speed2 = pos.magnitude;
        // Within 10 units of the target, an armed bomb disables itself and a roaming one picks
        // another waypoint and records its index.
        if (speed2 < 10f)
        {
            if(bombState == BombStates.ARMED)
            {
                bombState = BombStates.DISABLED;
                return;
            }

            pointToReach = GetRandomPointToMove();
            _currentIndex = System.Array.IndexOf(wayPoints, pointToReach);
        }
        float toAngle = FPMath.ClampAngle(FPMath.AngleFromVector2(pos));
        float fromAngle = FPMath.ClampAngle(transform.eulerAngles.z);
        // Heading eases toward the target direction by turnSpeed times frame time, rather than
        // snapping.
        float resultAngle = Mathf.LerpAngle(fromAngle, toAngle, turnSpeed * Time.deltaTime);

        transform.localRotation = Quaternion.Euler(0, 0, resultAngle);
        // Speed scales with distance divided by 10, so it slows as it closes in: 20 units away
        // moves at twice speed, 10 units away at speed.
        transform.position += transform.right * speed * (speed2 / 10f) * Time.deltaTime;

        // Flips the sprite by the sign of last frame's x minus the current x, so it faces along
        // its horizontal motion.
        bombSprite.transform.localScale = new Vector3(Mathf.Sign(_lastPos.x - transform.position.x),
                                                bombSprite.transform.localScale.y, bombSprite.transform.localScale.z);
        _lastPos = transform.position;
    }

    private Transform GetRandomPointToMove()
    {
        // Asks for an index other than the current one, so it does not pick the waypoint just
        // reached.
        var nextRandomIndex = FPMath.RandomRangeExcept(0, wayPoints.Length - 1, _currentIndex);
        return wayPoints[nextRandomIndex];
    }
}
