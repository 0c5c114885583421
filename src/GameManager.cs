/*
 * Runs a play-and-rest cycle for the whole app. The object survives scene loads, loads the UI
 * language and opens the start scene. Each frame it counts play time; once GameTime seconds pass,
 * it shows a RelaxPage over the Canvas and counts RelaxTime seconds before removing the page and
 * restarting both timers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public bool isDebug = true;
    public static GameManager instance;
    private float GameTime = 3600;
    private float RelaxTime = 120;
    private float gametimer;
    private float relaxtimer;
    private float adtimer;

    private bool isshowAd;

    private GameObject relaxG;
    void Awake()
    {
        instance = this;
        // Start at once loads another scene, which would otherwise destroy this object and stop
        // the timers.
        DontDestroyOnLoad(this);
    }

    private bool isKeepEyeMode = true;

    void Start()
    {
        LanguageManager.instance.LoadLanguage();
        SceneManager.LoadScene("startscene");
    }

    private string currentTransport = string.Empty;

    void Update()
    {
        if (isKeepEyeMode)
        {
            if (gametimer < GameTime)
            {
                gametimer += Time.deltaTime;
            }
            else
            {
                // The page is found by path every frame, so it must stay named "RelaxPage"
                // directly under "Canvas". The else branch passes the seconds left, e.g. 120 - 30
                // = 90.
                if (!GameObject.Find("Canvas/RelaxPage"))
                {
                    relaxG = Resources.Load("UIPrefab/RelaxPage") as GameObject;
                    relaxG = (GameObject)Instantiate(relaxG, Vector3.zero, Quaternion.identity);
                    relaxG.name = "RelaxPage";
                    relaxG.transform.SetParent(GameObject.Find("Canvas").transform);
                    relaxG.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

                    // Zero offsets stretch the page to fill its parent.
                    relaxG.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                    relaxG.GetComponent<RectTransform>().offsetMin = Vector2.zero;

                    relaxG.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    GameObject.Find("Canvas/RelaxPage").GetComponent<UI_relaxpage>().SetTime(RelaxTime - relaxtimer);
                }
                if (relaxtimer < RelaxTime)
                {
                    relaxtimer += Time.deltaTime;
                }
                else
                {
                    Destroy(GameObject.Find("Canvas/RelaxPage").gameObject);
                    gametimer = 0;
                    relaxtimer = 0;
                }
            }
        }
    }

    public void SetGameTime(int time)
    {
        GameTime = time;
        gametimer = 0;
    }
    public void SetRelaxTime(int time)
    {
        RelaxTime = time;
        relaxtimer = 0;
    }
    /// <summary>
    /// Turning the mode either way clears both timers and closes the rest page, so a break in
    /// progress ends at once.
    /// </summary>
    public void OpenKeepEyeModel(bool isopen)
    {
        isKeepEyeMode = isopen;
        gametimer = 0;
        relaxtimer = 0;
        if (relaxG)
        {
            Destroy(relaxG);
        }
    }
    public bool GetisOpneKeepEyeMode()
    {
        return isKeepEyeMode;
    }

    public void SetAdisshow(bool showad)
    {
        isshowAd = showad;
    }

    public float GetrelaxTimer()
    {
        return relaxtimer;
    }
}
