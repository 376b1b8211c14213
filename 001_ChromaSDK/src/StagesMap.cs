/*
 * Drives a scrolling stage map in a UI. The player's marker moves between arena points on the map
 * while the map background pans so that the target arena is brought into view. LerpMapFromTo works
 * out the background's end anchor, nudges it against the parent rect's edges, shows only the
 * target arena's visuals, and then plays a DOTween sequence that runs the marker tween and a
 * slightly delayed background tween together. Arena positions come from two sets of
 * RectTransforms: map-local points for the marker and canvas-level points for the background.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StagesMap : MonoBehaviour
{
    [Header("Map")]
    public Image mapBg;
    public RectTransform playerMarker;
    public RectTransform sacredTreeMapPos;
    public RectTransform snowMapPos;
    public RectTransform shipsMapPos;
    public RectTransform forestMapPos;

    [Space]
    public RectTransform sacredTreeGlobalPos;
    public RectTransform snowGlobalPos;
    public RectTransform shipsGlobalPos;
    public RectTransform forestGlobalPos;

    [Space]
    public CanvasGroup sacredTreeVisuals;
    public CanvasGroup snowVisuals;
    public CanvasGroup shipsVisuals;
    public CanvasGroup forestVisuals;

    [Header("Characters")]
    public Image playerImage;
    public Sprite[] charPortraits;

    /// <summary>
    /// lastArena is read by LerpMapTo as its start arena.
    /// </summary>
    StageInfo.Arenas lastArena;
   
    [Header("Map Animation")]
    [Space]
    public float markerTravelTime = 1.8f;
    public Ease markerEase = Ease.OutCubic;

    [Space]
    public float mapTravelTime = 1.8f;
    public float mapTravelDelay = 0.2f;
    public Ease mapEase = Ease.OutCubic;

    void Awake()
    {
        // The portrait index is the int value of player 1's selectedCharacter, so charPortraits
        // must be ordered to match that enum.
        if(StoryManager.Instance.isCampaign == true)
        {
            playerImage.enabled = true;
            playerImage.sprite = charPortraits[(int)GameManager.instance.player1.selectedCharacter];
        }
        else
        {
            playerImage.enabled = false;
        }
    }

    /// <summary>
    /// Returns 2*size - endPos, mirroring the point around (320, 180); for example endPos (400,
    /// 250) gives offset (80, 70), negated to (-80, -70), so the anchor is (240, 110).
    /// </summary>
    void MoveMapToPoint(Vector2 endPos)
    {
        var size = new Vector2(320, 180);
        var offset = endPos - size;
        offset = -offset;
        var newAnchor = size + offset;

        mapBg.rectTransform.anchoredPosition = newAnchor;
    }

    static Action wb;
    public void LerpMapTo(int arenaIndex)
    {
        var arena = GetArenaFromIndex(arenaIndex);

        // With moveAtStart false, the start arena is not read, and the move begins from the
        // current marker and background positions.
        LerpMapFromTo(lastArena, arena, false, ()=> { });
    }

    public void LerpMapFromTo(StageInfo.Arenas startArena, StageInfo.Arenas endArena, bool moveAtStart, Action callback)
    {
        // Without moveAtStart, the start point is this map object's own anchored position, not an
        // arena position.
        var startPos = moveAtStart ? GetGlobalArenaPosForArena(startArena) : ((RectTransform)transform).anchoredPosition;
        var endPos = GetGlobalArenaPosForArena(endArena);

        if (moveAtStart)
        {
            MoveMapToPoint(startPos);
            playerMarker.anchoredPosition = GetLocalArenaPosForArena(startArena);
        }

        var size = new Vector2(320, 180);

        // When start and end are within 5 units, the start becomes the (320, 180) centre;
        // finalPoint below still works out to endPos.
        if(Vector2.Distance(startPos, endPos) < 5)
        {
            startPos = size;
        }

        var startAnchor = mapBg.rectTransform.anchoredPosition;

        var offset = endPos - startPos;

        var finalPoint = startPos + offset;

        // As in MoveMapToPoint, boundedEndPos comes out as 2*size - endPos.
        var outOfBoundsOffset = finalPoint - size;
        outOfBoundsOffset = -outOfBoundsOffset;

        var boundedEndPos = size + outOfBoundsOffset;

        var extraDir = boundedEndPos - mapBg.rectTransform.anchoredPosition;


        // These are the background's edges after the planned shift, found by treating its position
        // as its centre plus or minus half its size.
        var leftCheck = mapBg.rectTransform.position.x - (mapBg.rectTransform.rect.size.x * 0.5f) + extraDir.x;
        var rightCheck = mapBg.rectTransform.position.x + (mapBg.rectTransform.rect.size.x * 0.5f) + extraDir.x;
        var topCheck = mapBg.rectTransform.position.y + (mapBg.rectTransform.rect.size.y * 0.5f) + extraDir.y;
        var botCheck = mapBg.rectTransform.position.y - (mapBg.rectTransform.rect.size.y * 0.5f) + extraDir.y;

        var parentRT = mapBg.rectTransform.parent.GetComponent<RectTransform>();

        var parentLeftCheck = parentRT.position.x - (parentRT.rect.size.x * 0.5f);
        var parentRightCheck = parentRT.position.x + (parentRT.rect.size.x * 0.5f);
        var parentTopCheck = parentRT.position.y + (parentRT.rect.size.y * 0.5f);
        var parentBotCheck = parentRT.position.y - (parentRT.rect.size.y * 0.5f);


        var correctiveDir = Vector2.zero;

        // Only one horizontal and one vertical correction is applied. For example, parentLeft 0
        // and shifted left edge 20 give delta -20, which the 1.05 factor below turns into -21.
        if(parentLeftCheck < leftCheck)
        {
            var delta = parentLeftCheck - leftCheck;

            correctiveDir.x = delta;
        }
        else if (parentRightCheck > rightCheck)
        {
            var delta = parentRightCheck - rightCheck;

            correctiveDir.x = delta;
        }


        if (parentTopCheck > topCheck)
        {
            var delta = parentTopCheck - topCheck;

            correctiveDir.y = delta;
        }
        else if (parentBotCheck < botCheck)
        {
            var delta = parentBotCheck - botCheck;

            correctiveDir.y = delta;
        }


        // The 5% extra pushes the background a little past the parent's edge rather than stopping
        // exactly on it.
        correctiveDir *= 1.05f;

        boundedEndPos += correctiveDir;


        var sMarkerPos = playerMarker.anchoredPosition;
        var eMarkerPos = GetLocalArenaPosForArena(endArena);

        // Arena visuals switch at once, when the tweens start, not when they end.
        ToggleVisuals(endArena);

        var seq = DOTween.Sequence();

        // The marker tween starts at time 0. The background tween is inserted at mapTravelDelay,
        // so with the defaults it runs from 0.2 s to 2.0 s, and OnComplete fires after both have
        // ended.
        seq.Append(playerMarker.DOAnchorPos(eMarkerPos, markerTravelTime).SetEase(markerEase))
            .Insert(mapTravelDelay, mapBg.rectTransform.DOAnchorPos(boundedEndPos, mapTravelTime).SetEase(mapEase))
            .OnComplete( ()=> {
                if(callback != null)
                {
                    callback();
                }
                }
            );
    }
    
    void ToggleVisuals(StageInfo.Arenas arena)
    {
        // Every overlay is hidden first, so at most one is visible; an arena not listed below
        // leaves all of them hidden.
        sacredTreeVisuals.alpha = 0;
        snowVisuals.alpha = 0;
        shipsVisuals.alpha = 0;
        forestVisuals.alpha = 0;

        switch (arena)
        {
            case StageInfo.Arenas.SACRED_TREE:
                sacredTreeVisuals.alpha = 1;
                break;
            case StageInfo.Arenas.SNOW:
                snowVisuals.alpha = 1;
                break;
            case StageInfo.Arenas.SHIPS:
                shipsVisuals.alpha = 1;
                break;
            case StageInfo.Arenas.FOREST:
                forestVisuals.alpha = 1;
                break;
            default:
                break;
        }
    }

    StageInfo.Arenas GetArenaFromIndex(int index)
    {
        switch (index)
        {
            case 0:
                return StageInfo.Arenas.SACRED_TREE;
            case 1:
                return StageInfo.Arenas.SNOW;
            case 2:
                return StageInfo.Arenas.SHIPS;
            case 3:
                return StageInfo.Arenas.FOREST;
            // Any index outside 0 to 3 falls back to SACRED_TREE.
            default:
                return StageInfo.Arenas.SACRED_TREE;
        }
    }

    /// <summary>
    /// These are the canvas-level points used to place the background, as opposed to the map-local
    /// marker points returned by GetLocalArenaPosForArena.
    /// </summary>
    Vector2 GetGlobalArenaPosForArena(StageInfo.Arenas arena)
    {
        RectTransform rt;
        switch (arena)
        {
            case StageInfo.Arenas.SACRED_TREE: rt = sacredTreeGlobalPos; break;
            case StageInfo.Arenas.SNOW: rt = snowGlobalPos; break;
            case StageInfo.Arenas.SHIPS: rt = shipsGlobalPos; break;
            case StageInfo.Arenas.FOREST: rt = forestGlobalPos; break;
            default: rt = new RectTransform(); break;
        }

        return rt.GetPosition(CoordinateSystem.AsChildOfCanvas, true);
    }
    Vector2 GetLocalArenaPosForArena(StageInfo.Arenas arena)
    {
        RectTransform rt;
        switch (arena)
        {
            case StageInfo.Arenas.SACRED_TREE: rt = sacredTreeMapPos; break;
            case StageInfo.Arenas.SNOW: rt = snowMapPos; break;
            case StageInfo.Arenas.SHIPS: rt = shipsMapPos; break;
            case StageInfo.Arenas.FOREST: rt = forestMapPos; break;
            default: rt = new RectTransform(); break;
        }

        // The map point's anchoredPosition is used directly, in the same space as playerMarker's
        // anchoredPosition.
        return rt.anchoredPosition;
    }
}
