/*
 * Holds the stage's match rules: a win mode plus counts for rounds, lives and players. While
 * enabled, it listens for the stage-start event and picks POINTS for a 2v2 match outside campaign
 * mode, and ROUNDS otherwise.
 */
using UnityEngine;
[ExecuteInEditMode]
public class MatchInfo : MonoBehaviour
{
    public enum GameMode
    {
        ROUNDS,
        POINTS,
    }
    
    public MatchInfo.GameMode gameMode = GameMode.ROUNDS;
    
    public int roundsToWin = 2;
    public int stockLives = 4;
    
    [HideInInspector]
    public int playersPlaying = 2;
    public bool isVersus = true;

	/// <summary>
	/// Unsubscribing in OnDisable stops the static event from calling a disabled or destroyed
	/// component.
	/// </summary>
	void OnEnable()
	{
		GameManager.OnStageSceneStarted += HandleOnStageSceneStarted;
	}

	void OnDisable()
	{
		GameManager.OnStageSceneStarted -= HandleOnStageSceneStarted;
	}

	void HandleOnStageSceneStarted ()
	{
        if (GameManager.instance.is2v2 && !StoryManager.campaignMode) 
        {
            gameMode = GameMode.POINTS;
        } 
        else
        {
            gameMode = GameMode.ROUNDS;
        }
	}
}
