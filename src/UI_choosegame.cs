/*
 * Sets up a level-selection page. On Start it hides the lock buttons of levels 3 to 24, scrolls
 * the level list to the category stored in GameData, and wires each lock button to show the
 * sibling UI_shoppage. The quit button plays a sound, requests an interstitial ad with placement
 * homepage, loads startscene and resets the current level to none. RefreshLock is public, so other
 * code can hide the lock buttons again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class UI_choosegame : MonoBehaviour
{
    static UnityAction jn;
    void Start()
    {
        RefreshLock();
        SetLevelPos();
        // Covers levels 3 to 24, 22 in all; no lock button is looked up for levels 1 and 2.
        // transform.Find also reaches inactive children, so the listeners attach even though
        // RefreshLock has just hidden these buttons.
        for (int i = 3; i < 25; i++)
        {
            // No loop variable is captured in the lambda, so every lock button opens the same shop
            // page.
            transform.Find(("Alllevel/content/level" + i.ToString() + "/btn_lock")).GetComponent<Button>().onClick.AddListener(delegate
            {
                // Activates a page that already exists under the parent instead of creating one
                // through UIManager.
                transform.parent.transform.Find("UI_shoppage").gameObject.SetActive(true);
            });
        }

        transform.Find("btn_quit").GetComponent<Button>().onClick.AddListener(delegate {
            AudioManager.instance.PlayButtonSound();
            ADManager.instance.ShowInterstitialVideoAd("homepage");
            // LoadScene completes in the next frame, so the SetcurrentLevel call after it still
            // runs before the scene changes.
            SceneManager.LoadScene("startscene");
            GameData.instance.SetcurrentLevel(GameData.LevelType.none);
        });

    }
    //刷新页面
    public void RefreshLock()
    {
        for (int i = 3; i < 25; i++)
        {
            transform.Find(("Alllevel/content/level" + (i.ToString()) + "/btn_lock")).gameObject.SetActive(false);
        }
    }

    //设置level页面出现时的位置
    void SetLevelPos()
    {
        switch (GameData.instance.getcurrentLevel())
        {
            case GameData.LevelType.food:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -3372f);
                break;
            case GameData.LevelType.fruit:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 838f);
                break;
            case GameData.LevelType.garden:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -720f);
                break;
            case GameData.LevelType.house:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -84f);
                break;
            case GameData.LevelType.number:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 546f);
                break;
            case GameData.LevelType.ocean:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -2914f);
                break;
            case GameData.LevelType.profession:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 1434f);
                break;
            case GameData.LevelType.space:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -430f);
                break;
            case GameData.LevelType.toys:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -1645f);
                break;
            case GameData.LevelType.vegetable:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 1150f);
                break;
            case GameData.LevelType.vehicles:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -3204f);
                break;
            case GameData.LevelType.weather:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -1059f);
                break;
            case GameData.LevelType.zoo:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 2066f);
                break;
            case GameData.LevelType.action:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 2380f);
                break;
            case GameData.LevelType.birthday:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -2620f);
                break;
            case GameData.LevelType.color:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 200f);
                break;
            case GameData.LevelType.costume:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -1984f);
                break;
            case GameData.LevelType.earth:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -1372f);
                break;
            case GameData.LevelType.farm:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 1747f);
                break;
            case GameData.LevelType.feelings:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -2237f);
                break;
            case GameData.LevelType.wardrobe:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 2663f);
                break;
            case GameData.LevelType.school:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 2954f);
                break;
            case GameData.LevelType.park:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 3311f);
                break;
            case GameData.LevelType.place:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, 3372f);
                break;
            default:
                transform.Find("Alllevel/content").GetComponent<RectTransform>().anchoredPosition = new Vector2(11f, -3372f);
                break; 
        }
    }

}
