/*
 * Builds the space level's two-language name header. RefreshText picks which of the English and
 * other panels is active, and for non-English languages it writes the translated name into the
 * other panel. Start then hooks the name buttons so each one speaks "space" in English or in the
 * current language.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems.Tutorial;
using UnityEngine.Events;
using LitJson;
using UnityEngine.EventSystems;

public class level11Con : MonoBehaviour
{
    /// <summary>
    /// Holds the UI language table most recently fetched by RefreshText.
    /// </summary>
    JsonData UIjsondate;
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

        //添加点击事件
        transform.Find("English/btn_englishname").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Both English-name buttons, in either panel, route to PlayEnglishVoice with the same
            // key.
            AudioManager.instance.PlayEnglishVoice("space");
        });

        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayEnglishVoice("space");
        });

        // The native-name button exists only under the other panel and uses PlayVoice with the
        // current-language clip.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayVoice("space");
        });

    }

    public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();

        // Only the exact string "English" selects the English panel; every other language name
        // shows the other panel.
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
            // The translated label is looked up under "space" and paired with the language's font,
            // so both change together on each refresh.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["space"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        }

    }

}
