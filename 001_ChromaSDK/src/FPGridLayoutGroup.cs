/*
 * GridLayoutGroup variant that places each child by the gridCellIndex of its FPGridCell, not by
 * sibling order. Cells can therefore be reordered in the hierarchy without moving on screen. The
 * horizontal pass only sets anchors and size. The vertical pass, which the layout system runs
 * after it, works out column and row counts and positions children on both axes. RecalcLayout runs
 * both passes directly and then marks the layout dirty.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class FPGridLayoutGroup : GridLayoutGroup {

    public override void CalculateLayoutInputVertical()
    {
        base.CalculateLayoutInputVertical();
    }

    public override void SetLayoutHorizontal()
    {
        SetCellsAlongAxisHierarchyIndependent(0);
    }

    public override void SetLayoutVertical()
    {
        SetCellsAlongAxisHierarchyIndependent(1);
    }

    public void RecalcLayout()
    {
        SetLayoutHorizontal();
        SetLayoutVertical();
        SetDirty();
    }

    private void SetCellsAlongAxisHierarchyIndependent(int axis)
    {

        if (axis == 0)
        {
            for (int i = 0; i < rectChildren.Count; i++)
            {
                RectTransform rt = rectChildren[i];

                // Driven properties are shown read-only in the editor and are not saved as
                // hand-edited values.
                m_Tracker.Add(this, rt,
                    DrivenTransformProperties.Anchors |
                    DrivenTransformProperties.AnchoredPosition |
                    DrivenTransformProperties.SizeDelta);

                // Top-left anchoring lets SetChildAlongAxis measure offsets from the container's
                // top-left corner.
                rt.anchorMin = Vector2.up;
                rt.anchorMax = Vector2.up;
                rt.sizeDelta = cellSize;
            }
            return;
        }

        float width = rectTransform.rect.size.x;
        float height = rectTransform.rect.size.y;

        int cellCountX = 1;
        int cellCountY = 1;

        if (m_Constraint == Constraint.FixedColumnCount)
        {
            cellCountX = m_ConstraintCount;
            // The small subtraction stops an exact division rounding up: 6 children in 3 columns
            // give 2 rows, 7 give 3.
            cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX - 0.001f);
        }
        else if (m_Constraint == Constraint.FixedRowCount)
        {
            cellCountY = m_ConstraintCount;
            cellCountX = Mathf.CeilToInt(rectChildren.Count / (float)cellCountY - 0.001f);
        }
        else
        {
            if (cellSize.x + spacing.x <= 0)
                cellCountX = int.MaxValue;
            else
                cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));

            if (cellSize.y + spacing.y <= 0)
                cellCountY = int.MaxValue;
            else
                cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
        }

        // Start corners run upper-left, upper-right, lower-left, lower-right, so the remainder
        // flags a right-hand start and the quotient a lower one.
        int cornerX = (int)startCorner % 2;
        int cornerY = (int)startCorner / 2;

        int cellsPerMainAxis, actualCellCountX, actualCellCountY;
        if (startAxis == Axis.Horizontal)
        {
            cellsPerMainAxis = cellCountX;
            actualCellCountX = Mathf.Clamp(cellCountX, 1, rectChildren.Count);
            actualCellCountY = Mathf.Clamp(cellCountY, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
        }
        else
        {
            cellsPerMainAxis = cellCountY;
            actualCellCountY = Mathf.Clamp(cellCountY, 1, rectChildren.Count);
            actualCellCountX = Mathf.Clamp(cellCountX, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
        }

        Vector2 requiredSpace = new Vector2(
            actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
            actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
        );
        Vector2 startOffset = new Vector2(
            GetStartOffset(0, requiredSpace.x),
            GetStartOffset(1, requiredSpace.y)
        );

        for (int i = 0; i < rectChildren.Count; i++)
        {
            // Every child needs an FPGridCell, and children sharing an index land on the same
            // cell. With a horizontal start axis and 3 cells per row, index 5 goes to column 2,
            // row 1.
            int gridChildIndex = rectChildren[i].GetComponent<FPGridCell>().gridCellIndex;
            int positionX;
            int positionY;
            if (startAxis == Axis.Horizontal)
            {
                positionX = gridChildIndex % cellsPerMainAxis;
                positionY = gridChildIndex / cellsPerMainAxis;
            }
            else
            {
                positionX = gridChildIndex / cellsPerMainAxis;
                positionY = gridChildIndex % cellsPerMainAxis;
            }

            // Mirrored against the counts actually in use, so from an upper-right start index 0
            // takes the rightmost column.
            if (cornerX == 1)
                positionX = actualCellCountX - 1 - positionX;
            if (cornerY == 1)
                positionY = actualCellCountY - 1 - positionY;

            SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (cellSize[0] + spacing[0]) * positionX, cellSize[0]);
            SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellSize[1] + spacing[1]) * positionY, cellSize[1]);
        }
    }
}
