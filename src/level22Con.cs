/*
 * Shows the English panel or the other-language panel for this level, fills the latter with the
 * localized "school" name and font, and lets the name buttons play the "school" voice. Start calls
 * RefreshText first, then registers the listeners a single time.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
public class level22Con : MonoBehaviour
{
    private JsonData UIjsondate;
	// Use this for initialization
	void Start ()
    {
        RefreshText();
        if (LanguageManager.instance.GetLanguageName()=="English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
        }
        // Registering here rather than in RefreshText keeps repeated refreshes from adding
        // duplicate handlers.
        transform.Find("English/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("school");
        });
        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("school");
        });
        // Only this button goes through PlayVoice; the English-name buttons use PlayEnglishVoice.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayVoice("school");
        });
    }
     public void RefreshText()
    {
        UIjsondate = LanguageManager.instance.GetUILanguage();
        if(LanguageManager.instance.GetLanguageName()=="English")
        {
            transform.Find("English").gameObject.SetActive(true);
            transform.Find("other").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("English").gameObject.SetActive(false);
            transform.Find("other").gameObject.SetActive(true);
            // No text or font is set for the English panel; the "school" key is read from the
            // table just loaded.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["school"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font=LanguageManager.instance.GetFont();
        }
    }
}
