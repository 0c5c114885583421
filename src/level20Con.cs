/*
 * Picks the English panel or the other-language panel for this level, puts the localized "actions"
 * name and font into the latter, and wires the name buttons to the "actions" voice. RefreshText
 * runs at the start of Start, before any listener is added.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
public class level20Con : MonoBehaviour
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
        // Listeners are wired only in Start, so RefreshText can be called again without stacking
        // handlers.
        transform.Find("English/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("actions");
        });
        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("actions");
        });
        // This is the one button that plays through PlayVoice; the other two use PlayEnglishVoice.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayVoice("actions");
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
            // Text and font are set only on the other-language panel; the "actions" key comes from
            // the table fetched above.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["actions"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font=LanguageManager.instance.GetFont();
        }
    }
}
