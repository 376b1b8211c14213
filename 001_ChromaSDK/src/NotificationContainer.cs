/*
 * Stacks notification cells in a column and adds them one at a time. AddCellWithNotification
 * queues an AddCellCR coroutine and starts it only when the queue was empty. Each run instantiates
 * a cell, waits a frame for layout, grows the container, pushes existing cells up and fades them
 * by height. It then parents and shows the new cell and starts the next queued run. Update fades
 * out and destroys cells five seconds after they were added; cells and cellsAddTime are parallel
 * lists appended together.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class NotificationContainer : MonoBehaviour
{
    public GameObject cellPrefabLeft;
    public GameObject cellPrefabRight;

    /// <summary>
    /// Cells start fading once their y rises above the first value, and reach zero opacity a
    /// further heightToBeAtZeroOpacity higher, so at y = 180 with the defaults.
    /// </summary>
    public float heightToStartLosingOpacity = 60;
    public float heightToBeAtZeroOpacity = 120;
    
    private RectTransform _rectTransf;
    private RectTransform rectTransf
    {
        get 
        {
            if(_rectTransf == null)
            {
                _rectTransf = GetComponent<RectTransform>();
            }
            return _rectTransf;
        }
    }
    
    private List<NotificationCell> cells = new List<NotificationCell>();
    private List<float> cellsAddTime = new List<float>();

    void Update()
    {
        // Walks backwards so RemoveAt does not shift indices not yet visited; each removed cell
        // fades its CanvasGroup over 0.2 s and is destroyed afterwards.
        for (int i = cellsAddTime.Count - 1; i >= 0; i--)
        {
            float time = Time.time - cellsAddTime[i];
            if (time > 5)
            {
                NotificationCell cell = cells[i];
                cells.RemoveAt(i);
                cell.GetComponent<CanvasGroup>()
                    .DOFade(0f, 0.2f)
                    .OnComplete(() => Destroy(cell.gameObject));
            }
        }

        // Drops the matching timestamps by the same five-second rule, which keeps cellsAddTime
        // aligned with cells because both are kept in add order.
        cellsAddTime.RemoveAll(elem => Time.time - elem > 5);
    }

    Queue<IEnumerator> queuedNotificationCalls = new Queue<IEnumerator>();
    public void AddCellWithNotification(string message, int side, NotificationManager.NotificationType type, Sprite[] auxiliaryImage = null, Sprite playerPortrait = null, int frameRate = 30)
    {
        IEnumerator newFunc = AddCellCR(message, side, type, auxiliaryImage, playerPortrait, frameRate);
        queuedNotificationCalls.Enqueue(newFunc);
        // Count is 1 only when nothing was running; a run already in progress starts the next one
        // itself when it finishes.
        if(queuedNotificationCalls.Count == 1)
        {
            StartCoroutine(newFunc);
        }
    }

    private IEnumerator AddCellCR(string message, int side, NotificationManager.NotificationType type, Sprite[] auxiliaryImage = null, Sprite playerPortrait = null, int frameRate = 30)
    {
        GameObject prefabToUse = side == 0 ? cellPrefabLeft : cellPrefabRight;
        // Spawned far off-screen and unparented, so it sits out of view while it is set up and
        // laid out.
        GameObject cellObj = Instantiate(prefabToUse, new Vector3(-500, -2000, 0), Quaternion.identity);
        NotificationCell cell = cellObj.GetComponent<NotificationCell>();
        // Content starts 250 units toward its side (left for side 0, right otherwise), and
        // ShowCell slides it back to 0.
        cell.contentRect.anchoredPosition =
            side == 0 ? new Vector2(-250, cell.contentRect.anchoredPosition.y) : new Vector2(250, cell.contentRect.anchoredPosition.y);
        
        cell.SetupMessage(message, side, type, auxiliaryImage, playerPortrait, frameRate);

        // Waiting a frame lets the text layout compute preferredHeight before it is read.
        yield return null;
        
        float animDuration = 0.15f;
        Ease animEase = Ease.OutCubic;
        
        float newCellHeight = cell.notifText.preferredHeight;
        // An image-only cell has no text height, so the auxiliary element's height is used
        // instead.
        if(newCellHeight == 0 && auxiliaryImage != null)
        {
            if(auxiliaryImage.Length > 1)
            {
                newCellHeight = cell.auxiliaryAnimation.GetComponent<RectTransform>().sizeDelta.y;
            }
            else
            {
                newCellHeight = cell.auxiliaryImage.GetComponent<RectTransform>().sizeDelta.y;
            }
        }

        // The extra margin shrinks as cells get taller. A height of 22 gives 16 − 1 × 2.5 = 13.5,
        // so 35.5; 66 gives 16 − 3 × 2.5 = 8.5, so 74.5; from 220 up the factor caps at 10 and the
        // margin is −9.
        float marginsToCellHeight = 16 - Mathf.Clamp(newCellHeight / 22f, 1, 10) * 2.5f;
        newCellHeight += marginsToCellHeight;
        rectTransf.sizeDelta = new Vector2(rectTransf.sizeDelta.x, rectTransf.sizeDelta.y + newCellHeight);

        // Every existing cell is pushed up by the new height over 0.15 s, which frees the slot at
        // y = 0.
        foreach(NotificationCell elem in cells)
        {
            elem.rectTransf
                .DOAnchorPos(new Vector2(elem.rectTransf.anchoredPosition.x, elem.rectTransf.anchoredPosition.y + newCellHeight), animDuration)
                .SetEase(animEase);
        }

        float updateAlphasDuration = animDuration;

        // While the push runs, each frame recomputes every cell's alpha from its current y. At y =
        // 120, (120 − 60) / 120 = 0.5 gives alpha 0.5; at 180 or above alpha is 0; at or below 60
        // it stays almost 1.
        while(updateAlphasDuration > 0)
        {
            updateAlphasDuration -= Time.deltaTime;
            foreach(NotificationCell elem in cells)
            {
                RectTransform rect = elem.GetComponent<RectTransform>();

                float curve = Mathf.Clamp(rect.anchoredPosition.y - heightToStartLosingOpacity, 0.01f, 500) / heightToBeAtZeroOpacity;
                float newAlpha = Mathf.Max(0f, 1 - curve);
                
                elem.GetComponent<CanvasGroup>()
                        .DOFade(newAlpha, 0.05f);
            }
            yield return null;
        }

        // Parented with worldPositionStays false and placed in the bottom slot only after the
        // others have moved.
        cell.rectTransf.SetParent(transform, false);
        cell.rectTransf.anchoredPosition = new Vector2(0, 0);
        cell.ShowCell();
        
        yield return new WaitForSeconds(0.15f);

        // The cell joins cells only after its own show delay, so its own push never moved it.
        // Dequeue removes this finished run, and Peek starts the next run without removing it.
        cells.Add(cell);
        cellsAddTime.Add(Time.time);
        queuedNotificationCalls.Dequeue();
        
        if(queuedNotificationCalls.Count > 0)
        {
            StartCoroutine(queuedNotificationCalls.Peek());
        }
    }
}
