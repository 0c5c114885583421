/*
 * Sets up the garden level's name header. RefreshText shows the English panel or the
 * other-language panel, and in the latter fills its label from the UI language table. Start then
 * binds the name buttons to English or localized voice clips keyed "garden".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems.Tutorial;
using UnityEngine.Events;
using LitJson;
using UnityEngine.EventSystems;

public class level10Con : MonoBehaviour
{
    /// <summary>
    /// UI language table loaded by RefreshText and read only there.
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
            // This button and the other panel's English-name button both play the same English
            // clip.
            AudioManager.instance.PlayEnglishVoice("garden");
        });

        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayEnglishVoice("garden");
        });

        // Only the other-language panel has a native-name button; it plays the localized clip for
        // the same key.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayVoice("garden");
        });

	}

   public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();

        // Exact match on "English"; any other language name falls through to the other panel.
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
            // Label text comes from key "garden", and the font is set with it, so text and font
            // follow the current language together.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["garden"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        }
    }

}
