/*
 * Holds the grid slot FPGridLayoutGroup places this cell in.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class FPGridCell : MonoBehaviour
{

    public int gridCellIndex;
}
