/*
 * Scenery soldier that shoves a player character sideways when it touches the soldier's trigger,
 * and briefly swaps in an outline material. Start picks the alternate animator when needed,
 * randomises the animation speed, and copies y into z for depth ordering.
 */
using UnityEngine;

public class ShipsSoldier : MonoBehaviour
{
    private Animator anim;
    private SpriteRenderer spriteRenderer;
    public bool isAlternateColor;
    public RuntimeAnimatorController alternateAnim;
    public Material outlineMaterial;
    private Material defaultMaterial;

    void Start()
    {
        anim = GetComponent<Animator>();

        if (isAlternateColor)
        {
            anim.runtimeAnimatorController = alternateAnim;
        }

        anim.speed = UnityEngine.Random.Range(0.85f, 1.15f);
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);

        spriteRenderer = GetComponent<SpriteRenderer>();
        defaultMaterial = spriteRenderer.material;
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "PlayerHitBody" || other.tag == "PlayerHitHead")
        {
            Character ch = other.GetComponentInParent<Character>();

            // pushedBySoldier keeps a character from being pushed again on every stay callback;
            // nothing here resets it.
            if (ch.pushedBySoldier == false)
            {
                anim.SetTrigger("Push");
                // Alternate-colour soldiers push along -right and the others along +right, with an
                // impulse of 600.
                ch.body.AddForce((isAlternateColor ? -transform.right : transform.right) * 600, ForceMode2D.Impulse);
                ch.pushedBySoldier = true;
                spriteRenderer.material = outlineMaterial;
                Invoke("RestoreNormal", 0.2f);
            }
        }
    }

    private void RestoreNormal()
    {
        spriteRenderer.material = defaultMaterial;
    }
}
