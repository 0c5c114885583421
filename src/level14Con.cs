/*
 * Sets up the numbers level's name display. RefreshText toggles the English and other-language
 * panels and, for non-English languages, puts the translated word and matching font on the other
 * panel's label. Start binds the name buttons to English and current-language voice clips keyed
 * "numbers".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems.Tutorial;
using UnityEngine.Events;
using LitJson;
using UnityEngine.EventSystems;

public class level14Con : MonoBehaviour
{
    /// <summary>
    /// Table of UI strings read from LanguageManager by RefreshText.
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
            // The English-panel name button and the other panel's English-name button share the
            // English clip "numbers".
            AudioManager.instance.PlayEnglishVoice("numbers");
        });

        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayEnglishVoice("numbers");
        });

        // Speaks "numbers" in the current language; only the other panel has this button.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayVoice("numbers");
        });

    }

    public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();

        // Compared by exact name: "English" selects the English panel, and anything else selects
        // the other panel.
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
            // The other panel's label is filled from key "numbers", and its font comes from
            // LanguageManager so it fits the current language.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["numbers"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        }

    }

}
