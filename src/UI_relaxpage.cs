using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The eye-rest page that GameManager shows after the play time. It shows the rest time left.
/// </summary>
public class UI_relaxpage : MonoBehaviour
{
    /// <summary>
    /// Whole seconds as minutes and seconds, e.g. 74.5 gives "01:14".
    /// </summary>
    public void SetTime(float time)
    {
        int seconds = (int)time;
        transform.Find("txt_time").GetComponent<Text>().text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
