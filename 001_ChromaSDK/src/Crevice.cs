/*
 * Pushes a Player-tagged character back out of this trigger while it stays inside, unless it is
 * rolling. OnTriggerStay2D sends each overlap to stopMovement, which either pushes the character
 * away or, for a roll close to the crevice, turns pushing off. The flag mCanStopMovement is shared
 * between stopMovement and a one-second coroutine that turns pushing back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Crevice : MonoBehaviour {

    private Collider2D mCollider;
    private bool mCanStopMovement = true;

    private void Start() {
        mCollider = GetComponent<Collider2D>();
    }

    public void OnTriggerStay2D(Collider2D collider) {
        if(collider.gameObject.tag == "Player") {
            Character character = collider.transform.GetComponentInParent<Character>();
            // A rolling character is only handled once the Base.Roll animation is at least 45%
            // through; earlier in the roll nothing happens.
            if(character.FSM.CurrentState == character.charStates.rolling) {
                AnimatorStateInfo currentState = character.anim.GetCurrentAnimatorStateInfo(0);
                if(currentState.IsName("Base.Roll") && (currentState.normalizedTime >= 0.45f)) {	// always stops rolling
                    stopMovement(character, true);
                }
            } else {
                stopMovement(character, false);
            }
        }
    }

    /// <summary>
    /// positionSide is 1 when the crevice centre is above the trail point raised by 5 units, so the
    /// character is below it, and -1 otherwise.
    /// </summary>
    private void stopMovement(Character character, bool isRolling) {
        // Decide if char is at the top/bottom of the crevice 
        int positionSide = mCollider.bounds.center.y > character.trailPosition.position.y + 5 ? 1 : -1;

        // check if char isn't next to the crevice, to avoid charcater "trampoline bug"
        float charDistance = Mathf.Abs(transform.position.y - (character.trailPosition.position.y + 5));

        // A roll within 7.5 units of the crevice turns pushing off for one second so the roll
        // carries through; each such call starts another cooldown.
        if(charDistance < 7.5f && isRolling) {
            mCanStopMovement = false;
            StartCoroutine(UpdateCanMoveCooldown());
        } else {
            if(mCanStopMovement) {
                Vector2 charVelocity = character.GetVelocity();

                // While char is hitting the crevice, make it0 bounce back
                if((positionSide == -1 && charVelocity.y < 0) || (positionSide == 1 && charVelocity.y > 0)) {
                    character.body.velocity = new Vector2(charVelocity.x, 0);
                    float forceMultiplier = positionSide * 0.65f;
                    // Only movement toward the crevice is stopped, and the shift of -positionSide
                    // * 0.65 moves the character away: one below (side 1) moving up drops 0.65
                    // units.
                    character.transform.position = new Vector3(character.transform.position.x, character.transform.position.y - forceMultiplier, character.transform.position.z);
                }
            }
        }
    }

    private IEnumerator UpdateCanMoveCooldown() {
        yield return new WaitForSeconds(1f);
        mCanStopMovement = true;
    }
}
