// Stand-in for TMPro.TMP_InputField (TextMesh Pro): a selectable text box that keeps the text typed or set.
// Taking the focus selects its whole text (as onFocusSelectAll does), so the first key typed replaces it.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		bool allSelected;

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			allSelected = true;
		}

		/// <summary>Stand-in extra: the keys typed on the keyboard while the field has the focus.</summary>
		public void Type(string keys)
		{
			text = (allSelected ? "" : m_Text) + keys;
			allSelected = false;
		}
	}
}
