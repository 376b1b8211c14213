/*
 * Drives navigation, focus, grid layout and a recycling scroll list through scripted frames. Each
 * test builds a hierarchy, changes the selection through the EventSystem or advances EngineLoop,
 * then checks the selection, positions or bound cells, and ends by asserting EngineLoop counted no
 * exceptions. Group resets EngineLoop and replaces the shared static es, so a test that reads or
 * moves the selection has to build its fixture through Group. The grid and scroll tests reset
 * EngineLoop themselves and never use es.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiTestPanel : MenuPanel { }

public class UiTestCell : MonoBehaviour { public int index = -1; }

/// <summary>
/// Each cell's index holds the item it was last bound to, or -1 before any binding, so both the
/// lookup by data index and the recycling checks below read that field.
/// </summary>
public class UiTestList : FPScrollView<UiTestCell, int>
{
	public override void DataBind(int data, UiTestCell cell) { cell.index = data; }
	public override UiTestCell GetCellForDataIndex(int dataIndex) { return cells.Find(c => c.index == dataIndex); }
}

public class UiTests
{
	static RectTransform Rect(string name, Transform parent, float w, float h)
	{
		var rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		rt.SetParent(parent, false);
		rt.sizeDelta = new Vector2(w, h);
		return rt;
	}

	static EventSystem es;

	// A column of three buttons at y = 100, 0, -100.
	static Button[] Column(Transform parent)
	{
		return new[] { 100, 0, -100 }.Select(y =>
		{
			var rt = Rect("b" + y, parent, 160, 40);
			rt.anchoredPosition = new Vector2(0, y);
			return rt.gameObject.AddComponent<Button>();
		}).ToArray();
	}

	static T Group<T>() where T : Component
	{
		EngineLoop.Reset();
		es = new GameObject("EventSystem").AddComponent<EventSystem>();
		return Rect("group", Rect("canvas", null, 800, 600), 400, 400).gameObject.AddComponent<T>();
	}

	[Fact]
	public void GroupLinksItsChildrenAndWrapsAround()
	{
		var group = Group<FPNavigationGroup>();
		var b = Column(group.transform);
		// Links exist only after RebuildNavigation runs, so it is called again after every change
		// to wrapping or interactability below; without wrapping the bottom button has no down
		// neighbour.
		group.RebuildNavigation();
		Assert.Same(b[1], b[0].FindSelectableOnDown());
		Assert.Null(b[2].FindSelectableOnDown());

		group.shouldWrap = true;
		group.RebuildNavigation();
		b[2].Select();
		es.Move(MoveDirection.Down);
		Assert.Same(b[0].gameObject, es.currentSelectedGameObject);
		es.Move(MoveDirection.Up);
		Assert.Same(b[2].gameObject, es.currentSelectedGameObject);

		// A disabled child is skipped by its neighbours and gets no links of its own.
		b[1].interactable = false;
		group.RebuildNavigation();
		Assert.Same(b[2], b[0].FindSelectableOnDown());
		Assert.Null(b[1].FindSelectableOnUp());
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void SelectingGroupFocusesItsFirstInteractableChild()
	{
		var group = Group<FPNavigationGroup>();
		group.focusFirstEnabledChild = true;
		var b = Column(group.transform);
		b[0].interactable = false;
		EngineLoop.Step();
		es.SetSelectedGameObject(group.gameObject);
		// The group counts as child-selected as soon as it is selected itself, but focus moves to
		// b[1], the first interactable button, only on the next step.
		Assert.True(group.isChildSelected);
		EngineLoop.Step();
		Assert.Same(b[1].gameObject, es.currentSelectedGameObject);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void PanelReportsChildSelectionOncePerChange()
	{
		var panel = Group<FocusChildsPanel>();
		panel.focusFirstEnabledChild = true;
		panel.onChildSelected = new OnChildSelected();
		panel.onChildDeselected = new OnChildDeselected();
		int selected = 0, deselected = 0;
		panel.onChildSelected.AddListener(() => selected++);
		panel.onChildDeselected.AddListener(() => deselected++);
		var b = Column(panel.transform);
		EngineLoop.Step();
		es.SetSelectedGameObject(panel.gameObject);
		panel.changeState = true;
		EngineLoop.RunFor(0.2f);
		Assert.Same(b[0].gameObject, es.currentSelectedGameObject);
		// selected reaches one and stays there across the first focus on b[0] and this move to
		// b[1], so the event fires on entering child selection rather than once per child;
		// clearing the selection fires deselected once.
		es.Move(MoveDirection.Down);
		EngineLoop.RunFor(0.1f);
		Assert.Equal(1, selected);
		es.SetSelectedGameObject(null);
		EngineLoop.RunFor(0.1f);
		Assert.Equal(1, deselected);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void GridPlacesCellsByTheirIndexFromTheStartCorner()
	{
		EngineLoop.Reset();
		// A width of 330 fits three 100-wide columns with two gaps of 10, and the children are
		// added out of order so that only gridCellIndex can decide placement.
		var grid = Rect("grid", null, 330, 200).gameObject.AddComponent<FPGridLayoutGroup>();
		grid.cellSize = new Vector2(100, 50);
		grid.spacing = new Vector2(10, 10);
		grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
		grid.constraintCount = 3;
		var cells = new[] { 4, 0, 2, 1, 3 }.Select(i =>
		{
			var c = Rect("cell" + i, grid.transform, 10, 10).gameObject.AddComponent<FPGridCell>();
			c.gridCellIndex = i;
			return c;
		}).ToList();
		EngineLoop.Step();
		// Expected centres: x is column times 110 plus half the cell width, and y is minus row
		// times 60 minus half the height; index 4 is column 1, row 1, at (160, -85).
		foreach (var c in cells)
			Assert.Equal(new Vector2(c.gridCellIndex % 3 * 110 + 50, -(c.gridCellIndex / 3 * 60) - 25), ((RectTransform)c.transform).anchoredPosition);

		// From the lower right both axes flip; five cells make two rows, so column becomes 2 minus
		// column and row becomes 1 minus row, putting index 4 at (160, -25) and index 0 at (270,
		// -85).
		grid.startCorner = GridLayoutGroup.Corner.LowerRight;
		EngineLoop.Step();
		foreach (var c in cells)
			Assert.Equal(new Vector2((2 - c.gridCellIndex % 3) * 110 + 50, -((1 - c.gridCellIndex / 3) * 60) - 25), ((RectTransform)c.transform).anchoredPosition);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void MenuFocusesFirstButtonOrTheOneBelowWhenItIsDisabled()
	{
		var buttons = Column(Group<RectTransform>().transform);
		buttons[0].interactable = false;
		var panelGo = new GameObject("panel");
		// The panel starts inactive so that its first activation happens after firstButtonToFocus
		// is set; b[0] is disabled, so focus falls to the button below it, and toggling the panel
		// again later lands on the re-enabled b[0].
		panelGo.SetActive(false);
		panelGo.AddComponent<UiTestPanel>().firstButtonToFocus = buttons[0];

		panelGo.SetActive(true);
		EngineLoop.RunFor(0.2f);
		Assert.Same(buttons[1].gameObject, es.currentSelectedGameObject);

		buttons[0].interactable = true;
		panelGo.SetActive(false);
		panelGo.SetActive(true);
		EngineLoop.RunFor(0.2f);
		Assert.Same(buttons[0].gameObject, es.currentSelectedGameObject);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void ScrollViewRecyclesItsCellsWhenScrolled()
	{
		EngineLoop.Reset();
		var prefab = new GameObject("cell", typeof(RectTransform), typeof(UiTestCell));
		EngineLoop.MarkAsset(prefab);
		var root = Rect("list", null, 300, 200);
		var viewport = Rect("viewport", root, 300, 200);
		var content = Rect("content", viewport, 0, 0);
		// Top-stretch anchors with a top pivot make the content hang from the top of the viewport,
		// so grid rows fill downward.
		content.anchorMin = new Vector2(0, 1);
		content.anchorMax = new Vector2(1, 1);
		content.pivot = new Vector2(0.5f, 1);
		content.anchoredPosition = Vector2.zero;
		var grid = content.gameObject.AddComponent<GridLayoutGroup>();
		grid.cellSize = new Vector2(100, 50);
		grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
		grid.constraintCount = 3;
		var scroll = root.gameObject.AddComponent<ScrollRect>();
		scroll.content = content;
		scroll.viewport = viewport;
		var list = root.gameObject.AddComponent<UiTestList>();
		list.cellPrefab = prefab;
		list.cellContainer = grid;
		EngineLoop.Step();

		// 3 columns by 4 visible rows, plus a spare row above and below: 18 cells for items 0..17.
		list.SetData(Enumerable.Range(0, 30).ToList());
		EngineLoop.Step();
		var shown = content.GetComponentsInChildren<UiTestCell>();
		Assert.Equal(Enumerable.Range(0, 18), shown.Select(c => c.index).OrderBy(i => i));

		// At the bottom of 30 items in 10 rows, the four bottom rows hold items 18 to 29, and with
		// one spare row above them every recycled cell index has to lie in 15..29.
		scroll.verticalNormalizedPosition = 0;
		EngineLoop.Step();
		shown = content.GetComponentsInChildren<UiTestCell>();
		Assert.Equal(18, shown.Length);
		Assert.Subset(new HashSet<int>(shown.Select(c => c.index)), new HashSet<int>(Enumerable.Range(15, 15)));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
