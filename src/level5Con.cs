/*
 * Localizes the title panel for the feelings topic. Under English only the English child is shown;
 * otherwise the other child is shown, with its name text and font taken from LanguageManager.
 * Start wires the English-voice buttons on both panels and the localized-voice button on the other
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class level5Con : MonoBehaviour
{
    JsonData UIjsondate;

    /// <summary>
    /// RefreshText has already chosen the active panel, so the same toggling here gives the same
    /// result.
    /// </summary>
    void Start()
    {
        RefreshText();

        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
        }

        // Listeners are only added in Start, so calling RefreshText again after a language change
        // does not stack them.
        transform.Find("English/btn_englishname").GetComponent<Button>().onClick.AddListener(
            () => { AudioManager.instance.PlayEnglishVoice("feelings"); }
        );
        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(
            () => { AudioManager.instance.PlayEnglishVoice("feelings"); }
        );
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(
            () => { AudioManager.instance.PlayVoice("feelings"); }
        );
    }
    public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);

            // The UI language table is indexed with the same feelings key the voice buttons use.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["feelings"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        }
    }
}
