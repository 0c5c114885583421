/*
 * Lazily created singleton that forwards requests to native functions bound with DllImport.
 * ShowRestoreBox reads a message from the active UI language table and passes it to a native
 * alert, and OpenAppstore calls the native store view.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;
public class OpenWebPage {
    /// <summary>
    /// "__Internal" binds each entry point to a function linked into the app itself, as Unity does
    /// for iOS plugins, so each EntryPoint must match its native symbol exactly.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "_showWebPage")]
    private static extern void _showWebPage(string  str);

    [DllImport("__Internal", EntryPoint = "_ViewINS")]
    private static extern void _ViewINS();

    [DllImport("__Internal", EntryPoint = "_ViewTwitter")]
    private static extern void _ViewTwitter();

    [DllImport("__Internal", EntryPoint = "_ViewYoutube")]
    private static extern void _ViewYoutube();

    [DllImport("__Internal", EntryPoint = "_ViewFaceBook")]
    private static extern void _ViewFaceBook();

    [DllImport("__Internal", EntryPoint = "_ViewWeibo")]
    private static extern void _ViewWeibo();

    [DllImport("__Internal", EntryPoint = "_ViewEvaluationAppstore")]
    private static extern void _ViewEvaluationAppstore();

    [DllImport("__Internal", EntryPoint = "PopAlert")]
    private static extern void PopAlert(string message);

    [DllImport("__Internal", EntryPoint = "_ViewAppstore")]
    private static extern void _ViewAppstore();

    [DllImport("__Internal", EntryPoint = "_ShareImageToAll_Ext")]
    private static extern void _ShareImageToAll_Ext(string message, byte[] imageBytes, long lenth);




    private static OpenWebPage _instance;
    public static OpenWebPage instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new OpenWebPage();
            }
            return _instance;
        }
    }

    public void OpenPage(string url)
    {
        if (url==null)
        {
            return;
        }
    }

    public void OpenINS()
    {
    }

    public void OpenTwitter()
    {
    }

    public void OpenYoutube()
    {
    }

    public void OpenFacebook()
    {
    }

    public void OpenWeibo()
    {
    }

    public void OpenEvaluationAppstore()
    {
    }
    /// <summary>
    /// The text comes from key "restoreMessage" of the active language table, so
    /// LanguageManager.LoadLanguage must already have run.
    /// </summary>
    public void ShowRestoreBox()
    {
        JsonData ui = LanguageManager.instance.GetUILanguage();
        string ChineseStr = ui["restoreMessage"].ToString();
        PopAlert(ChineseStr);
    }

    public void OpenAppstore()
    {
        _ViewAppstore();
    }

    public void ShareToAll(string message, byte[] imgBytes)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
        }
    }
}
