/*
 * Recycling list or grid on a ScrollRect that keeps cell objects only for data rows near the
 * viewport, plus one spare row on each side. As the user scrolls, it rebinds those cells to other
 * data items. A subclass supplies DataBind, which fills a T cell from a K item, and
 * GetCellForDataIndex, which finds the cell now showing an index. SetData runs Initialize once,
 * then sizes the content and binds the first window of cells. HandleScrollChanged later moves
 * cells between that window and a reusable stack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(ScrollRect))]
public abstract class FPScrollView<T, K> : MonoBehaviour where T : MonoBehaviour
{

    public GameObject cellPrefab;
    ScrollRect scroll;
    RectTransform content;
    RectTransform vp;
    Vector2 cellSize;
    int cellsPerRow;
    int cellsPerColumn;
    public LayoutGroup cellContainer;
    int indexesToLoad;

    /// <summary>
    /// cells holds only cells bound to an index in the current window. Pooled cells leave it and
    /// return when rebound, and cellsInUse lists the bound data indexes.
    /// </summary>
    protected List<T> cells;
    List<int> cellsInUse = new List<int>();
    Stack<T> reusableCells = new Stack<T>();
    protected List<K> data;

    bool hasRunInit;
    int startIndex;
    int endIndex;

    public delegate void CellsChanged();
    public event CellsChanged OnCellsChanged;



    public abstract void DataBind(K data, T cell);
    public abstract T GetCellForDataIndex(int dataIndex);

    public virtual void SetData(List<K> _data)
    {
        data = _data;
        SetupInitialCells();
    }

    protected virtual void Initialize()
    {
        if (hasRunInit)
            return;

        scroll = GetComponent<ScrollRect>();
        content = scroll.content;
        vp = scroll.viewport;
        // cellContainer is expected to hold a GridLayoutGroup; without one the later layout maths
        // use the container's own padding and spacing.
        GridLayoutGroup grid = cellContainer.GetComponent<GridLayoutGroup>();

        if (grid != null)
        {
            cellSize = grid.cellSize;
            // Viewport 500, padding 20, cell 100 and spacing 20 give floor(480 / 110) = 4 cells
            // per row.
            float viewPortWidth = vp.rect.width - (grid.padding.left + grid.padding.right);
            float elementWidth = cellSize.x + (grid.spacing.x / 2);
            cellsPerRow = Mathf.FloorToInt(viewPortWidth / elementWidth);

            float viewportHeight = vp.rect.height - (grid.padding.top + grid.padding.bottom);
            float elementHeight = cellSize.y + (grid.spacing.y / 2);
            cellsPerColumn = Mathf.FloorToInt(viewportHeight / elementHeight);

            if (grid.constraint == GridLayoutGroup.Constraint.Flexible)
            {
            }
            else if(grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
            {
                cellsPerRow = grid.constraintCount;
            }
            else if(grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
            {
                cellsPerColumn = grid.constraintCount;
            }

        }
        else
        {
            cellsPerRow = 1;
            // Without a grid the view is a single column, and the cell size comes from a temporary
            // inactive copy of the prefab.
            GameObject go = Instantiate(cellPrefab);
            go.SetActive(false);
            cellSize = go.GetComponent<RectTransform>().sizeDelta;
            Destroy(go);
        }
        scroll.onValueChanged.AddListener(HandleScrollChanged);
        hasRunInit = true;
    }

    void SetupInitialCells()
    {
        Initialize();
        if (cells == null)
        {
            cells = new List<T>();
        }
        else
        {
            cellsInUse.Clear();
        }

        GridLayoutGroup grid = cellContainer.GetComponent<GridLayoutGroup>();
        // Rounds the row count up: 10 items at 4 per row make 2 full rows plus 1. The content
        // height then covers 3 rows plus vertical padding.
        int mod = data.Count % cellsPerRow > 0 ? 1 : 0;
        float cellHeight = (cellSize.y + GetSpacingY(grid)) * (Mathf.FloorToInt(data.Count / cellsPerRow) + mod);
        content.sizeDelta = new Vector2(content.sizeDelta.x, cellHeight + cellContainer.padding.top + cellContainer.padding.bottom);

        indexesToLoad = (cellsPerColumn * cellsPerRow);
        // With 4 per row and 3 visible rows this loads 12 + 8 = 20 indexes, capped at the data
        // count.
        indexesToLoad = Mathf.Clamp(indexesToLoad + (cellsPerRow * 2), 0, data.Count); //add a row before and after - this will be used like a 'void' to make it appear that there are more cells

        CalculateCurrentIndexes(scroll.normalizedPosition);

        int cellCount = 0;
        for (int i = startIndex; i < endIndex; i++)
        {
            GameObject go;
            T cell;
            // Cells from an earlier SetData are rebound first. New ones are made only when the
            // window needs more, and any surplus is destroyed below.
            if (cells.Count > cellCount)
            {
                go = cells[cellCount].gameObject;
                cell = go.GetComponent<T>();
            }
            else
            {
                go = Instantiate(cellPrefab, cellContainer.transform);
                cell = go.GetComponent<T>();
                cells.Add(cell);
            }
            K dataItem = data[i];
            DataBind(dataItem, cell);
            cellsInUse.Add(i);
            cellCount++;
        }

        int extraCells = cells.Count - cellCount;
        if (extraCells > 0)
        {
            for (int i = cellCount; i < cells.Count; i++)
            {
                Destroy(cells[i].gameObject);
            }
            if (cellCount <= cells.Count)
                cells.RemoveRange(cellCount, extraCells);
        }
    }

    void CalculateCurrentIndexes(Vector2 normalizedScrollPos)
    {
        GridLayoutGroup grid = cellContainer.GetComponent<GridLayoutGroup>();

        // normalizedPosition.y is 1 at the top, so this is the distance scrolled down in pixels.
        float pos = Mathf.Clamp((1 - normalizedScrollPos.y) * (content.rect.height - vp.rect.height), 0, content.rect.height);
        // Cell height 100, spacing 10, no top padding and 350 px scrolled give row 3, index 12 at
        // 4 per row, then 8 after stepping back a row. The window ends at start plus
        // indexesToLoad, never before indexesToLoad and never past the data.
        startIndex = (Mathf.FloorToInt((pos + cellContainer.padding.top) / (cellSize.y + GetSpacingY(grid))) * cellsPerRow);
        startIndex = Mathf.Clamp(startIndex - cellsPerRow, 0, data.Count); // -cellsPerRow is the void above, to create the effect that the void is a normal row.
        endIndex = Mathf.Clamp(startIndex + indexesToLoad, indexesToLoad, data.Count);
    }

    float GetSpacingY(GridLayoutGroup grid)
    {
        if (grid != null)
            return grid.spacing.y;
        VerticalLayoutGroup column = cellContainer as VerticalLayoutGroup;
        return column != null ? column.spacing : 0;
    }

    void HandleScrollChanged(Vector2 value)
    {

        int prevStart = startIndex;
        CalculateCurrentIndexes(value);

        // Cells whose index left the window go onto the reuse stack. GetCellForDataIndex must
        // still find them by their old index at this point.
        foreach (int i in cellsInUse)
        {
            if (i<startIndex || i > endIndex-1)
            {
                T cell = GetCellForDataIndex(i);
                if (cell != null)
                {
                    cells.Remove(cell);
                    reusableCells.Push(cell);
                }
                else
                {
                    Debug.LogError("couldn't retrieve cell to recycle");
                }
            }
        }
        cellsInUse.Clear();
        for (int i = startIndex; i < endIndex; i++)
        {
            T cell = GetCellForDataIndex(i);
            // An index with no cell gets a pooled one rebound to its data. If the pool is empty,
            // the index is logged and left unshown.
            if (cell == null)
            {
                if (reusableCells.Count > 0)
                {
                    cell = reusableCells.Pop();
                    DataBind(data[i], cell);
                    cells.Add(cell);
                    cellsInUse.Add(i);
                }
                else
                {
                    Debug.LogError("Out of reusable cells error - trying to retrieve index: " + i);
                }
            }
            else
            {
                cellsInUse.Add(i);
            }

            if (cell != null)
            {
                // Sibling order decides where the layout group draws each cell, keeping the window
                // in data order.
                cell.transform.SetSiblingIndex(i - startIndex);
            }
        }
        // Listeners hear only when the window's first index moves, not on every scroll event.
        if (prevStart != startIndex)
        {
            if (OnCellsChanged != null)
                OnCellsChanged();
        }
    }

    public void ResetScroll()
    {
        // (0,1) is the left and top end of the ScrollRect.
        scroll.normalizedPosition = new Vector2(0,1);
    }
}
