/*
 * Runs the start screen. Awake counts launches in PlayerPrefs to decide whether tips are shown.
 * Start shows the banner and native icon ad, runs the purchase check, plays music, applies the
 * localized logo and wires the play and settings buttons. A rate-us success callback stores a
 * flag, and that handler is removed on success or on destroy, whichever comes first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine.Purchasing;

public class UI_startscene : MonoBehaviour
{

    /// <summary>
    /// UI text table fetched again on every ChangeSign call.
    /// </summary>
    JsonData UIjsondata;

    /// <summary>
    /// Prefix of the logo sprite path under Resources; the language name is appended, so "English"
    /// gives StartScene/logo/logo_English.
    /// </summary>
    string signTexPath = "StartScene/logo/logo_";

    void Awake()
    {
        // A missing key reads as 0, so the first three runs (0, 1, 2 become 1, 2, 3) show tips;
        // from 3 on the counter stops growing and tips stay off.
        int gameTime = PlayerPrefs.GetInt("GameTime");
        if (gameTime < 3)
        {
            gameTime++;
            PlayerPrefs.SetInt("GameTime", gameTime);
            TipsManager.instance.SetisShowTips(true);
        }
        else
        {
            TipsManager.instance.SetisShowTips(false);
        }
    }

    void Start()
    {

        ADManager.instance.Showbanner();

        IapManager.instance.CheckIAP();

        PluginManager.Instance.ShowNativeIconAd();

        PluginManager.Instance.OnRateusSuccedEvent +=rateusSucceed;

        GameData.instance.isShowEvalute();
        AudioManager.instance.PlayBgMusic();

        ChangeSign();

        transform.Find("btn_play").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayButtonSound();
            SceneManager.LoadScene("ChooseLevel");
        });

        transform.Find("btn_parent").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayButtonSound();

            // Moves the shared settings panel under the Canvas; scale 1 and zero offsets make its
            // edges match its anchors, and normalSetting runs before it becomes visible.
            GameSettingCon.instance.gameObject.transform.SetParent(GameObject.Find("Canvas").transform);
            GameSettingCon.instance.gameObject.transform.localScale = new Vector3(1, 1, 1);
            GameSettingCon.instance.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            GameSettingCon.instance.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            GameSettingCon.instance.normalSetting();
            GameSettingCon.instance.gameObject.SetActive(true);

        });

    }
    public void ChangeSign()
    {
        UIjsondata = LanguageManager.instance.GetUILanguage();

        transform.Find("btn_evalute/txt_evalute").GetComponent<Text>().text = UIjsondata["Rate Us"].ToString();
        transform.Find("btn_evalute/txt_evalute").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        // Reads the current language each call, so calling it again swaps the logo; SetNativeSize
        // then resizes the image to the new sprite.
        transform.Find("sign").GetComponent<Image>().sprite = Resources.Load<Sprite>(signTexPath + LanguageManager.instance.GetLanguageName());
        transform.Find("sign").GetComponent<Image>().SetNativeSize();
    }

    public void EvaluteBtnClick(Button button)
    {
        AudioManager.instance.PlayButtonSound();
        AnalyAdapter.getInstance().rateus();
    }


    private void rateusSucceed()
    {
        // Unsubscribes before saving, so later success events no longer reach this component.
        PluginManager.Instance.OnRateusSuccedEvent -= rateusSucceed;
        PlayerPrefs.SetInt("Evalute", 1);
    }

    private void OnDestroy()
    {
        // Removing a handler that rateusSucceed already removed leaves the event unchanged.
        PluginManager.Instance.OnRateusSuccedEvent -= rateusSucceed;
    }

}
