/*
 * Sets up the farm level's title panels. RefreshText makes the English panel or the other-language
 * panel active, and in the second case localizes the label text and font. Start wires the name
 * buttons to play "farm" through PlayEnglishVoice or PlayVoice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems.Tutorial;
using UnityEngine.Events;
using LitJson;
using UnityEngine.EventSystems;

public class level18Con : MonoBehaviour
{

    /// <summary>
    /// UI language table cached by RefreshText.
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
            // The English-panel name button speaks "farm" in English.
            AudioManager.instance.PlayEnglishVoice("farm");
        });

        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayEnglishVoice("farm");
        });

        // The only button that plays the current-language "farm" clip sits in the other panel.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlayVoice("farm");
        });

    }

    public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();

        // Exact comparison with "English"; other language names all take the else branch.
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
            // The label reads key "farm" from the table and takes the current language's font,
            // keeping the two in step.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["farm"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        }

    }

}
