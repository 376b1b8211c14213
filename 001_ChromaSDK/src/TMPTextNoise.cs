using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// A short glitch on a title text when it changes: for a moment the text jumps around its place
/// and shows only part of its letters, then settles back.
/// </summary>
[RequireComponent(typeof(TextMeshProUGUI))]
public class TMPTextNoise : MonoBehaviour
{
    public float duration = 0.2f;
    public float magnitude = 4f;

    private TextMeshProUGUI _text;
    private Vector2 _restPosition;
    private Coroutine _jitterCR;

    public void JitterText()
    {
        if (!isActiveAndEnabled)
            return;
        if (_text == null)
            _text = GetComponent<TextMeshProUGUI>();
        if (_jitterCR != null)
            Settle();
        _restPosition = _text.rectTransform.anchoredPosition;
        _jitterCR = StartCoroutine(JitterCR());
    }

    private IEnumerator JitterCR()
    {
        for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
        {
            _text.rectTransform.anchoredPosition = _restPosition + new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * magnitude;
            int length = _text.text != null ? _text.text.Length : 0;
            _text.maxVisibleCharacters = Random.Range(length / 2, length + 1);
            yield return null;
        }
        Settle();
    }

    private void Settle()
    {
        if (_jitterCR != null)
            StopCoroutine(_jitterCR);
        _jitterCR = null;
        _text.rectTransform.anchoredPosition = _restPosition;
        _text.maxVisibleCharacters = 99999;
    }

    private void OnDisable()
    {
        if (_jitterCR != null)
            Settle();
    }
}
