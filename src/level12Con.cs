/*
 * Drives the house level's title area. RefreshText chooses between the English-only panel and the
 * other-language panel and localizes the latter's label. Start attaches voice playback to the name
 * buttons, where English-name buttons play the English "house" clip and the native-name button
 * plays the localized one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems.Tutorial;
using UnityEngine.Events;
using LitJson;
using UnityEngine.EventSystems;

public class level12Con : MonoBehaviour
{
    /// <summary>
    /// Language table cached by the last RefreshText call.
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
            // Pressing the English panel's name button plays the English pronunciation for
            // "house".
            AudioManager.instance.PlayEnglishVoice("house");
        });

        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayEnglishVoice("house");
        });

        // The other-language panel offers both voices: the button above gives English, and this
        // one gives the current language.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayVoice("house");
        });

    }

   public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();

        // Language selection is a plain string equality with "English"; nothing else shows the
        // English panel.
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
            // The label key here is "house stuff" while the voice clips use "house"; the text
            // lookup and the audio lookup are independent.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["house stuff"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        }

    }

}
