/*
 * Keeps one team's members, its match score and its ultimate meter. It clamps the score and the
 * meter to their limits and reports changes through static events that every TeamInfo shares, each
 * call passing the team it came from. Limits come from GameManager.instance.matchInfo, and the
 * opposing team is found through GameManager's team1 and team2, so both must exist before scores
 * or lives are read.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamInfo
{
    public enum UltimatePointsType { RESET, NEAR_MISS, BLOCK, HIT, HIT_CHARGE, GET_HIT, GET_HIT_CHARGE, ON_DEFENSE, PARTIAL}

    #region Cache Items
    public List<PlayerInfo> members;

    public int teamNumber = 1;

    public int ties = 0;

    int _stockLives = 0;
    int _currentPoints = 0;
    [HideInInspector]
    public bool lastRoundWon;

    public int ultimateMaxValue = 100;
    public int ultimatePointsPerAction = 5;
    int _currentUltimate = 0;
    int _currentUltimatePercent = 0;
    #endregion

    #region Events
    public delegate void PointsChanged(int pointsToWin, TeamInfo team);
    public delegate void UltimateChanged(int currentUltimate, int maxUltimateValue, int ultimateGainer, TeamInfo team, UltimatePointsType type, PlayerInfo player);
    public static event PointsChanged OnPointsChanged;
    public static event UltimateChanged OnUltimateChanged;
    #endregion

    #region Constructors
    public TeamInfo(int tNumb)
    {
        teamNumber = tNumb;
        members = new List<PlayerInfo>();
    }
    #endregion

    #region Members
    public void AddMember(PlayerInfo player)
    {      
        // Members are matched by ==, and a duplicate is logged as an error and not added.
        if (members.Find((PlayerInfo pInfo) => pInfo == player) == null)
        {
            members.Add(player);
        }
        else
        {
           Debug.LogError("PlayerInfo already in the team!");
        }
    }

    public void RemoveMember(PlayerInfo player)
    {
        members.Remove(player);
    }

    /// <summary>
    /// Keeps only members whose playerNumber is 1 and removes every other member.
    /// </summary>
    public void ClearMembers()
    {
        members.RemoveAll(x => x.playerNumber != 1);
    }
    #endregion

    #region Others
    
    public TeamInfo GetOtherTeam()
    {
        // Any team that is not team1 gets team1 back.
        return this == GameManager.instance.team1 ? GameManager.instance.team2 : GameManager.instance.team1;
    }
    #endregion

    #region Stock Lives

    public int stockLives
    {
        get
        {
            // Lives left are the match's stock minus the opposing team's points: with stock 5 and
            // 2 opposing points, 3 remain.
            return GameManager.instance.matchInfo.stockLives - GetOtherTeam().CurrentPoints;
        }
    }
    #endregion

    #region Ultimate Points
    
    public int CurrentPoints
    {
        get
        {
            return _currentPoints;
        }
        private set
        {
            var mi = GameManager.instance.matchInfo;
            // In ROUNDS mode the cap is roundsToWin, otherwise stockLives. For example, 2 + 5 with
            // roundsToWin 3 is stored as 3.
            int max = mi.gameMode == MatchInfo.GameMode.ROUNDS ? mi.roundsToWin : mi.stockLives;
            _currentPoints = Mathf.Clamp(value, 0, max);
        }
    }

    public int CurrentUltimate
    {
        get
        {
            return _currentUltimate;
        }
        private set
        {
            _currentUltimate = Mathf.Clamp(value, 0, ultimateMaxValue);
        }
    }

    public int CurrentUltimatePercent
    {
        get
        {
            // Integer division truncates: 37 of 150 gives 24 percent.
            return _currentUltimate * 100 / ultimateMaxValue;
        }
        private set
        {
            _currentUltimate = value * ultimateMaxValue / 100;
        }
    }

    public void AddUltimatePoints( PlayerInfo player, UltimatePointsType type, int enforcedValue = -1)
    {
        int before = CurrentUltimate;
        // Only -1, or any other negative value, selects ultimatePointsPerAction, while 0 adds
        // nothing. The gain reported to listeners is the change after clamping: 98 of 100 plus 5
        // reports a gain of 2.
        CurrentUltimate += enforcedValue >= 0 ? enforcedValue : ultimatePointsPerAction;

        if (OnUltimateChanged != null)
            OnUltimateChanged(CurrentUltimate, ultimateMaxValue, CurrentUltimate - before, this, type, player);
    }

    public void ResetUltimatePoints()
    {
        CurrentUltimate = 0;

        if (OnUltimateChanged != null)
            OnUltimateChanged(CurrentUltimate, ultimateMaxValue, 0, this, UltimatePointsType.RESET, null);
    }
    #endregion

    #region Score Points

    public void AddScorePoints(int pointsToAdd)
    {
        int max = 0;

        // This cap depends on how many players are playing, not on the game mode that the
        // CurrentPoints setter checks. Listeners receive it as pointsToWin.
        if (GameManager.instance.PlayersPlaying.Count > 2)
        {
            max = GameManager.instance.matchInfo.stockLives;
        }
        else
        {
            max = GameManager.instance.matchInfo.roundsToWin;
        }

        // A positive add at the cap returns before the event fires, while subtracting points still
        // goes through.
        if (pointsToAdd > 0 && CurrentPoints == max)
                return;

        CurrentPoints += pointsToAdd;

        if (OnPointsChanged != null)
            OnPointsChanged(max, this);

    }

    public bool DidTeamWin()
    {
        int max = 0;

        if (GameManager.instance.matchInfo.gameMode != MatchInfo.GameMode.ROUNDS)
        {
            max = GameManager.instance.matchInfo.stockLives;
        }
        else
        {
            max = GameManager.instance.matchInfo.roundsToWin;
        }

        // The team wins once its score reaches the setter's mode-based cap, for example 3 of
        // roundsToWin 3.
        return CurrentPoints >= max;
    }

    public bool DidTeamWinRound()
    {
        // The flag is only read here, and nothing in this class sets it.
        return lastRoundWon;
    }

    public void ResetScorePoints()
    {
        // Points go to 0 before listeners are told, so handlers see the cleared score.
        ties = 0;
        CurrentPoints = 0;

        int max = 0;

        if (GameManager.instance.PlayersPlaying.Count > 2)
        {
            max = GameManager.instance.matchInfo.stockLives;
        }
        else
        {
            max = GameManager.instance.matchInfo.roundsToWin;
        }

        if (OnPointsChanged != null)
            OnPointsChanged(max, this);

    }
    #endregion
}
