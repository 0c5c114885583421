/*
 * Manages the vegetables level's name header. RefreshText shows either the English panel or the
 * other-language panel, and for the latter sets its label from the UI language table with
 * LanguageManager's font. Start attaches the name buttons to English and localized "vegetables"
 * voice clips.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems.Tutorial;
using UnityEngine.Events;
using LitJson;
using UnityEngine.EventSystems;

public class level16Con : MonoBehaviour
{
    /// <summary>
    /// UI string table, reloaded on every RefreshText call.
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
            // Plays the English "vegetables" clip from the English-only panel.
            AudioManager.instance.PlayEnglishVoice("vegetables");
        });

        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayEnglishVoice("vegetables");
        });

        // Native-language playback of "vegetables"; this button lives only in the other panel.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayVoice("vegetables");
        });

    }


    public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();

        // Any name but the exact string "English" routes to the other-language panel.
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
            // The translated label uses key "vegetables", and its font is swapped in the same step
            // so the text renders in the current language's font.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["vegetables"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        }

    }

}
