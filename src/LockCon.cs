/*
 * Drives a lock panel for paid content. On start it hides the alllock overlay once the full
 * version has been bought, and it hides the rating button once PlayerPrefs holds Evalute = 1. The
 * lock button opens a new shop page on the scene object named Canvas. The rating button asks for a
 * rating and subscribes to the plugin's success event, whose handler stores the flag and hides the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
public class LockCon : MonoBehaviour
{
    public static LockCon instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        RefreshLock();
    }
    public void LockBtnClick(Button button)
    {
        AudioManager.instance.PlayButtonSound();
        UIManager.instance.ShowShop(GameObject.Find("Canvas").transform);
    }
    public void EvaluteBtnClick(Button button)
    {
        AudioManager.instance.PlayButtonSound();

        AnalyAdapter.getInstance().rateus();
        // Taken off first, so repeated taps leave one subscription.
        PluginManager.Instance.OnRateusSuccedEvent -= RateUsSucceed;
        PluginManager.Instance.OnRateusSuccedEvent += RateUsSucceed;
    }
    private void OnDestroy()
    {
        PluginManager.Instance.OnRateusSuccedEvent -= RateUsSucceed;
    }
    void RateUsSucceed()
    {
        PlayerPrefs.SetInt("Evalute", 1);
        transform.Find("btn_evalute").gameObject.SetActive(false);
        // Unsubscribes after the first success, so later success events do not run this handler
        // again.
        PluginManager.Instance.OnRateusSuccedEvent -= RateUsSucceed;
    }
    //刷新页面
    public void RefreshLock()
    {
        transform.Find("alllock").gameObject.SetActive(!IapManager.instance.isBuyFullversion());
        // GetInt returns 0 when the key was never set, so the button stays visible until a rating
        // has succeeded at least once.
        if(PlayerPrefs.GetInt("Evalute")==1)
        {
            transform.Find("btn_evalute").gameObject.SetActive(false);
        }
    }


}
