/*
 * Shows the English or other-language panel for this level, fills the latter with the localized
 * "food" name and font, and plays the "food" voice from its name buttons. It also drives a bobbing
 * "tip" marker. Start sets it bobbing when TipsManager asks for the choose-level tip. While the
 * tip is visible, each name-button click moves it next to "btn_0" and restarts its bob.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
public class level1Con : MonoBehaviour
{
    /// <summary>
    /// Reloaded on every RefreshText call, so it always holds the table for the current language.
    /// </summary>
    private JsonData UIjsondate;
    private float timer;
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
        // The listeners are added once here, so repeated RefreshText calls add no duplicate
        // handlers.
        transform.Find("English/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("food");
            if (transform.Find("tip").gameObject.activeSelf)
            {
                // DOKill stops the running loop first; otherwise the old tween would keep writing
                // y and fight the new one.
                transform.Find("tip").GetComponent<RectTransform>().DOKill();
                // tip and btn_0 are both direct children of this object, so their anchored
                // positions share a parent. With btn_0 at (200, 100), tip lands at (250, 50).
                transform.Find("tip").GetComponent<RectTransform>().anchoredPosition = transform.Find("btn_0").GetComponent<RectTransform>().anchoredPosition + new Vector2(50, -50);
                // The new loop starts from that spot and yoyos 10 units down over 1 second and
                // back, forever: y goes 50, 40, 50 in the example.
                transform.Find("tip").GetComponent<RectTransform>().DOAnchorPosY(transform.Find("tip").GetComponent<RectTransform>().anchoredPosition.y-10, 1f).SetLoops(-1, LoopType.Yoyo);
            }
        });
        transform.Find("other/btn_englishname").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayEnglishVoice("food");
            if (transform.Find("tip").gameObject.activeSelf)
            {
                transform.Find("tip").GetComponent<RectTransform>().DOKill();
                transform.Find("tip").GetComponent<RectTransform>().anchoredPosition = transform.Find("btn_0").GetComponent<RectTransform>().anchoredPosition + new Vector2(50, -50);
                transform.Find("tip").GetComponent<RectTransform>().DOAnchorPosY(transform.Find("tip").GetComponent<RectTransform>().anchoredPosition.y-10, 1f).SetLoops(-1, LoopType.Yoyo);
            }
        });
        // Same tip handling as the two English-name buttons, but the clip comes from PlayVoice.
        transform.Find("other/btn_othername").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayVoice("food");
            if (transform.Find("tip").gameObject.activeSelf)
            {
                transform.Find("tip").GetComponent<RectTransform>().DOKill();
                transform.Find("tip").GetComponent<RectTransform>().anchoredPosition = transform.Find("btn_0").GetComponent<RectTransform>().anchoredPosition + new Vector2(50,-50);
                transform.Find("tip").GetComponent<RectTransform>().DOAnchorPosY(transform.Find("tip").GetComponent<RectTransform>().anchoredPosition.y-10, 1f).SetLoops(-1, LoopType.Yoyo);
            }
        });
        if (TipsManager.instance.GetisShowTips()&&TipsManager.instance.GetChooseLevelTip())
        {
            // Both TipsManager checks must pass. This bob goes up 10 from the tip's current spot,
            // unlike the downward bob set after a click.
            transform.Find("tip").GetComponent<RectTransform>().DOAnchorPosY(transform.Find("tip").GetComponent<RectTransform>().anchoredPosition.y+10, 1f).SetLoops(-1, LoopType.Yoyo);
            transform.Find("tip").gameObject.SetActive(true);
        }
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
            // Only the other-language panel gets text and font; the "food" key is read from the
            // table loaded just above.
            transform.Find("other/txt_othername").GetComponent<Text>().text = UIjsondate["food"].ToString();
            transform.Find("other/txt_othername").GetComponent<Text>().font=LanguageManager.instance.GetFont();
        }
    }
}
