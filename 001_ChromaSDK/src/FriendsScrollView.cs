/*
 * Binds friend elements to recycled cells: DataBind links cell and element both ways, and
 * GetCellForDataIndex returns the visible cell whose gridCellIndex matches, or null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class FriendsScrollView : FPScrollView<FriendCellBtn, FriendsListPanel.FriendListElem>
{
	public override void DataBind(FriendsListPanel.FriendListElem data, FriendCellBtn cell)
    {
        cell.userInfo = data.friend;
        cell.gridCellIndex = data.index;
        data.cell = cell;
    }

	public override FriendCellBtn GetCellForDataIndex(int dataIndex)
	{
		foreach (FriendCellBtn elem in cells)
		{
			if (elem.gridCellIndex == dataIndex)
			{
				return elem;
			}
		}
		return null;
	}
}
