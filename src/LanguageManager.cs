/*
 * Loads one JSON resource of UI strings and picks the active language table, font and voice
 * folder, first from the system language and later through setLangeuage. Each table is read as
 * Language[0].<name>[0], an object mapping keys to strings. Getters return the active table or the
 * fixed English and simplified Chinese tables. LoadLanguage must run before any getter, since
 * until then UIjd and the active table are null.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class LanguageManager
{
    private Font CurrentFont;
    private string CurrentLanguageName = string.Empty;

    private JsonData UIjd;

    private JsonData currentUILanguage;
    private bool isArabic;

    private static LanguageManager _instance;
    /// <summary>
    /// Created on first access. It is not a MonoBehaviour, so it is tied to no scene and lives as
    /// long as the static field holds it.
    /// </summary>
    public static LanguageManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LanguageManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Reads the text of Resources/Language/UI_Language, parses it with LitJson, then applies the
    /// system-language choice. GameManager.Start calls this before loading the start scene.
    /// </summary>
    public void LoadLanguage()
    {
        string jsonStr = Resources.Load<TextAsset>("Language/UI_Language").text;
        UIjd = JsonMapper.ToObject(jsonStr);
        SetInitializeLanguage();
    }

    static Dictionary<string, int> el;
    static Dictionary<string, int> em;
    /// <summary>
    /// Each known name picks a table, a font and a voice folder. English, Portuguese, French,
    /// German, Spanish, Italian and Dutch share Font/English, while Russian, both Chinese forms,
    /// Korean and Japanese load their own fonts. Only the two Chinese forms use the
    /// ChineseSimplified voice folder. An unknown name still updates CurrentLanguageName but keeps
    /// the previous table, font and voice folder.
    /// </summary>
    public void setLangeuage(string country)
    {

        CurrentLanguageName = country;
        switch (country)
        {
            case "English":
                currentUILanguage = UIjd["Language"][0]["English"][0];
                CurrentFont = Resources.Load("Font/English") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Portuguese":
                currentUILanguage = UIjd["Language"][0]["Portuguese"][0];
                CurrentFont = Resources.Load("Font/English") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "French":
                currentUILanguage = UIjd["Language"][0]["French"][0];
                CurrentFont = Resources.Load("Font/English") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "German":
                currentUILanguage = UIjd["Language"][0]["German"][0];
                CurrentFont = Resources.Load("Font/English") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Spanish":
                currentUILanguage = UIjd["Language"][0]["Spanish"][0];
                CurrentFont = Resources.Load("Font/English") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Russian":
                currentUILanguage = UIjd["Language"][0]["Russian"][0];
                CurrentFont = Resources.Load("Font/Russian") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Italian":
                currentUILanguage = UIjd["Language"][0]["Italian"][0];
                CurrentFont = Resources.Load("Font/English") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "ChineseSimplified":
                currentUILanguage = UIjd["Language"][0]["ChineseSimplified"][0];
                CurrentFont = Resources.Load("Font/ChineseSimplified") as Font;
                AudioManager.instance.SetVoiceLoadPath("ChineseSimplified");
                break;
            case "ChineseTraditional":
                currentUILanguage = UIjd["Language"][0]["ChineseTraditional"][0];
                CurrentFont = Resources.Load("Font/ChineseTraditional") as Font;
                AudioManager.instance.SetVoiceLoadPath("ChineseSimplified");
                break;
            case "Korean":
                currentUILanguage = UIjd["Language"][0]["Korean"][0];
                CurrentFont = Resources.Load("Font/Korean") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Dutch":
                currentUILanguage = UIjd["Language"][0]["Dutch"][0];
                CurrentFont = Resources.Load("Font/English") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Japanese":
                currentUILanguage = UIjd["Language"][0]["Japanese"][0];
                CurrentFont = Resources.Load("Font/Japanese") as Font;
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            default:
                break;


        }

        // Decided apart from the switch, so isArabic is true only for the exact name "Arabic" and
        // false after any other call.
        if (country == "Arabic")
        {
            isArabic = true;
        }
        else
        {
            isArabic = false;
        }

    }

    /// <summary>
    /// Maps the Application.systemLanguage name to a supported name, falling back to English for
    /// any language not listed. Each case then sets the same voice folder setLangeuage just chose,
    /// so the two mappings must change together.
    /// </summary>
    void SetInitializeLanguage()
    {

        switch (Application.systemLanguage.ToString())
        {
            case "English":
                setLangeuage("English");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "ChineseSimplified":
                setLangeuage("ChineseSimplified");
                AudioManager.instance.SetVoiceLoadPath("ChineseSimplified");
                break;
            case "ChineseTraditional":
                setLangeuage("ChineseTraditional");
                AudioManager.instance.SetVoiceLoadPath("ChineseSimplified");
                break;
            case "Korean":
                setLangeuage("Korean");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Portuguese":
                setLangeuage("Portuguese");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "French":
                setLangeuage("French");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "German":
                setLangeuage("German");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Spanish":
                setLangeuage("Spanish");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Russian":
                setLangeuage("Russian");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Italian":
                setLangeuage("Italian");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Dutch":
                setLangeuage("Dutch");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            case "Japanese":
                setLangeuage("Japanese");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
            default:
                setLangeuage("English");
                AudioManager.instance.SetVoiceLoadPath("English");
                break;
        }
    }
    public Font GetFont()
    {

        return CurrentFont;
    }

    public bool GetisArabic()
    {
        return isArabic;
    }

    public JsonData GetUILanguage()
    {
        return currentUILanguage;
    }
    public string GetLanguageName()
    {
        return CurrentLanguageName;
    }
    /// <summary>
    /// Reads the English table straight from the parsed JSON, whatever language is active;
    /// GetChineseStr and GetEnglishStr do the same per key.
    /// </summary>
    public JsonData GetEnglishLanguage()
    {
        return UIjd["Language"][0]["English"][0];
    }

    public string GetChineseStr(string tempkey)
    {
        return UIjd["Language"][0]["ChineseSimplified"][0][tempkey].ToString();
    }
    public string GetEnglishStr(string tempkey)
    {
        return UIjd["Language"][0]["English"][0][tempkey].ToString();
    }
    /// <summary>
    /// Looks the key up in the active table, so the same key yields different text after
    /// setLangeuage switches language.
    /// </summary>
    public string GetTargetStr(string key)
    {
        return currentUILanguage[key].ToString();
    }

}
