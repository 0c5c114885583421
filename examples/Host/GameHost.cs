using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game as the engine would and plays it from typed commands: click, toggle, tap,
/// drag, wait, show and quit. PATH is as GameObject.Find takes it, e.g. "Canvas/UI_startscene/btn_play".
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Registers the scenes and prefabs, keeps the saved settings in the file, and opens the first
    /// scene, which goes on to the start screen.
    /// </summary>
    public static void Launch(string prefsFile, int? seed)
    {
        Scenes.Register();
        PlayerPrefs.UseFile(prefsFile);
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        SceneManager.LoadScene("loading");
        Engine.Run(0.5f);
    }

    /// <summary>
    /// Runs one command; false for quit. A touch is followed by one more frame, so that what it
    /// opened has started, as the screen would show it.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "click":
            case "toggle":
                Engine.Step(() =>
                {
                    if (!EventSystem.Click(GameObject.Find(words[1])))
                    {
                        Debug.Log("[host] nothing to " + words[0] + " at " + words[1]);
                    }
                });
                Engine.Step();
                break;
            case "tap":
                Drag(words[1], words[1]);
                break;
            case "drag":
                Drag(words[1..]);
                break;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Console.Write(Show(words.Length > 1 ? words[1] : null));
                break;
            case "quit":
                return false;
            default:
                Debug.Log("[host] unknown command: " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// Presses over the first object, holds over each next one for a frame, and lets go over the
    /// last. Each object is looked up when the pointer reaches it, since objects move.
    /// </summary>
    static void Drag(params string[] paths)
    {
        Vector3 point = Vector3.zero;
        foreach (string path in paths)
        {
            GameObject target = GameObject.Find(path);
            if (target == null)
            {
                Debug.Log("[host] no active object at " + path);
                Engine.SetPointer(point, false);
                Engine.Step();
                return;
            }
            point = target.transform.position;
            Engine.SetPointer(point, true);
            Engine.Step();
        }
        Engine.SetPointer(point, false);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>
    /// The tree under the path, or every root: names, inactive ones marked, texts, sprites.
    /// </summary>
    public static string Show(string path)
    {
        StringBuilder text = new StringBuilder();
        GameObject found = path == null ? null : GameObject.Find(path);
        if (path == null)
        {
            foreach (GameObject root in Engine.Roots())
            {
                Show(root.transform, 0, text);
            }
        }
        else if (found != null)
        {
            Show(found.transform, 0, text);
        }
        else
        {
            text.AppendLine("[host] no active object at " + path);
        }
        return text.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder text)
    {
        text.Append(' ', depth * 2).Append(t.name);
        if (!t.gameObject.activeSelf)
        {
            text.Append(" (inactive)");
        }
        Text label = t.GetComponent<Text>();
        if (label != null)
        {
            text.Append(" \"").Append(label.text).Append('"');
            text.Append(label.font != null ? " font=" + label.font.name : string.Empty);
        }
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            text.Append(" sprite=").Append(image.sprite.name);
        }
        Toggle toggle = t.GetComponent<Toggle>();
        if (toggle != null)
        {
            text.Append(toggle.isOn ? " [on]" : " [off]");
        }
        text.AppendLine();
        foreach (Transform child in t)
        {
            Show(child, depth + 1, text);
        }
    }
}
