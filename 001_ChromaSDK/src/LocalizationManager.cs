using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System;

/// <summary>
/// Localization manager. Contains all the data about localizations and handles
/// the loading of proper XML files.<br>
/// Sets all objects <see cref="LocalizeText"/> in the scene to the right text.
/// </summary>
public class LocalizationManager : MonoBehaviour 
{
 
    /// <summary>
    /// Main instance of the class. <see cref="LocalizationManager"/>
    /// </summary>
    public static LocalizationManager Instance;
    /// <summary>
    /// XML file containing the XML tree of the difference file in Unity editor. Only for developer purposes.
    /// </summary>
    [SerializeField]
    TextAsset diffFile;


    /// <summary>
    /// Dictionary of all the loaded keys and their localized text. 
    /// </summary>
    Dictionary<string, string> texts = null;
    /// <summary>
    /// Structure determining one language. Contains its short and full name together with <see cref="TextAsset"/> xml file.
    /// </summary>
    [Serializable]
    public struct Language
    {
        /// <summary>
        /// Full name of the language. Example: English
        /// </summary>
        public string name;
        /// <summary>
        /// Short name of the language. Example: eng
        /// </summary>
        public string language;
        /// <summary>
        /// XML file containing the language localization in XML format.
        /// </summary>
        public TextAsset xml;
    }


    /// <summary>
    /// List of languages that are available in the game. Each language can be visited
    /// in the game's options menu.
    /// </summary>
    /// <example>
    /// - English <br>
    /// - Czech <br>
    /// - German <br>
    /// - French <br>
    /// </example>
    [SerializeField]
    public List<Language> languages = new List<Language>();
    /// <summary>
    /// The current language applied to the game.
    /// </summary>
    /// <example>
    /// eng
    /// </example>
    public string currentLanguage = GetDefaultLanguage();

    /// <summary>
    /// The last used language. Is set when the language UPDATE procedure is executed. It is then compared 
    /// with the currentLanguage. If they are not the same, UPDATE procedure is called.
    /// </summary>
    /// <example>
    /// If currentLanguage is different from lastLang, all the objects <br/>
    /// are updated with the new <br/>
    /// translation and lastLang is set to match currentLanguage.
    /// </example>
    private string lastLang = string.Empty;


    /// <summary>
    /// List of additional entries that need to be included. The ones that are not included in the
    /// XML files and need to be preserved in the game. For normal text lines use <seealso cref="Language"/>.
    /// </summary>
    public List<ExtraEntry> extraEntries = new List<ExtraEntry>();
    /// <summary>
    /// Structure that determines one extra line in the loacalization.
    /// </summary>
    [Serializable]
    public class ExtraEntry
    {
        /// <summary>
        /// Name of the line. Can be repeated throughout the game. For example: "Ok".
        /// </summary>
        public string name;
        /// <summary>
        /// Default text for the line. It can be changed by <see cref="LocalizationManager"/>
        /// as the text is overriden when loading the language XML files.
        /// </summary>
        public string defaultText;
    }

    /// <summary>
    /// The list of objects using the flexible-text. Keeps track of all the text objects in the scene.
    /// </summary>
    /// <seealso cref="LocalizationElement"/>
    [HideInInspector]
    public List<LocalizationElement> localizationObjects = new List<LocalizationElement>();

    /// <summary>
    /// Gets the index of the current language in <see cref="languages"/> list.
    /// </summary>
    /// <example>
    /// If languages are => Eng; Cze; Ger; and we are using Ger, that would mean currentLangIndex == 2
    /// </example>
    /// <returns></returns>
    public int currentLangIndex
    {
        get
        {
            for (int i = 0; i < languages.Count; i++)
            {
                if (languages[i].language == currentLanguage)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// A second copy destroys its whole GameObject, so the first manager to wake stays the only
    /// Instance; the check compares with this so re-running on the same object keeps it.
    /// </summary>
    private void Awake()
    {
        if (this != LocalizationManager.Instance && LocalizationManager.Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        LocalizationManager.Instance = this;

        //list of languages should not contain any korean guys
        foreach(Language item in languages)
        {
            // Only the first "kor" entry is removed; the break is required because removing from a
            // list inside its own foreach would throw on the next step.
            if(item.language == "kor") //carefull!
            {
                languages.Remove(item);
                break;
            }
            
        }

        //set current language
        currentLanguage = GetDefaultLanguage();
    }

    /// <summary>
    /// Changes the current language to next (true) or previous (false) language based on index next.
    /// If next is true, it will take a next language (CurrentIndex + 1). For example is current language is English and we want to use 
    /// next language, it would be Czech. CurrentIndex + 1 (true) or CurrentIndex - 1 (false).
    /// </summary>
    /// <param name="next"></param> Means to take a language next to the current one. True for next and false for previous.
    public void ChangeLanguage(bool next)
    {
        int change = next ? 1 : -1;

        // If currentLanguage is not in the list, currentLangIndex is -1, so next gives index 0 and
        // previous gives -2, which wraps to the last language.
        int tempIndex = currentLangIndex + change;

        // Wraps both ways: with 4 languages, index -1 becomes 3 and index 4 becomes 0. An empty
        // list makes languages[-1] throw below.
        if(tempIndex < 0)
        {
            tempIndex = languages.Count - 1;
        }
        else if(tempIndex > languages.Count - 1)
        {
            tempIndex = 0;
        }

        // Only the code is set here; the text is reloaded on the next frame when Update sees
        // lastLang differ.
        currentLanguage = languages[tempIndex].language;
        SaveLangToPlayerPrefs();
    }

    /// <summary>
    /// Saves the current language to player prefs.
    /// </summary>
    private void SaveLangToPlayerPrefs()
    {
        Storage.SetString("Language", currentLanguage);
    }

    /// <summary>
    /// Updates the language of the system from player prefs.
    /// </summary>
    public void UpdateLangFromPlayerPrefs()
    {
        // A missing key and a stored empty string both end up as "DEFAULT", which is then mapped
        // to the default language.
        currentLanguage = Storage.GetString("Language", "DEFAULT");
        if(currentLanguage == string.Empty)
        {
            currentLanguage = "DEFAULT";
        }

        if(currentLanguage == "DEFAULT")
        {
            currentLanguage = GetDefaultLanguage();
        }
    }

    /// <summary>
    /// Gets the default language.
    /// </summary>
    /// <returns></returns>
    static string GetDefaultLanguage()
    {
        return "eng";
    }

    /// <summary>
    /// Update function. There is no need to call this function manually. Is called by Unity engine every frame.
    /// </summary>
    void Update()
    {
       
        // Runs each frame but does real work only when currentLanguage differs from lastLang, the
        // value ProcessLang stores after a load.
        UpdateLang();
    }

    /// <summary>
    /// Updates the language according to set <see cref=" LocalizationManager.currentLanguage"/> and loads all the
    /// required files in the process. Updates localizations in each one of <see cref="LocalizationManager.localizationObjects"/>
    /// </summary>
    /// <seealso cref="LocalizationManager.ProcessLang(string, Action{string, string, bool})"/>
    void UpdateLang()
    {
        // lastLang starts empty, so the first frame always loads a language.
        if (this.lastLang != this.currentLanguage)
        {
            //load XML file for current language:
            TextAsset xml = null;
            foreach(Language lang in languages)
            {
                if(lang.language == currentLanguage)
                {
                    xml = lang.xml;
                    break;
                }
            }

            if (xml == null)
            { //Unsupported language in our project:
                Debug.LogError("Unsupported language \"" + currentLanguage + "\"!");
                // Falls back to the default once; if the default is missing too, the guard stops
                // endless recursion and lastLang stays unchanged, so the error repeats every
                // frame.
                if (currentLanguage != GetDefaultLanguage())
                {
                    currentLanguage = GetDefaultLanguage();
                    UpdateLang();
                }
                return;
            }

            // ProcessLang replaces texts with a new dictionary before it calls this callback, so a
            // repeated name in one file keeps its last value.
            ProcessLang(xml.text, (string name, string val, bool custom) =>
            {
                if (texts.ContainsKey(name))
                {
                    texts[name] = val;
                }
                else
                {
                    texts.Add(name, val);
                }
            });
        }

    }

    /// <summary>
    /// Opens XML file and parses it. Constructs the translation table.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="action"> Loads and sets the localization data to corresponding variables. Function is used directly for one file.
    /// Is used with a callback for more files, where the function is re-set to support that change.</param>
    void ProcessLang(string text, Action<string, string, bool> action)
    {

        // The old table is dropped before parsing, so Get returns keys unchanged for any name the
        // new file lacks.
        texts = new Dictionary<string, string>();


        //XML file is parsed with System.Xml for XmlDocument
        XmlDocument xml = null;
        try
        {
            xml = new XmlDocument();
            xml.LoadXml(text);
        }
        catch (Exception e)
        {
            // After a parse failure xml is still an empty XmlDocument, so the loop below finds no
            // nodes and the language loads with no texts.
            Debug.LogError("Can't parse XML file for language \"" + currentLanguage + "\":" + e + "!");
        }



        // Only top-level <translation> elements are read; any other root or stray element is
        // skipped.
        foreach (XmlNode node in xml.ChildNodes)
        { //XML tree is a one-by-one traversal. Scan each node for the data:
            if (node.Name == "translation")
            {
                foreach (XmlNode text_node in node.ChildNodes)
                { // translation --> text
                    if (text_node.Name == "text")
                    {

                        string name = string.Empty;
                        string val = string.Empty;
                        bool custom = false;

                        var bo = text_node.Attributes["custom"];
                        if (bo != null)
                        {
                            // bool.Parse accepts only "true" or "false" in any case and throws on
                            // any other value.
                            custom = bool.Parse(bo.Value);
                        }

                        foreach (XmlNode item in text_node.ChildNodes)
                        { //text --> name OR value
                            if (item.Name == "name")
                            {
                                name = item.InnerText;
                            }

                            if (item.Name == "value")
                            {
                                val = item.InnerText;
                            }
                        }

                        // Entries with an empty name or an empty value are skipped, so a blank
                        // translation never overwrites the key.
                        if (name != string.Empty && val != string.Empty)
                        {
                            // Literal backslash escapes in the file become real newline, tab and
                            // return characters. For example, "a\\nb" turns into two lines.
                            val = val.Replace("\\n", "\n");
                            val = val.Replace("\\t", "\t");
                            val = val.Replace("\\r", "\r");

                            if (action != null)
                            {
                                action(name, val, custom);
                            }
                        }

                    }
                }
            }
        }


        // The list is iterated directly; an element that adds or removes itself from
        // localizationObjects during UpdateLocalization would break this loop.
        var tempList = localizationObjects; 
        //update all localizations:

        foreach (LocalizationElement element in tempList)
        {
            element.UpdateLocalization();
        }  

        // Set last, after the elements are refreshed; this is what stops Update from reloading the
        // same language.
        lastLang = currentLanguage;
    }


    /// <summary>
    /// Imports from a template XML file. Is only for developer purpose, as the translation is taken from
    /// the first language file, which is used as the template translation.
    /// </summary>
    public void ImportFromTemplateXML()
    {
        TextAsset xml = null;
        foreach(Language lang in languages)
        {
            // Takes only the first entry. An empty list leaves xml null and xml.text throws below.
            xml = lang.xml; //first language is used as template
            break;
        }
        

        //read
        //XML file is parsed with System.Xml for XmlDocument
        XmlDocument doc = null;
        try
        {
            doc = new XmlDocument();
            doc.LoadXml(xml.text);
        }
        catch (Exception e)
        {
            Debug.LogError("Can't parse XML file for language \"" + currentLanguage + "\":" + e + "!");
        }



        // If parsing failed, doc is still an empty XmlDocument and nothing is imported.
        foreach (XmlNode node in doc.ChildNodes)
        { //XML tree is a one-by-one traversal. Scan each node for the data:
            if (node.Name == "translation")
            {
                foreach (XmlNode text_node in node.ChildNodes)
                { // translation --> text
                    if (text_node.Name == "text")
                    {
                        var bo = text_node.Attributes["custom"];
                        bool Iscustom = false;
                        if (bo != null)
                        {
                            // Unlike ProcessLang, any value other than exactly "true" counts as
                            // false here, with no exception.
                            Iscustom = (bo.Value == "true") ? true : false;
                        }

                        if (Iscustom) //only custom tag
                        {
                            string name = string.Empty;
                            string val = string.Empty;

                            foreach (XmlNode item in text_node.ChildNodes)
                            { //text --> name OR value
                                if (item.Name == "name")
                                {
                                    name = item.InnerText;
                                }

                                if (item.Name == "value")
                                {
                                    val = item.InnerText;
                                }
                            }

                            if (name != string.Empty && val != string.Empty)
                            {

                                bool bFound_Extra = false;
                                // An existing entry with the same name gets its default text
                                // overwritten; new names are appended, so reruns never add
                                // duplicates.
                                foreach (ExtraEntry item in extraEntries)
                                {
                                    if (item.name == name)
                                    {
                                        item.defaultText = val; //set to XML default value
                                        bFound_Extra = true;
                                        break;
                                    }
                                }

                                if (!bFound_Extra)
                                {
                                    ExtraEntry new_item = new ExtraEntry();
                                    new_item.name = name;
                                    new_item.defaultText = val;
                                    extraEntries.Add(new_item);
                                }
                            }
                        }


                    }
                }
            }
            
            
        }
    }

    /// <summary>
    /// Creates the differential file between the first language's translation and the <see cref="diffFile"/> translation.
    /// The first language's translation contains all the possible entries. This is a simple and easy way how to export
    /// the entries in another file and use it's content to compare to the other language, thus making the non-existing entries show up.
    /// </summary>
    public void CreateDiffFile()
	{ 
		Dictionary<string, string> differencesText = new Dictionary<string, string>();
		Dictionary<string, bool> differencesTextCustom = new Dictionary<string, bool>();
		Dictionary<string, string> prevText = new Dictionary<string, string> ();

		// Both calls go through ProcessLang, which rebuilds texts, refreshes the scene elements
		// and sets lastLang, so this changes the live translation as well.
		ProcessLang (languages [0].xml.text, ( string name, string val, bool custom) =>
        {
			// Add throws on a repeated name, so the first language file must not hold duplicate
			// keys.
			differencesText.Add(name, val);
            differencesTextCustom.Add(name, custom);
		});


		// Names only in diffFile are ignored. The output keeps entries that are missing from
		// diffFile or differ from it, and it writes the first file's value.
		ProcessLang (diffFile.text, (string name, string val, bool custom) =>
        {
			if(differencesText.ContainsKey(name))
			{
				if(differencesText[name] == val)
				{ //identical
					differencesText.Remove(name);
				}
				else{//some differences
					prevText.Add (name, val);
				}
			}
		});

		//save differences to new XML file:

		StreamWriter file = File.CreateText ("Assets/Localization/DiffLocalization.eng.xml");
		file.WriteLine ("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
		file.WriteLine ("<translation language=\"eng\">");
		foreach (var item in differencesText)
        {
            if (differencesTextCustom[item.Key])
            {
                // The spaces around "=" are valid XML, and ProcessLang reads this attribute back
                // correctly.
                file.WriteLine("\t<text custom = \"true\">");
            }
            else
            {
                file.WriteLine("\t<text>");
            }

			file.WriteLine ("\t\t<name>" + item.Key + "</name>");
			// Values are escaped but names are written raw, so a name with "&" or "<" makes the
			// output unreadable. Tabs and newlines stay as real characters.
			file.WriteLine ("\t\t<value>" + EscapeXML(item.Value) + "</value>");
			file.WriteLine ("\t</text>");
		}
		file.WriteLine ("</translation>");
		file.Close ();

	}

    /// <summary>
    /// A simple function that is used accross the entire game for localization. Use this to get the 
    /// right text by the corresponding key.
    /// </summary>
    /// <param name="key"></param> Localizatio key. For example "Ok" would return a translated word "Ok" in the current language.
    /// <returns></returns>
    public static string Get(string key)
    {
        // With no manager or nothing loaded yet, the key itself is returned, so callers always get
        // a non-null string for a non-null key.
        if(LocalizationManager.Instance == null)
        {
            return key;
        }

        if(LocalizationManager.Instance.texts == null)
        {
            return key;
        }

        if (LocalizationManager.Instance.texts.ContainsKey(key))
        {
            string value = LocalizationManager.Instance.texts[key];
            return value;
        }

        if (key == string.Empty)
        {
            return key;
        }
        // A missing key also returns the key unchanged, which shows untranslated keys on screen.
        return key;
    }

    /// <summary>
    /// Escapes the XML. Replaces some special elements.
    /// </summary>
    /// <param name="inString"></param>
    /// <returns></returns>
    public static string EscapeXML(string inString)
    {
        string output = inString;
        // "&" must be replaced first, or the "&" inside the later "&apos;" and "&quot;" would be
        // escaped again.
        output = output.Replace ("&", "&amp;");
        output = output.Replace ("'", "&apos;");
        output = output.Replace ("\"" , "&quot;");
        return output;
    }
}
