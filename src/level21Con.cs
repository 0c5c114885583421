/*
 * Chooses between the English panel and the other-language panel for this level, writes the
 * localized "wardrobe" name and font into the latter, and hooks the name buttons to the "wardrobe"
 * voice. Start calls RefreshText before adding listeners, and it adds them only once.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
public class level21Con : MonoBehaviour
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
        // Kept out of RefreshText so that a second RefreshText call does not register these
        // handlers twice.
        transform.Find("English/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("wardrobe");
        });
        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("wardrobe");
        });
        // Unlike the two English-name buttons, this one plays through PlayVoice.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayVoice("wardrobe");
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
            // The English panel is left untouched; the "wardrobe" key is looked up in the table
            // loaded at the top of this method.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["wardrobe"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font=LanguageManager.instance.GetFont();
        }
    }
}
