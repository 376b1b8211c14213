/*
 * Keeps a TextMeshPro label in sync with the localized text for textKey. The element registers
 * with LocalizationManager on Start and unregisters on destroy. It refreshes whenever it is
 * enabled, unless noChange is set. When the text changes, a coroutine rebuilds the mesh twice
 * after short random delays.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationElement : MonoBehaviour
{
	public bool noChange;
	public string textKey;
	
	private TextMeshProUGUI textMesh;

	private Coroutine updateCR;
	
	void Start()
	{
		LocalizationManager.Instance.localizationObjects.Add(this);
		// Runs a second refresh 0.1 s after registering, calling the method by name.
		Invoke("UpdateLocalization", 0.1f);
	}

	void OnEnable()
	{
		// OnEnable runs before Start on the first activation, so this first refresh happens before
		// the element is registered.
		UpdateLocalization();
	}

	void OnDestroy()
	{
		LocalizationManager.Instance.localizationObjects.Remove(this);
	}

	public void UpdateLocalization()
	{
		if (noChange)
			return;
		
		Refresh();
	}

	/// <summary>
	/// Unlike UpdateLocalization, Refresh ignores noChange.
	/// </summary>
	public void Refresh()
	{
		string newTarget = LocalizationManager.Get(textKey);
		
		if (textMesh == null)
		{
			textMesh = GetComponent<TextMeshProUGUI>();
		}
		
		if (textMesh != null)
		{
			bool needsToUpdate = false;
			if (textMesh.text != newTarget)
			{
				needsToUpdate = true;
			}
			
			textMesh.text = newTarget;
			
			// Coroutines can only start on an active object. Stopping the previous one leaves a
			// single rebuild running.
			if ( needsToUpdate && isActiveAndEnabled)
			{
				if (updateCR != null)
				{
					StopCoroutine(updateCR);
				}
				
				updateCR = StartCoroutine(UpdateMeshCR(newTarget));
			}
		}
	}

	IEnumerator UpdateMeshCR(string targetText)
	{
		if (textMesh == null)
		{
			textMesh = GetComponent<TextMeshProUGUI>();
		}

		if (textMesh != null)
		{
			yield return new WaitForSeconds(Random.Range(0.03f, 0.2f));
			string txt = targetText;
			// The trailing space changes the text, so the first ForceMeshUpdate builds a different
			// mesh from the second.
			textMesh.text = targetText + " ";
			textMesh.ForceMeshUpdate();

			yield return new WaitForSeconds(Random.Range(0.03f, 0.2f));
			textMesh.text = targetText;
			textMesh.ForceMeshUpdate();
		}

		updateCR = null;
	}
}
