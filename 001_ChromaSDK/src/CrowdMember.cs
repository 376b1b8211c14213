/*
 * Drives one crowd sprite. On wake it sets a random animation speed and a random color-remap
 * texture from the selected arena's set. Each frame, once a team is set, it rolls against that
 * team's hype to start a cheer, and cheerTime spaces out the rolls.
 */
using UnityEngine;

public class CrowdMember : MonoBehaviour
{
    Animator anim;
    SpriteColorRemap colorRemap;
    [System.Serializable]
    public struct CrowdRemap
    {
        public Texture3D[] sacredTreeRemaps;
        public Texture3D[] snowRemaps;
        public Texture3D[] shipsRemaps;
        public Texture3D[] forestRemaps;
    }

    public CrowdRemap crowdRemaps;
    public int team = -1;

    float cheerTime;
    float chanceToCheer;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        anim.speed = Random.Range(0.5f, 1);

        colorRemap = GetComponent<SpriteColorRemap>();
        Texture3D[] remaps = new Texture3D[1];
        switch (GameManager.instance.stageInfo.selectedArena)
        {
            case StageInfo.Arenas.SACRED_TREE:
                remaps = crowdRemaps.sacredTreeRemaps;
                break;

            case StageInfo.Arenas.SNOW:
                remaps = crowdRemaps.snowRemaps;
                break;

            case StageInfo.Arenas.SHIPS:
                remaps = crowdRemaps.shipsRemaps;
                break;

            case StageInfo.Arenas.FOREST:
                remaps = crowdRemaps.forestRemaps;
                break;
        }
        colorRemap.remapTexture3d = remaps[Random.Range(0, remaps.Length)];
    }

    private void Update()
    {
        // A team of -1 means unassigned, so the member never cheers.
        if(team == -1)
        {
            return;
        }
        float hype = team == 1 ? StageManager.instance.crowdManager.team1Hype : StageManager.instance.crowdManager.team2Hype;

        if(!anim.GetBool("Cheer") &&
            cheerTime < 0)
        {
            // For example, hype 90 gives a 30 percent chance, and hype 0 still gives 10.
            chanceToCheer = Mathf.Clamp(hype / 3, 10, 100);
            // The integer roll runs from 0 to 99, so a chance of 100 always passes.
            if(Random.Range(0, 100) <= chanceToCheer)
            {
                anim.SetBool("Cheer", true);
            }
            // The wait is set whether or not the roll succeeded; a chance of 30 gives 5.75 to 7.25
            // seconds.
            cheerTime = (2 + (chanceToCheer / 10) + Random.Range(0.75f, 2.25f));
        }

        if (cheerTime >= 0)
        {
            cheerTime = cheerTime - Time.deltaTime;
        } else
        {
            // The cheer is cleared once the timer runs out, and the next frame rolls again.
            anim.SetBool("Cheer", false);
        }
    }
}
