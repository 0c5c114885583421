// Stand-in for the phone's billing plugin (not its code): it reaches no store and takes no
// payment. It answers unpaid: a purchase comes back failed and a restore finds nothing, reported
// in the next frame by SendMessage to the object named in setGameObjectName, as the phone plugin
// reports. Only a test's own call to AnswerPaidForTest makes it answer paid.
using System.Collections.Generic;
using UnityEngine;

public class IapAdapter
{
    private static IapAdapter _instance;
    private string gameObjectName = string.Empty;
    private bool answerPaid;
    private readonly List<string> bought = new List<string>();

    public static IapAdapter getInstance()
    {
        if (_instance == null)
        {
            _instance = new IapAdapter();
        }
        return _instance;
    }

    /// <summary>
    /// For tests only: true makes purchases succeed and restores report them.
    /// </summary>
    public void AnswerPaidForTest(bool paid)
    {
        answerPaid = paid;
        bought.Clear();
    }

    public void setGameObjectName(string name)
    {
        gameObjectName = name;
    }

    public void checkIAP()
    {
        Debug.Log("[billing] checkIAP");
    }

    public void purchase(string productId, string skuType, int price, string productName, string productDesc)
    {
        Debug.Log("[billing] purchase " + productId + " (" + skuType + ", " + price + ")");
        Report("OnStartIap", null);
        if (answerPaid)
        {
            bought.Add(productId);
            Report("OnPurchaseSuccess", productId);
        }
        else
        {
            Report("OnPurchaseFailed", productId);
        }
        Report("OnEndIap", null);
    }

    public void restore()
    {
        Debug.Log("[billing] restore");
        if (bought.Count > 0)
        {
            Report("OnRestoreQuerySuccess", string.Join(",", bought));
        }
        else
        {
            Report("OnNoRestore", null);
        }
    }

    public void query()
    {
        Debug.Log("[billing] query");
    }

    public void UseRedemptionCode(string code)
    {
        Debug.Log("[billing] redemption code " + code);
    }

    public void CopyToClip(string msg)
    {
        Debug.Log("[billing] copy to clipboard: " + msg);
    }

    public bool SwitchState(string switchName)
    {
        return false;
    }

    public bool GoWechat()
    {
        return false;
    }

    internal void Report(string method, string value)
    {
        NativeMessages.Send(gameObjectName, method, value);
    }
}
