/*
 * Tints a grass sprite to match the selected arena and plays a sway animation when a wind, player
 * body or weapon trigger enters it. Start sets z equal to y so depth follows vertical position.
 * OnTriggerEnter2D picks a sway direction, and Update clears both direction flags once a non-idle
 * clip has nearly finished.
 */
using UnityEngine;

public class Grass : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;

    /// <summary>
    /// Set by the first qualifying trigger and cleared by any exit, so overlapping colliders do not
    /// restart the sway.
    /// </summary>
    private bool isColliding = false;

    public ArenaColor[] arenaColors;

    void Start()
    {
        anim = GetComponent<Animator>();
        //Move Grass to 3D space
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
        // When several entries share the selected arena, the last one's color stays; with no
        // match, the sprite keeps its own color.
        foreach (ArenaColor ac in arenaColors)
        {
            if (ac.arena == GameManager.instance.stageInfo.selectedArena)
            {
                GetComponent<SpriteRenderer>().color = ac.color;
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        bool contemWind = collider.gameObject.tag == "Wind" || 
                        collider.gameObject.tag == "PlayerHitBody" ||
                        collider.gameObject.tag == "Weapon";

        if (contemWind)
        {
            if (!isColliding)
            {
                isColliding = true;

                bool leftWind;

                // A collider to the right, say at x 120 against grass at 100, sets LeftWind; one
                // at or left of the grass sets RightWind. Either is skipped when that flag is
                // already on.
                if (collider.transform.position.x > transform.position.x)
                {
                    leftWind = false;
                }
                else
                {
                    leftWind = true;
                }

                if (leftWind && !anim.GetBool("RightWind"))
                {
                    anim.SetBool("RightWind", true);
                    anim.SetBool("LeftWind", false);
                }
                else if (!leftWind && !anim.GetBool("LeftWind"))
                {
                    anim.SetBool("LeftWind", true);
                    anim.SetBool("RightWind", false);
                }
            }
        }
    }

    public void OnTriggerExit2D (Collider2D collider)
	{
        if (isColliding)
        {
            isColliding = false;
        }
    }

	// Update is called once per frame
	void Update ()
	{
        AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
	    // Clearing both flags once a non-idle clip reaches 99% of its length lets a later trigger
	    // start a new sway.
	    if (!state.IsName("Base.Idle") && state.normalizedTime >= 0.99f)
	    {
	        anim.SetBool("RightWind", false);
	        anim.SetBool("LeftWind", false);
	    }
	}

    [System.Serializable]
    public struct ArenaColor
    {
        public StageInfo.Arenas arena;
        public Color color;
    }
}
