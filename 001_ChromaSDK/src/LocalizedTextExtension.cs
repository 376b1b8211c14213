using TMPro;

/// <summary>
/// Shows the text for a localization key; a key with no entry is shown as is, so plain names can
/// be passed too. A LocalizationElement on the same object is pointed at the key and refreshed, so
/// its pending refresh of the old key is replaced, and a language change or a re-enable keeps
/// showing the new key.
/// </summary>
public static class LocalizedTextExtension
{
    public static void SetLocalizedText(this TextMeshProUGUI text, string key)
    {
        LocalizationElement element = text.GetComponent<LocalizationElement>();
        if (element != null)
        {
            element.textKey = key;
            element.Refresh();
        }
        text.text = LocalizationManager.Get(key);
    }
}
