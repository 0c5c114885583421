/*
 * Runs an age check in which the user types a birth year on an on-screen keypad. Digit buttons
 * append to a buffer of at most four characters, which is echoed into txt_date, and delete drops
 * the last digit. Check accepts only an age from 16 to 100, measured against the current year, and
 * calls onParentAgree; any other entry is cleared and the wrong-answer sound plays. Quit calls
 * onParentNotAgree, and neither callback closes the panel here. The banner ad is hidden in Start
 * and shown again in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Text;
using System;

public class ParentalGate : MonoBehaviour
{
    /// <summary>
    /// Holds the digits typed so far. RefreshText and a failed check both empty it, so each showing
    /// of the gate starts blank.
    /// </summary>
    private StringBuilder date = new StringBuilder();

    /// <summary>
    /// Set by whoever opens the gate. A null callback is skipped, so a passing check or a quit then
    /// has no effect beyond the click sound.
    /// </summary>
    public UnityAction onParentAgree;
    public UnityAction onParentNotAgree;

    void Start()
    {
        ADManager.instance.Hidebanner();
        RefreshText();
        // Every digit button follows the same pattern: the click sound always plays, but the digit
        // is added only while fewer than four are present, so a fifth press is ignored.
        transform.Find("number/btn_1").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("1");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_2").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("2");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_3").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("3");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_4").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("4");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_5").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("5");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_6").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("6");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_7").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("7");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_8").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("8");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_9").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("9");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_0").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            if (date.Length < 4)
            {
                date.Append("0");
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        // An entry that is empty or not a number leaves birthYear at 0, so the age equals the
        // current year and fails the 100 cap. A year typed 30 years before now gives an age of 30
        // and passes. A two-digit entry such as 85 gives an age in the thousands and fails.
        transform.Find("number/btn_check").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            int birthYear;
            int.TryParse(date.ToString(), out birthYear);
            int nowYear = int.Parse(DateTime.Now.Year.ToString());
            if (((nowYear - birthYear) >= 16) && ((nowYear - birthYear) <= 100))
            {
                if (onParentAgree != null)
                {
                    onParentAgree();
                }
            }
            else
            {
                // A failed check clears the whole entry rather than the last digit, so the user
                // has to type all four digits again.
                date.Remove(0, date.Length);
                AudioManager.instance.PlayWrongButton();
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_delete").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();
            // This guard keeps Remove from running on an empty buffer, where a start index of -1
            // would throw.
            if (date.Length > 0)
            {
                date.Remove(date.Length - 1, 1);
                transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
            }
        });
        transform.Find("number/btn_quit").GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlayButtonSound();

            if (onParentNotAgree != null)
            {
                onParentNotAgree();
            }
        });


    }

    void Update()
    {

    }
    /// <summary>
    /// UIManager.ShowParentalGate also calls this each time it shows the reused gate. The entry is
    /// cleared, and the three labels take the current language's strings and font.
    /// </summary>
    public void RefreshText()
    {
        GameObject g = GameObject.Find("Game");
        date.Remove(0, date.Length);
        transform.Find("number/txt_date").GetComponent<Text>().text = date.ToString();
        transform.Find("number/txt_msg1").GetComponent<Text>().text = LanguageManager.instance.GetTargetStr("Are you a grown-up?");
        transform.Find("number/txt_msg2").GetComponent<Text>().text = LanguageManager.instance.GetTargetStr("Please enter your year of birth.");
        transform.Find("number/txt_msg3").GetComponent<Text>().text = LanguageManager.instance.GetTargetStr("Message");
        transform.Find("number/txt_msg1").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        transform.Find("number/txt_msg2").GetComponent<Text>().font = LanguageManager.instance.GetFont();
        transform.Find("number/txt_msg3").GetComponent<Text>().font = LanguageManager.instance.GetFont();
    }
    /// <summary>
    /// Pairs with the Hidebanner call in Start. Start runs only once per instance, so a gate that
    /// UIManager reactivates hides the banner only the first time. A gate that is deactivated
    /// rather than destroyed never reaches this call.
    /// </summary>
    private void OnDestroy()
    {
        ADManager.instance.Showbanner();
    }
}
