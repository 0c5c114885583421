/*
 * Controls the colors level header, showing an English panel or a panel for other languages.
 * RefreshText sets which panel is active and, outside English, fills the native label and font
 * from LanguageManager. Start wires each name button to the English or localized "colors" voice
 * clip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems.Tutorial;
using UnityEngine.Events;
using LitJson;
using UnityEngine.EventSystems;

public class level13Con : MonoBehaviour
{
    /// <summary>
    /// Most recent UI language table, set by RefreshText.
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
            // In English mode the only name button speaks the English word for "colors".
            AudioManager.instance.PlayEnglishVoice("colors");
        });

        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayEnglishVoice("colors");
        });

        // The localized voice for "colors" is reachable only from the other-language panel.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayVoice("colors");
        });

    }

   public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();

        // Any language name other than exactly "English" counts as "other" here.
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
            // The label shows the table entry under "colors" in the font LanguageManager supplies,
            // and it is rewritten on each call.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["colors"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        }

    }

}
