/*
 * Shows either the English panel or the other-language panel for this level, fills the latter with
 * the localized "zoo" name and font, and makes its name buttons play the "zoo" voice. Start runs
 * RefreshText first and only then adds the listeners, once.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
public class level19Con : MonoBehaviour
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
        // Listeners are added here and not in RefreshText, so calling RefreshText again adds no
        // duplicate handlers.
        transform.Find("English/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("zoo");
        });
        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("zoo");
        });
        // Only this button uses PlayVoice; both English-name buttons call PlayEnglishVoice.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayVoice("zoo");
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
            // The English panel gets no text or font here; the "zoo" key is read from the table
            // loaded just above.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["zoo"].ToString();
             transform.Find("other/txt_othername").GetComponent<Text>().font=LanguageManager.instance.GetFont();
        }
    }
}
