/*
 * Provides one persistent UI helper that loads page prefabs from Resources and places them under a
 * given canvas. It also locks the screen, clears children, spawns particles and caches a
 * world-space screen size. Prefab references are static and loaded on first use. The parental gate
 * and the settings page are kept as single instances and reactivated, while the shop, relax,
 * rating, exchange, about, ad and unlock pages are instantiated anew on every call. Screen lock
 * and unlock both work by toggling the EventSystem found by name, through coroutines run on this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static readonly float LevelUpTime = 2f;

    public static readonly float PeriodUpTime = 2f;

    private static UIManager _instance;
    /// <summary>
    /// When no instance is registered, this creates a GameObject named UIManager carrying the
    /// component, so callers always get an object to call on.
    /// </summary>
    public static UIManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject();
                go.name = "UIManager";
                _instance = go.AddComponent<UIManager>();
                _instance.isAwakeInit = false;
            }
            return _instance;
        }
    }

    /// <summary>
    /// True for instances placed in a scene; the getter sets it to false on the instance it
    /// creates.
    /// </summary>
    private bool isAwakeInit = true;

    /// <summary>
    /// A negative value means the size has not been measured yet. GetScreenSize fills both fields
    /// on its first call and returns the stored values afterwards.
    /// </summary>
    private float screenWidth = -1;

    private float screenHeight = -1;

    /// <summary>
    /// These are static, so the loaded prefab and the one reused gate are shared by any UIManager
    /// instance across scene loads. If the gate object is destroyed, Unity's null check makes the
    /// next call build a new one.
    /// </summary>
    private static GameObject parentalGatePrefab;
    private static GameObject parentalGate;

    private static GameObject settingPrefab;
    private static GameObject settingInst;

    private static GameObject releaxPrefab;

    private static GameObject shopPrefab;
    private static GameObject EvalutePrefab;

    private static GameObject ExchangePrefab;

    private static GameObject AboutPagePrefab;

    private static GameObject ADshowPrefab;
    private static GameObject unlockPrefab;

    private void Awake()
    {
        // A scene-placed instance survives scene loads and becomes the shared instance; the copy
        // that loading its scene again brings gives way to the one kept.
        if (isAwakeInit == true)
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
            _instance = this;
        }
    }

    private void OpenScene(string sceneName, float delayTime = 0, bool syncOpen = false)
    {



    }

    /// <summary>
    /// Blocks input by disabling the EventSystem after a 0.01 s wait. A positive unlockTime
    /// re-enables it that many seconds after the lock; zero or the default -1 leaves it locked
    /// until UnlockScreen is called.
    /// </summary>
    public void LockScreen(float unlockTime = -1)
    {
        StartCoroutine(LockScreenCoroutine(unlockTime));
    }

    public void UnlockScreen()
    {
        // A lock still waiting out its 0.01 s would otherwise land after this unlock.
        StopAllCoroutines();
        StartCoroutine(UnlockScreenCoroutine(0));
    }

    public IEnumerator LockScreenCoroutine(float unlockTime)
    {
        yield return new WaitForSeconds(0.01f);

        // Requires an active object named EventSystem in the current scene.
        GameObject go = GameObject.Find("EventSystem");
        UnityEngine.EventSystems.EventSystem eventSystem = go.GetComponent<UnityEngine.EventSystems.EventSystem>();
        eventSystem.enabled = false;

        if (unlockTime > 0)
        {
            StartCoroutine(UnlockScreenCoroutine(unlockTime));
        }
    }

    /// <summary>
    /// Waits the given number of seconds, then turns the EventSystem off and back on, so it ends up
    /// enabled whatever its earlier state was.
    /// </summary>
    public IEnumerator UnlockScreenCoroutine(float time)
    {
        yield return new WaitForSeconds(time);

        GameObject go = GameObject.Find("EventSystem");
        UnityEngine.EventSystems.EventSystem eventSystem = go.GetComponent<UnityEngine.EventSystems.EventSystem>();
        eventSystem.enabled = false;
        eventSystem.enabled = true;
    }

    /// <summary>
    /// A null transform is ignored. Destroy takes effect at the end of the frame, so the children
    /// can be iterated while they are being destroyed, but they remain present until then.
    /// </summary>
    public static void DestroyChildren(Transform transform)
    {
        if (transform == null)
        {
            return;
        }
        foreach (Transform t in transform)
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Loads the prefab from Resources on every call, with no caching. It starts only the particle
    /// systems that do not play on awake, because those that do have already started when
    /// instantiated.
    /// </summary>
    public void ShowParticle3D(Transform parent, Vector3 pos, string path)
    {
        Transform particle = GameObject.Instantiate(Resources.Load<GameObject>(path)).transform;
        // Assigning the parent keeps the world position, and the next line then overwrites it with
        // the local position.
        particle.parent = parent;
        particle.localPosition = pos;
        ParticleSystem[] pss = particle.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            if (!pss[i].playOnAwake)
            {
                pss[i].Play();
            }
        }
    }

    /// <summary>
    /// Only a non-null canvas loads, creates, resets or reparents the gate. The return value is
    /// taken from whatever gate the static field currently holds.
    /// </summary>
    public ParentalGate ShowParentalGate(Transform canvas)
    {
        if (canvas != null)
        {
            if (parentalGatePrefab == null)
            {
                parentalGatePrefab = Resources.Load<GameObject>("UIPrefab/ParentalGate");
            }

            if (parentalGate == null)
            {
                parentalGate = GameObject.Instantiate(parentalGatePrefab);
            }
            parentalGate.SetActive(true);
            parentalGate.GetComponent<ParentalGate>().RefreshText();
            // SetParent keeps world transforms by default, so the scale is reset to one and both
            // offsets are zeroed. This makes a stretch-anchored RectTransform fill the canvas.
            parentalGate.transform.SetParent(canvas);
            parentalGate.transform.localScale = Vector3.one;
            parentalGate.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            parentalGate.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }
        return parentalGate.GetComponent<ParentalGate>();
    }

    public void ShowGameSetting(Transform canvas, bool normalSetting = true)
    {
        if (canvas != null)
        {
            if (settingPrefab == null)
            {
                settingPrefab = Resources.Load<GameObject>("Prefabs/GameSetting/GameSetting");
            }

            if (settingInst == null)
            {
                settingInst = GameObject.Instantiate(settingPrefab);
            }

            settingInst.SetActive(true);
            settingInst.transform.SetParent(canvas);
            settingInst.transform.localScale = Vector3.one;
            settingInst.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            settingInst.GetComponent<RectTransform>().offsetMin = Vector2.zero;

            // Moves the reused page to the end of the canvas's children, so it draws above any
            // pages added since it was last shown.
            settingInst.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Builds a new page on each call and returns it, or returns null for a null canvas. The caller
    /// decides when the page goes away.
    /// </summary>
    public GameObject ShowReleax(Transform canvas)
    {
        if (canvas != null)
        {
            if (releaxPrefab == null)
            {
                releaxPrefab = Resources.Load<GameObject>("Prefabs/Releax/Releax");
            }

            GameObject go = GameObject.Instantiate(releaxPrefab);
            go.SetActive(true);
            go.transform.SetParent(canvas);
            go.transform.localScale = Vector3.one;
            go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            go.GetComponent<RectTransform>().offsetMin = Vector2.zero;

            return go;
        }
        return null;
    }

    /// <summary>
    /// Measures the visible world area on the plane that lies Abs(camera z) in front of the main
    /// camera, mirroring the top-right viewport corner about the camera's x and y. Example: a
    /// camera at (0, 0, -10) with the corner at (5, 3) gives leftX -5, rightX 5, width 10 and
    /// height 6. The first result is cached, so later camera moves or resolution changes are not
    /// picked up.
    /// </summary>
    public Vector2 GetScreenSize()
    {
        if (screenWidth >= 0 && screenHeight >= 0)
        {
            return new Vector2(screenWidth, screenHeight);
        }
        else
        {
            float leftX, rightX, topY, bottomY;

            Vector3 topEdge = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Mathf.Abs(Camera.main.transform.position.z)));
            leftX = Camera.main.transform.position.x - (topEdge.x - Camera.main.transform.position.x);
            rightX = topEdge.x;
            topY = topEdge.y;
            bottomY = Camera.main.transform.position.y - (topEdge.y - Camera.main.transform.position.y);
            screenWidth = rightX - leftX;
            screenHeight = topY - bottomY;


            return new Vector2(screenWidth, screenHeight);
        }
    }
    /// <summary>
    /// Works like ShowReleax: a new shop instance on every call, returned to the caller, or null
    /// when the canvas is null.
    /// </summary>
    public GameObject ShowShop(Transform canvas)
    {
        if (canvas != null)
        {
            if (shopPrefab == null)
            {
                shopPrefab = Resources.Load<GameObject>("Lorrofen/UI_shopall");
            }

            GameObject go = GameObject.Instantiate(shopPrefab);
            go.SetActive(true);
            go.transform.SetParent(canvas);
            go.transform.localScale = Vector3.one;
            go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            go.GetComponent<RectTransform>().offsetMin = Vector2.zero;

            return go;
        }
        return null;
    }
    /// <summary>
    /// Creates a new page on each call and gives it a fixed name, so repeated calls stack several
    /// objects with the same name. Nothing is returned, and a null canvas does nothing.
    /// </summary>
    public void ShowEvalute(Transform canvas)
    {

        if (canvas != null)
        {
            if (EvalutePrefab == null)
            {
                EvalutePrefab = Resources.Load<GameObject>("Lorrofen/UI_EvalutePage");
            }

            GameObject go = GameObject.Instantiate(EvalutePrefab);
            go.name = "Evalute";
            go.SetActive(true);
            go.transform.SetParent(canvas);
            go.transform.localScale = Vector3.one;
            go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            go.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }
    }
    /// <summary>
    /// Follows the same pattern as ShowEvalute, naming the instance UI_Exchange.
    /// </summary>
    public void ShowExchangePage(Transform canvas)
    {
        if (canvas != null)
        {
            if (ExchangePrefab == null)
            {
                ExchangePrefab = Resources.Load<GameObject>("Lorrofen/UI_Exchange");
            }

            GameObject go = GameObject.Instantiate(ExchangePrefab);
            go.name = "UI_Exchange";
            go.SetActive(true);
            go.transform.SetParent(canvas);
            go.transform.localScale = Vector3.one;
            go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            go.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }
    }
    /// <summary>
    /// Follows the same pattern as ShowEvalute, naming the instance AboutUs.
    /// </summary>
    public void ShowAboutPage(Transform canvas)
    {
        if (canvas != null)
        {
            if (AboutPagePrefab == null)
            {
                AboutPagePrefab = Resources.Load<GameObject>("Lorrofen/UI_AboutUs");
            }

            GameObject go = GameObject.Instantiate(AboutPagePrefab);
            go.name = "AboutUs";
            go.SetActive(true);
            go.transform.SetParent(canvas);
            go.transform.localScale = Vector3.one;
            go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            go.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }
    }
    /// <summary>
    /// Follows the same pattern as ShowEvalute, naming the instance ADTip.
    /// </summary>
    public void ShowADPage(Transform canvas)
    {
        if (canvas != null)
        {
            if (ADshowPrefab == null)
            {
                ADshowPrefab = Resources.Load<GameObject>("Lorrofen/UI_ADtip");
            }

            GameObject go = GameObject.Instantiate(ADshowPrefab);
            go.name = "ADTip";
            go.SetActive(true);
            go.transform.SetParent(canvas);
            go.transform.localScale = Vector3.one;
            go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            go.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }
    }
    /// <summary>
    /// Follows the same pattern as ShowEvalute, naming the instance evaluteUnlock.
    /// </summary>
    public void ShowUnlockPage(Transform canvas)
    {
        if (canvas != null)
        {
            if (unlockPrefab == null)
            {
                unlockPrefab = Resources.Load<GameObject>("Lorrofen/evaluteUnlock");
            }

            GameObject go = GameObject.Instantiate(unlockPrefab);
            go.name = "evaluteUnlock";
            go.SetActive(true);
            go.transform.SetParent(canvas);
            go.transform.localScale = Vector3.one;
            go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            go.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }
    }
}
