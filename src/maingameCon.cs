/*
 * Runs the main game screen for one word at a time: it shows the word's picture and names, builds
 * a letter grid sized to the word, and then moves on to the next word or back to level selection.
 * GameData's current thing ends in one digit. The button handlers and GameRefresh strip that digit
 * to get the word key, and GameEnding reads it as the word's index. Start refreshes once and wires
 * the buttons; GameEnding calls GameRefresh again until index 9.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;

public class maingameCon : MonoBehaviour
{
    string targetTexpath = "Texture/2_maingame/";
    string gamePrefabpath = "GamePrefab/3_maingame/";
    /// <summary>
    /// Localized names for the current UI language, keyed by word; reloaded on every refresh.
    /// </summary>
    JsonData UIjsondata;
    /// <summary>
    /// Most recently built grid; each refresh replaces the reference with a new instance.
    /// </summary>
    GameObject go;
    void Start()
    {
        AudioManager.instance.PlayGameBgMusic();
        GameRefresh();
        transform.Find("btn_quit").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayButtonSound();
            // Shows an interstitial ad, passing "homepage", before leaving for ChooseLevel.
            ADManager.instance.ShowInterstitialVideoAd("homepage");
            SceneManager.LoadScene("ChooseLevel");
        });
        transform.Find("targetInfo/english_bg").GetComponent<Button>().onClick.AddListener(() =>
        {
            string s = GameData.instance.getcurrentThing();
            // Drops the trailing index digit, so "cat3" becomes the word key "cat".
            s = s.Substring(0, (s.Length - 1));
            AudioManager.instance.PlayEnglishVoice(s);
            AudioManager.instance.PlayButtonSound();
        });
        transform.Find("targetInfo/location_bg").GetComponent<Button>().onClick.AddListener(() =>
        {
            string s = GameData.instance.getcurrentThing();
            s = s.Substring(0, (s.Length - 1));
            AudioManager.instance.PlayVoice(s);
            AudioManager.instance.PlayButtonSound();
        });
    }
    public void GameRefresh()
    {
        //正确的目标物体
        //生成游戏界面 3-6

        int a = UnityEngine.Random.Range(0, 2);
        // a is 0 or 1 and picks one of two matching background and quit-button sprite pairs; the
        // background lives on a sibling under the parent.
        if (a==0)
        {
            transform.parent.Find("bg").GetComponent<Image>().sprite= Resources.Load<Sprite>(targetTexpath+ "game_bg1");
            transform.Find("btn_quit").GetComponent<Image>().sprite = Resources.Load<Sprite>(targetTexpath + "return_btn1");
        }
        else
        {
            transform.parent.Find("bg").GetComponent<Image>().sprite = Resources.Load<Sprite>(targetTexpath + "game_bg2");
            transform.Find("btn_quit").GetComponent<Image>().sprite = Resources.Load<Sprite>(targetTexpath + "return_btn2");
        }
        UIjsondata = LanguageManager.instance.GetUILanguage();

        string targetLetter = GameData.instance.getcurrentThing();
        targetLetter = targetLetter.Substring(0,(targetLetter.Length-1));
        // Word pictures sit in one folder per level under targetTexpath, named by the word key.
        string s = targetTexpath + GameData.instance.getcurrentLevel() + "/" + targetLetter;
        transform.Find("targetInfo/targetTex").GetComponent<Image>().sprite = Resources.Load<Sprite>(s);
        // Resizes the image to the loaded sprite's own pixel size.
        transform.Find("targetInfo/targetTex").GetComponent<Image>().SetNativeSize();
        // The English name comes from the English table and the other name from the current UI
        // language table, both keyed by the word.
        transform.Find("targetInfo/english_bg/english_name").GetComponent<Text>().text = LanguageManager.instance.GetEnglishLanguage()[targetLetter].ToString();
        transform.Find("targetInfo/location_bg/location_name").GetComponent<Text>().text = UIjsondata[targetLetter].ToString();
        transform.Find("targetInfo/location_bg/location_name").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        if (LanguageManager.instance.GetLanguageName() == "English")
        {
            transform.Find("targetInfo/location_bg").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("targetInfo/location_bg").gameObject.SetActive(true);
        }
        // Word length chooses the grid prefab and its generator component; a length outside 3 to 6
        // builds no grid.
        switch (targetLetter.Length)
        {
            case 3:
                //生成prefab-3
                go = Resources.Load(gamePrefabpath + "game_3") as GameObject;
                go = Instantiate(go);
                // SetParent keeps the world transform by default, so local position and scale are
                // set afterwards.
                go.transform.SetParent(gameObject.transform);
                go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(205, -60, 0);
                go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                // Called right after Instantiate, before the grid's Start, so the grid's word
                // cells are known when its tip is set up.
                go.GetComponent<GenerateLetterThree>().GenerateLetter(targetLetter);
                break;
            case 4:
                //生成prefab-4
                go = Resources.Load(gamePrefabpath + "game_4") as GameObject;
                go = Instantiate(go);
                go.transform.SetParent(gameObject.transform);
                go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(205, -60, 0);
                go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                go.GetComponent<GenerateLetterFour>().GenerateLetter(targetLetter);
                break;
            case 5:
                //生成prefab-5
                go = Resources.Load(gamePrefabpath + "game_5") as GameObject;
                go = Instantiate(go);
                go.transform.SetParent(gameObject.transform);
                go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(205, -60, 0);
                go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                go.GetComponent<GenerateLetterFive>().GenerateLetter(targetLetter);
                break;
            case 6:
                //生成prefab-6
                go = Resources.Load(gamePrefabpath + "game_6") as GameObject;
                go = Instantiate(go);
                go.transform.SetParent(gameObject.transform);
                go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(205, -60, 0);
                go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                go.GetComponent<GenerateLetterSix>().GenerateLetter(targetLetter);
                break;
        }

    }
    /// <summary>
    /// The last character of the current thing is parsed as the word index. At 9 the game returns
    /// to ChooseLevel; otherwise, for example, "cat3" stores index 4 and the screen is rebuilt for
    /// it.
    /// </summary>
    public void GameEnding()
    {
        string s=GameData.instance.getcurrentThing();
        int tmp=int.Parse(s[(s.Length-1)].ToString());
        if (tmp == 9)
        {
            SceneManager.LoadScene("ChooseLevel");
        }
        else
        {
            tmp = tmp + 1;
            GameData.instance.SetCurrentThing(tmp);
            GameRefresh();
        }
    }
}
