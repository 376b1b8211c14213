/*
 * Tracks a hype value from 0 to 350 for each of two teams, raises it from the static block, damage
 * and death events of Character, and lets it decay every frame. Update maps each team's hype to a
 * looping crowd tier (idle, low, medium or high) and plays it panned to that team's side through
 * SoundManager. Random cheer, boo and anticipation one-shots are mixed in. When a level loads,
 * CreateCrowd copies the stage's crowd spots under the two holders and fills them with random
 * crowd members. When the lobby starts, those copies are destroyed. Free spots can later be given
 * to named users, who can then throw cheer or boo objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrowdManager : MonoBehaviour
{
    public Transform crowdSpotsLeftHolder;
    public Transform crowdSpotsRightHolder;
    /// <summary>
    /// Spawned copies of the stage's template spots, one list per side. These are null until
    /// CreateCrowd first runs and are emptied again by HandleOnLobbySceneStarted.
    /// </summary>
    private List<CrowdSpot> team1CrowdSpots;
    private List<CrowdSpot> team2CrowdSpots;
    /// <summary>
    /// Backing fields for the clamped properties. Adding 50 to 340 stores 350, and subtracting past
    /// zero stops at 0, so hype always stays in [0, 350].
    /// </summary>
    private float _team1Hype, _team2Hype;
    public float team1Hype
    {
        get
        {
            return _team1Hype;
        }
        set
        {
            _team1Hype = Mathf.Clamp(value, 0, 350);
        }
    }
    public float team2Hype
    {
        get
        {
            return _team2Hype;
        }
        set
        {
            _team2Hype = Mathf.Clamp(value, 0, 350);
        }
    }
    /// <summary>
    /// Every spawn picks a random entry of commonCharacters with Random.Range(0, Length), so that
    /// array needs at least one element.
    /// </summary>
    public CrowdCharacters crowdCharacters;

    [System.Serializable]
    public struct CrowdSounds
    {
        public AudioClip idle;
        public AudioClip low;
        public AudioClip medium;
        public AudioClip high;
    }
    [Space]
    [Header("Sound")]
    public AudioSource leftCrowdSource;
    public AudioSource rightCrowdSource;

    /// <summary>
    /// The four loops of each side are chosen in Update from that side's hype; left uses
    /// leftCrowdSource's side and right the other.
    /// </summary>
    public CrowdSounds leftCrowd;
    public CrowdSounds rightCrowd;

    /// <summary>
    /// One-shot pools handed to RandomizeSfx, which picks one clip per call.
    /// </summary>
    public AudioClip[] booSounds;
    public AudioClip[] positiveSounds;
    public AudioClip[] anticipationSounds;

    [Space]
    [Header("Hype Values")]
    public float hypeDecayRate = 5.0f;
    public float onBlockHype = 50;
    public float onDamageDoneHype = 30.0f;
    public float onDeathDoneHype = 80;
    public float valueToCheerAt = 50;
    public float crowdVolume = 0.75f;
    public float reactionsVolume = 1.0f;

    /// <summary>
    /// Tier loops sit at -0.6 (left, team 1) or +0.6 (right, team 2). Reaction one-shots use the
    /// full -1 or +1 instead.
    /// </summary>
    private float panValue = 0.6f;

    #region Engine Hooks
    /// <summary>
    /// Hooks the hype handlers and the crowd-lifetime handlers onto static events of Character,
    /// StageInfo and GameManager.
    /// </summary>
    private void OnEnable()
    {
        Character.OnCharBlocked += HandleOnCharBlocked;
        Character.OnDamageTaken += HandleOnDamageTaken;
        Character.OnDeath += HandleOnDeath;
        StageInfo.OnLevelLoaded += HandleOnLevelLoaded;
        GameManager.OnStageSceneRestarted += HandleOnStageSceneRestarted;
        GameManager.OnLobbySceneStarted += HandleOnLobbySceneStarted;
    }

    private void OnDisable()
    {
        Character.OnCharBlocked -= HandleOnCharBlocked;
        Character.OnDamageTaken -= HandleOnDamageTaken;
        Character.OnDeath -= HandleOnDeath;
        StageInfo.OnLevelLoaded -= HandleOnLevelLoaded;
        GameManager.OnStageSceneRestarted -= HandleOnStageSceneRestarted;

        // Crowd loops are played through SoundManager rather than this object's own sources, so
        // they have to be stopped explicitly here.
        StopAllCrowdSounds();
    }

    /// <summary>
    /// Destroys the spawned spot copies and their children. The lists are then cleared, which lets
    /// the next CreateCrowd pass its Count &gt; 0 guard and build a fresh crowd.
    /// </summary>
    private void HandleOnLobbySceneStarted()
    {
        if (team1CrowdSpots != null)
        {
            foreach (CrowdSpot crowdSpot in team1CrowdSpots)
            {
                // The null test uses Unity's overloaded equality, so spots already destroyed with
                // their scene are skipped as well.
                if (crowdSpot == null)
                {
                    continue;
                }

                if (crowdSpot.gameObject != null)
                {
                    Destroy(crowdSpot.gameObject);
                }
            }
            team1CrowdSpots.Clear();
        }

        if (team2CrowdSpots != null)
        {
            foreach (CrowdSpot _crowdSpot in team2CrowdSpots)
            {
                if (_crowdSpot == null)
                {
                    continue;
                }
                if (_crowdSpot.gameObject != null)
                {
                    Destroy(_crowdSpot.gameObject);
                }
            }
            team2CrowdSpots.Clear();
        }

    }

    private void HandleOnLevelLoaded()
    {
        GenerateLocalCrowd();
    }

    private void HandleOnStageSceneRestarted()
    {
        // Both teams are drained at the same time by two independent coroutines.
        StartCoroutine(FastDropHype(1));
        StartCoroutine(FastDropHype(2));
    }

    /// <summary>
    /// Subtracts 50 per second until 200 in total has been taken, which is about four seconds. It
    /// counts its own subtractions rather than the hype, so it keeps running after the clamp holds
    /// hype at 0: a team at 120 hits 0 after about 2.4 s, and the loop still runs about 1.6 s more.
    /// </summary>
    private IEnumerator FastDropHype(int team)
    {
        float valueDecay = 200;

        while (valueDecay > 0)
        {
            float decayRate = 50 * Time.deltaTime;
            if (team == 1)
            {
                team1Hype -= decayRate;
            }
            else if (team == 2)
            {
                team2Hype -= decayRate;
            }

            valueDecay -= decayRate;
            yield return null;
        }
    }

    /// <summary>
    /// The blocking character's own team gains onBlockHype. A cheer plays when the first roll
    /// exceeds 0.70, a 30% chance. A boo plays only if that fails and a second, independent roll
    /// also exceeds 0.70, so 0.7 × 0.3 = 21% overall.
    /// </summary>
    private void HandleOnCharBlocked(Character character, Vector2 position, float damage, bool isCharged)
    {
        if (character.pInfo.team == 1)
        {
            team1Hype += onBlockHype;
        }
        else
        {
            team2Hype += onBlockHype;
        }

        float chanceToCheer = Random.Range(0f, 1f);
        float chanceToBoo = Random.Range(0f, 1f);

        if (chanceToCheer > 0.70f)
        {
            int otherTeam = character.pInfo.TeamInfo.GetOtherTeam().teamNumber;
            // Anticipation comes from the opposing side: -1 pans fully left when the other team is
            // team 1.
            RandomizeSfx(reactionsVolume, false, 0.9f, 1.1f, otherTeam == 1 ? -1 : 1,
    anticipationSounds);
        }
        else if (chanceToBoo > 0.70f)
        {
            int team = character.pInfo.team;
            RandomizeSfx(reactionsVolume, false, 0.9f, 1.1f, team == 1 ? -1 : 1,
    booSounds);
        }
    }

    private void HandleOnDamageTaken(Vector2 position, float damage, Character.HitType dmgType, bool isCharged, Vector2 speedAtImpact, bool isHeadshot,
        Character character, bool wasDefending, Weapon weapon, DamageType.Type type = DamageType.Type.NORMAL)
    {
        // Credits the team opposing the hit character. A charged hit doubles the gain, so 30
        // becomes 60.
        float dmgReceived = onDamageDoneHype * (isCharged ? 2 : 1);

        if (character.pInfo.team == 1)
        {

            team2Hype += dmgReceived;
        }
        else
        {
            team1Hype += dmgReceived;
        }

        float chanceToCheer = Random.Range(0f, 1f);
        float chanceToBoo = Random.Range(0f, 1f);

        // Same scheme as blocks with a 0.85 threshold: 15% positive, and 0.85 × 0.15 = 12.75% boo
        // from the hit character's own side.
        if (chanceToCheer > 0.85f)
        {
            int otherTeam = character.pInfo.TeamInfo.GetOtherTeam().teamNumber;

            RandomizeSfx(reactionsVolume, false, 0.9f, 1.1f, otherTeam == 1 ? -1 : 1,
    positiveSounds);
        }
        else if (chanceToBoo > 0.85f)
        {
            int team = character.pInfo.team;

            RandomizeSfx(reactionsVolume, false, 0.9f, 1.1f, team == 1 ? -1 : 1,
    booSounds);
        }

    }

    /// <summary>
    /// A death gives the opposing team onDeathDoneHype. For example, 100 + 80 = 180 moves it into
    /// the medium tier.
    /// </summary>
    private void HandleOnDeath(Character character, float timeToRevive)
    {
        if (character.pInfo.team == 1)
        {
            team2Hype += onDeathDoneHype;
        }
        else
        {
            team1Hype += onDeathDoneHype;
        }
    }



    #endregion

    #region Public Methods

    /// <summary>
    /// Runs as a coroutine because CreateCrowd yields. Stages with generateCrowd off get no crowd.
    /// </summary>
    public void GenerateLocalCrowd()
    {
        if (GameManager.instance.stageInfo.generateCrowd)
        {
            StartCoroutine(CreateCrowd());
        }
    }

    private IEnumerator CreateCrowd()
    {
        // Waits one frame before reading the loaded stage's ArenaEvents.
        yield return null;
        // Skips building when team 1 already has spots, so a repeated level-load event does not
        // stack a second crowd.
        if (team1CrowdSpots != null && team1CrowdSpots.Count > 0)
        {
            yield break;
        }

        float chanceToCreateCrowd = 1.0f;
        // Online play with the Twitch state ONLINE fills only about 15% of spots. The rest stay
        // available for GenerateTwitchCrowdUser.
        if (GameManager.instance.isOnlinePlay && WelneBex.Twitch.instance.state == WelneBex.Twitch.TwitchState.ONLINE)
        {
            chanceToCreateCrowd = 0.15f;
        }

        // The current stage must carry an ArenaEvents component; its lists act as templates.
        List<CrowdSpot> leftSpotsTemp = GameManager.instance.stageInfo.currentLoadedStage.GetComponent<ArenaEvents>().team1CrowdSpots;
        team1CrowdSpots = new List<CrowdSpot>();
        foreach (CrowdSpot crowdSpot in leftSpotsTemp)
        {
            // Copies are parented to the holder, so the stage's template spots stay untouched and
            // only the copies are destroyed in the lobby.
            CrowdSpot go = Instantiate(crowdSpot, crowdSpotsLeftHolder);
            team1CrowdSpots.Add(go);
        }

        foreach (CrowdSpot crowdSpot in team1CrowdSpots)
        {

            // Random.Range(float, float) can return its maximum but never exceeds it, so with a
            // chance of 1.0 every spot is filled.
            if (Random.Range(0f, 1f) > chanceToCreateCrowd)
            {
                continue;
            }

            GameObject memberToSpawn = crowdCharacters.commonCharacters[Random.Range(0, crowdCharacters.commonCharacters.Length)].prefab;
            crowdSpot.SpawnCrowdMember(memberToSpawn);
        }

        List<CrowdSpot> rightSpotsTemp = GameManager.instance.stageInfo.currentLoadedStage.GetComponent<ArenaEvents>().team2CrowdSpots;
        team2CrowdSpots = new List<CrowdSpot>();
        foreach (CrowdSpot crowdSpot in rightSpotsTemp)
        {
            CrowdSpot go = Instantiate(crowdSpot, crowdSpotsRightHolder);
            team2CrowdSpots.Add(go);
        }

        foreach (CrowdSpot crowdSpot in team2CrowdSpots)
        {

            if (Random.Range(0f, 1f) > chanceToCreateCrowd)
            {
                continue;
            }
            GameObject memberToSpawn = crowdCharacters.commonCharacters[Random.Range(0, crowdCharacters.commonCharacters.Length)].prefab;
            crowdSpot.SpawnCrowdMember(memberToSpawn);
        }
    }

    public void GenerateOnlineCrowd()
    {

    }

    /// <summary>
    /// Picks team 1 or 2 (the int upper bound of Random.Range is exclusive). If that side has no
    /// free spot, any free spot on either side is used.
    /// </summary>
    public void GenerateTwitchCrowdUser(string userName)
    {
        int teamNumber = Random.Range(1, 3);

        List<CrowdSpot> possibleSpots = GetAllAvailableCrowdSpots(teamNumber);
        if (possibleSpots.Count == 0)
        {
            possibleSpots = GetAllAvailableCrowdSpots();
        }
        // If both sides have no free spot, possibleSpots is empty at this point.
        CrowdSpot spotToUse = possibleSpots[Random.Range(0, possibleSpots.Count)];
        GameObject memberToSpawn = crowdCharacters.commonCharacters[Random.Range(0, crowdCharacters.commonCharacters.Length)].prefab;
        // Passing the name marks the spot as taken and shows a label above it. GetCrowdSpotForUser
        // later finds the spot by that name.
        spotToUse.SpawnCrowdMember(memberToSpawn, userName);
    }

    public void TwitchCrowdMemberAction(string userName, TwitchInteraction.TwitchCrowdAction action)
    {
        // The found spot is used directly; no match yields null.
        CrowdSpot crowdSpot = GetCrowdSpotForUser(userName);
        crowdSpot.ThrowThrowable(action);
    }

    #endregion

    #region Helper Methods
    /// <summary>
    /// Returns true at the first free spot on either side. It expects CreateCrowd to have built
    /// both lists.
    /// </summary>
    public bool CrowdSpotsAvailable()
    {
        foreach (CrowdSpot crowdSpot in team1CrowdSpots)
        {
            if (crowdSpot.isAvailable)
            {
                return true;
            }
        }

        foreach (CrowdSpot crowdSpot in team2CrowdSpots)
        {
            if (crowdSpot.isAvailable)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// teamToUse 0 returns both sides, with team 1 first; 1 or 2 returns that side only. Any other
    /// value gives an empty list.
    /// </summary>
    public List<CrowdSpot> GetAllAvailableCrowdSpots(int teamToUse = 0)
    {
        List<CrowdSpot> availableSpots = new List<CrowdSpot>();

        if (teamToUse == 0 || teamToUse == 1)
        {
            foreach (CrowdSpot crowdSpot in team1CrowdSpots)
            {
                if (crowdSpot.isAvailable)
                {
                    availableSpots.Add(crowdSpot);
                }
            }
        }

        if (teamToUse == 0 || teamToUse == 2)
        {
            foreach (CrowdSpot crowdSpot in team2CrowdSpots)
            {
                if (crowdSpot.isAvailable)
                {
                    availableSpots.Add(crowdSpot);
                }
            }
        }

        return availableSpots;
    }

    /// <summary>
    /// Scans every spot without stopping, so a later match wins and team 2 overrides team 1.
    /// Returns null when no spot carries the name.
    /// </summary>
    public CrowdSpot GetCrowdSpotForUser(string userName)
    {
        CrowdSpot foundSpot = null;
        foreach (CrowdSpot crowdSpot in team1CrowdSpots)
        {
            if (crowdSpot.twitchUserName == userName)
            {
                foundSpot = crowdSpot;
            }
        }

        foreach (CrowdSpot crowdSpot in team2CrowdSpots)
        {
            if (crowdSpot.twitchUserName == userName)
            {
                foundSpot = crowdSpot;
            }
        }

        return foundSpot;
    }

    /// <summary>
    /// Stops only the low, medium and high loops. The idle loop is never stopped here, so it keeps
    /// playing under every tier.
    /// </summary>
    private void StopLeftCrowdSounds()
    {
        if (SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.low))
        {
            SoundManager.instance.StopSfx(leftCrowd.low);
        }
        if (SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.medium))
        {
            SoundManager.instance.StopSfx(leftCrowd.medium);
        }
        if (SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.high))
        {
            SoundManager.instance.StopSfx(leftCrowd.high);
        }
    }

    private void StopRightCrowdSounds()
    {
        if (SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.low))
        {
            SoundManager.instance.StopSfx(rightCrowd.low);
        }
        if (SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.medium))
        {
            SoundManager.instance.StopSfx(rightCrowd.medium);
        }
        if (SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.high))
        {
            SoundManager.instance.StopSfx(rightCrowd.high);
        }
    }

    private void StopAllCrowdSounds()
    {
        StopLeftCrowdSounds();
        StopRightCrowdSounds();

        if (SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.idle))
        {
            SoundManager.instance.StopSfx(leftCrowd.idle);
        }

        if (SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.idle))
        {
            SoundManager.instance.StopSfx(rightCrowd.idle);
        }
    }

    #endregion
    /// <summary>
    /// Decays hype first, then updates each side's loop tier, then may add an anticipation
    /// one-shot.
    /// </summary>
    private void Update()
    {
        // Decay applies only while hype is positive, and the setter floors it at 0. At 5 per
        // second, dropping from 350 to below 250 takes 20 seconds.
        if (team1Hype > 0)
        {
            team1Hype -= hypeDecayRate * Time.deltaTime;
        }
        if (team2Hype > 0)
        {
            team2Hype -= hypeDecayRate * Time.deltaTime;
        }


        // Tier boundaries: below 50 idle, [50, 140) low, [140, 250) medium, 250 and above high. A
        // hype of 180 therefore selects medium.
        if (team1Hype < 50)
        {
            // Falling back under 50 stops the tiered loops while low is still playing. Idle is
            // then started at half volume if it is not already running.
            if (SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.low))
            {
                StopLeftCrowdSounds();
            }
            if (!SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.idle))
            {
                PlaySfxStereo(crowdVolume * 0.5f, leftCrowd.idle, -panValue, true);
            }
        }
        else if (team1Hype >= 50 && team1Hype < 140)
        {
            // Each tier acts only when its loop is not already playing, so a steady tier causes no
            // restarts. Stopping first keeps at most one tiered loop per side.
            if (!SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.low))
            {
                StopLeftCrowdSounds();
                PlaySfxStereo(crowdVolume, leftCrowd.low, -panValue, true);
            }
        }
        else if (team1Hype >= 140 && team1Hype < 250)
        {
            if (!SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.medium))
            {
                StopLeftCrowdSounds();
                PlaySfxStereo(crowdVolume, leftCrowd.medium, -panValue, true);
            }
        }
        else
        {
            if (!SoundManager.instance.IsLoopingSfxPlaying(leftCrowd.high))
            {
                StopLeftCrowdSounds();
                // The high loop plays at 75% of crowdVolume, and idle plays at 50%.
                PlaySfxStereo(crowdVolume * 0.75f, leftCrowd.high, -panValue, true);
            }
        }
        // -------------------------------------
        if (team2Hype < 50)
        {

            if (SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.low))
            {
                StopRightCrowdSounds();
            }

            if (!SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.idle))
            {
                // The right side mirrors the left branches, using +panValue.
                PlaySfxStereo(crowdVolume * 0.5f, rightCrowd.idle, panValue, true);
            }
        }
        else if (team2Hype >= 50 && team2Hype < 140)
        {
            if (!SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.low))
            {
                StopRightCrowdSounds();
                PlaySfxStereo(crowdVolume, rightCrowd.low, panValue, true);
            }
        }
        else if (team2Hype >= 140 && team2Hype < 250)
        {
            if (!SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.medium))
            {
                StopRightCrowdSounds();
                PlaySfxStereo(crowdVolume, rightCrowd.medium, panValue, true);
            }
        }
        else
        {

            if (!SoundManager.instance.IsLoopingSfxPlaying(rightCrowd.high))
            {
                StopRightCrowdSounds();
                PlaySfxStereo(crowdVolume * 0.75f, rightCrowd.high, panValue, true);
            }
        }

        // Anticipation
        {

            // Rolled every frame with a 50% chance. A clip is added only while StageManager's
            // slow-motion routine exists and no anticipation clip is already playing, centred at
            // pan 0 with fixed pitch 1.
            float rollToSeeIfPlayingAnticipation = Random.Range(0f, 1f);


            if (rollToSeeIfPlayingAnticipation > 0.5f && StageManager.instance.slowMoRoutine != null && SoundManager.instance.isSingleSfxPlaying(anticipationSounds) == false)
            {
                RandomizeSfx(reactionsVolume, false, 1.0f, 1.0f, 0f,
                    anticipationSounds);
            }

        }

    }

    /// <summary>
    /// Every crowd sound, including the Update loops through PlaySfxStereo, is muted on stages
    /// whose generateCrowd is off.
    /// </summary>
    public void RandomizeSfx(float volume, bool looped, float lowPitchVariation = 1, float highPitchVariation = 1, float panStereo = 0f, params AudioClip[] clips)
    {
        if (GameManager.instance.stageInfo.generateCrowd)
        {
            SoundManager.instance.RandomizeSfx(volume, looped, lowPitchVariation, highPitchVariation, panStereo, clips);
        }
    }

    public void PlaySfxStereo(float volume, AudioClip clip, float side, bool looped)
    {
        if (GameManager.instance.stageInfo.generateCrowd)
        {
            SoundManager.instance.PlaySfxStereo(volume, clip, side, looped);
        }
    }
}
