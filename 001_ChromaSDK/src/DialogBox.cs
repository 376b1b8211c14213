/*
 * Shows one dialog panel at a time. It reveals a line of text a few characters per frame and picks
 * the speaker's portrait and title. Coroutines can wait on it until the reveal ends and the player
 * confirms. Say stores the text and resets the reveal position. Update advances that position,
 * skipping whole rich-text tags, and keeps the text scrolled. WaitSpeech polls talking, which
 * turns false once Update passes the end of the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DialogBox : MonoBehaviour {
	/// <summary>
	/// The first instance to wake sets this, and later instances destroy themselves. OnDestroy
	/// clears it only if it still points at the destroyed instance.
	/// </summary>
	public static DialogBox masterDialog = null;
	public TextMeshProUGUI text;
	public Image portraitImage;
	public TextMeshProUGUI title;
	public TextMeshProUGUI scrollText;
	[System.Serializable]
	public class Portrait
	{
		public string name;
		public string textID;
		public Sprite image;
	}
	public Portrait[] portraits;
	/// <summary>
	/// Time.time of the last reveal step.
	/// </summary>
	private float charTime;
	/// <summary>
	/// Number of source characters shown so far. Say starts it at 1, and it can run to Length + 1.
	/// </summary>
	private int currentChar;
	public bool canSkip = true;

	public float textAppearTime = 0.5f;
	/// <summary>
	/// Visible height of the text area; Update uses it to scroll.
	/// </summary>
	public float textHeight = 70.0f;
	public float spacing = 10;


	private bool textDone = true;
	private string currentText = string.Empty;

	private void Awake() {

		if (masterDialog != null) {
			Destroy(gameObject);
			return;
		}
		masterDialog = this;

		Hide();

		HorizontalLayoutGroup g;
		g = GetComponentInChildren<HorizontalLayoutGroup>();
		if (g != null) {
			g.spacing = spacing;
		}

	}

	private void OnDestroy() {
		if (masterDialog == this) {
			masterDialog = null;
		}
	}

	// Use this for initialization
	private void Start() {
		
	}
	
	// Update is called once per frame
	private void Update() {
		if (currentText.Length == 0) {
			return;
		}

		Vector3 newPos = scrollText.rectTransform.localPosition;
		// For example, with a preferred height of 100 and textHeight 70, y becomes 30, so the
		// newest lines stay in view.
		newPos.y = Mathf.Max(0.0f, scrollText.preferredHeight - textHeight);
		text.rectTransform.localPosition = scrollText.rectTransform.localPosition = newPos;

		// While inactive, the line is marked done, so WaitSpeech does not keep waiting on it.
		if (!gameObject.activeInHierarchy) {
			textDone = true;
			return;
		}
		if (currentChar > currentText.Length) {
			textDone = true;
			return;
		}

		float length = textAppearTime;
		int skipChars = 1;
		// Holding Submit reveals three characters every frame instead of one per textAppearTime.
		if (Rewired.ReInput.players.GetPlayer(0).GetButton("Submit") || Rewired.ReInput.players.GetPlayer(0).GetButton("SubmitMouse")) {
			length = 0.0f;
			skipChars = 3;
		}
		if (Time.time - charTime >= length) {
			//Get the current character and advance it
			for (int i = 0; i < skipChars; i++) {
				if (currentChar > currentText.Length) {
					break;
				}
				SetupText(currentText, currentChar);
				currentChar++;

				//The current character is a rich text opener, skip until we've reached the end
				if (currentChar < currentText.Length) {
					// When the next character opens a tag, jump past its '>' so the tag is never
					// shown partly revealed. For example, in "a<b>c" at index 1 it ends at 4, on
					// 'c'. If there is no '>', the index is restored and steps only past '<'.
					if (currentText[currentChar] == '<') {
						int oldChar = currentChar;
						while (currentText[currentChar] != '>') {
							currentChar++;
							if (currentChar >= currentText.Length) {
								currentChar = oldChar;
								break;
							}
						}
						currentChar++;
					}
				}
			}
			
			charTime = Time.time;
		}
	}
	public void Say(string speaker, string str) {
		foreach (var p in portraits) {
			// Case-insensitive match, and a later match overwrites an earlier one. With no match,
			// the previous portrait and title remain.
			if (p.name.ToLower() == speaker.ToLower()) {
				portraitImage.sprite = p.image;
				title.text = p.textID != string.Empty ? LocalizationManager.Get(p.textID) : string.Empty;
			}
		}

		currentText = str;
		currentChar = 1;
		charTime = Time.time;

		SetupText(currentText, currentChar);

		textDone = false;

		Show();
	}

	private void SetupText(string src, int index) {
		// For example, src "Hello" at index 2 puts "He", the tag and then "llo" into text, and
		// only "He" into scrollText.
		int count = src.Length - index;

		//We're done, so we won't need to pad
		if (count <= 0) {
			text.text = src;
			scrollText.text = src;
			return;
		}

		//Visible glyphs
		string str = index > 0 ? src.Substring(0, index) : string.Empty;

		//Add on the rich-text invisible glyphs
		str += "<#00000000>";

		//add on the rest of the string as invis
		str += src.Substring(index, count);

		//Update our bubble's display
		text.text = str;

		//keep scroll up to date
		str = index > 0 ? src.Substring(0, index) : string.Empty;
		scrollText.text = str;
	}

	public void Show() {
		GetComponent<CanvasGroup>().alpha = 1.0f;
		// Only the children are toggled, so the dialog object itself stays active and Update keeps
		// running.
		foreach (Transform child in transform) {
			if (child == transform) {
				continue;
			}
			child.gameObject.SetActive(true);
		}
	}

	public void Hide() {
		foreach (Transform child in transform) {
			if (child == transform) { continue; }
			child.gameObject.SetActive(false);
		}
	}

	public bool talking {
		get { return !textDone; }
	}

	/// <summary>
	/// With waitPlayer -1, this ends when the reveal finishes. Otherwise it then waits for that
	/// player's Submit press. Releasing Cancel ends it early when canSkip is set.
	/// </summary>
	public IEnumerator WaitSpeech(int waitPlayer = -1) {
		while (talking) {
			if (canSkip && waitPlayer != -1 && Rewired.ReInput.players.GetPlayer(waitPlayer).GetButtonUp("Cancel")) {
				yield return null;
				yield break;
			}
			yield return null;
		}

		if (waitPlayer != -1) {
			if (waitPlayer != -1) {
				while (!Rewired.ReInput.players.GetPlayer(waitPlayer).GetButtonDown("Submit") && !Rewired.ReInput.players.GetPlayer(waitPlayer).GetButtonDown("SubmitMouse")) {
					if (canSkip && Rewired.ReInput.players.GetPlayer(waitPlayer).GetButtonUp("Cancel")) {
						yield return null;
						yield break;
					}
					yield return null;
				}
			}
		}
	}
}
