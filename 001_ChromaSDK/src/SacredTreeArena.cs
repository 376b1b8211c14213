/*
 * Arena with no behaviour of its own; ResetScene only calls the base.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SacredTreeArena : ArenaEvents
{
    public override void ResetScene()
    {
        base.ResetScene();
    }
}
