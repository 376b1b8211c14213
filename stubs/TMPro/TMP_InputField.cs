// Stand-in for TMPro.TMP_InputField (TextMesh Pro): a selectable text box that keeps the text typed or set.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_InputField : Selectable
	{
		[SerializeField] string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
