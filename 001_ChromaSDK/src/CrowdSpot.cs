/*
 * Holds one crowd position. It spawns a single member there, mirrored and depth-sorted for its
 * team, and optionally labels it with a user name. It can also launch a cheer or boo projectile
 * toward a random throw spot on its team's side, drawing the targets and prefabs from the Twitch
 * interaction settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[ExecuteInEditMode]
public class CrowdSpot : MonoBehaviour
{
    /// <summary>
    /// The body is sorted at drawOrder and every child one below it, so the children render behind
    /// the body.
    /// </summary>
    public int drawOrder;
    public int team;

    public Color debugColor;

    private TextMeshProUGUI twitchUserNameLabel;
    public string twitchUserName;

    /// <summary>
    /// Cleared by SpawnCrowdMember. CrowdManager treats spots that are still true as free.
    /// </summary>
    [HideInInspector]
    public bool isAvailable = true;

    public void SpawnCrowdMember(GameObject memberPrefab, string _twitchUserName = "")
    {
        GameObject go = Instantiate(memberPrefab, this.transform);
        go.transform.localPosition = Vector3.zero;
        // Team 1 keeps its scale, and any other team is mirrored horizontally.
        go.transform.localScale = new Vector3(team == 1 ? 1 : -1, 1, 1);

        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        sr.sortingOrder = drawOrder;

        CrowdMember member = go.GetComponent<CrowdMember>();
        member.team = this.team;

        // Set Character Sprites
        go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.y);
        // Position z has just been set to the world y for depth. Every direct child must have a
        // SpriteRenderer, because the lookup result is used without a check.
        foreach (Transform childTransform in go.transform)
        {
            SpriteRenderer childSr = childTransform.GetComponent<SpriteRenderer>();
            childSr.sortingOrder = drawOrder - 1;
        }

        // Display UserName
        if (_twitchUserName != string.Empty)
        {
            // The label canvas sits 50 units above the spot. Storing the name lets CrowdManager
            // find this spot for later actions.
            GameObject nameCanvas = Instantiate(WelneBex.Twitch.instance.twitchInteraction.twitchUserNameCanvasPrefab, this.transform);
            nameCanvas.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 50,
            this.transform.position.z);
            twitchUserName = _twitchUserName;
            twitchUserNameLabel = nameCanvas.GetComponentInChildren<TextMeshProUGUI>();
            twitchUserNameLabel.text = _twitchUserName;
        }

        isAvailable = false;
    }

    public void ThrowDebug()
    {
        // Random.Range(0, 2) excludes 2, so it returns 0 or 1, giving an even boo or cheer choice.
        int cheerBoo = Random.Range(0, 2);
        TwitchInteraction.TwitchCrowdAction action = cheerBoo == 0 ? TwitchInteraction.TwitchCrowdAction.BOO : TwitchInteraction.TwitchCrowdAction.CHEER;

        ThrowThrowable(action);
    }

    public void ThrowThrowable(TwitchInteraction.TwitchCrowdAction action)
    {
        // Get All Valid Spots
        List<Transform> validSpots = team == 1 ? WelneBex.Twitch.instance.twitchInteraction.twitchArenaObjects.team1ThrowSpots : WelneBex.Twitch.instance.twitchInteraction.twitchArenaObjects.team2ThrowSpots;

        // Picks a target from its own team's throw spots. The projectile starts 25 units above the
        // spot, and the last argument has a random negative y.
        Transform spotToUse = validSpots[Random.Range(0, validSpots.Count)];

        List<GameObject> prefabs = action == TwitchInteraction.TwitchCrowdAction.CHEER ? WelneBex.Twitch.instance.twitchInteraction.cheerPrefabs : WelneBex.Twitch.instance.twitchInteraction.booPrefabs;

        GameObject prefab = prefabs[Random.Range(0, prefabs.Count)];
        
        GameObject throwable = Instantiate(prefab, new Vector3(this.transform.position.x, this.transform.position.y + 25,
        this.transform.position.z), Quaternion.identity);
        throwable.GetComponent<TwitchThrowable>().ShootProjectile(new Vector3(this.transform.position.x, this.transform.position.y + 25,
        this.transform.position.z), spotToUse.position, new Vector3(0, Random.Range(-2, -10), 0));
    }
}
