using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parents' settings panel. It opens behind the parental gate; a grown-up's year of birth
/// shows the settings: the eye-rest mode and the language.
/// </summary>
public class GameSettingCon : MonoBehaviour
{
    public static GameSettingCon instance;

    /// <summary>
    /// The languages that LanguageManager.setLangeuage knows; each has a button "btn_" + name.
    /// </summary>
    public static readonly string[] languages = { "English", "Portuguese", "French", "German", "Spanish", "Russian", "Italian", "ChineseSimplified", "ChineseTraditional", "Korean", "Dutch", "Japanese" };

    /// <summary>
    /// The panel stays hidden until the start screen's parent button opens it.
    /// </summary>
    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    void Start()
    {
        Toggle eyeToggle = transform.Find("setting/toggle_eye").GetComponent<Toggle>();
        eyeToggle.isOn = GameManager.instance.GetisOpneKeepEyeMode();
        eyeToggle.onValueChanged.AddListener((isOn) =>
        {
            AudioManager.instance.PlayButtonSound();
            GameManager.instance.OpenKeepEyeModel(isOn);
        });
        foreach (string language in languages)
        {
            string languageName = language;
            transform.Find("setting/languages/btn_" + languageName).GetComponent<Button>().onClick.AddListener(() =>
            {
                AudioManager.instance.PlayButtonSound();
                LanguageManager.instance.setLangeuage(languageName);
                GameObject startscene = GameObject.Find("Canvas/UI_startscene");
                if (startscene != null)
                {
                    startscene.GetComponent<UI_startscene>().ChangeSign();
                }
            });
        }
        transform.Find("setting/btn_close").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.instance.PlayButtonSound();
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// The normal state: the settings hidden behind a new parental gate. A right year removes the
    /// gate and shows the settings; quitting the gate closes the panel.
    /// </summary>
    public void normalSetting()
    {
        transform.Find("setting").gameObject.SetActive(false);
        ParentalGate gate = UIManager.instance.ShowParentalGate(transform);
        gate.onParentAgree = () =>
        {
            Destroy(gate.gameObject);
            transform.Find("setting").gameObject.SetActive(true);
        };
        gate.onParentNotAgree = () =>
        {
            Destroy(gate.gameObject);
            gameObject.SetActive(false);
        };
    }
}
