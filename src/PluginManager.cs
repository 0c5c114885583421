/*
 * Connects the game to the native plugins through one kept object. Instance makes the object on
 * first use, and Awake records it in _inst or destroys a second copy. Awake also tells IAPScript
 * the object's name, so plugin reports reach the On handlers by name. Each handler raises its
 * event only when it has a subscriber, splitting the message first where it carries several
 * values. ShowNativeIconAd is the only call that goes the other way, to ADManager.
 */
using System;
using UnityEngine;

/// <summary>
/// Bridge to the phone plugins (billing, rating, ads). It creates itself on first use and is kept
/// across scene loads. The plugins report back by SendMessage to this object's name, and each
/// report raises the matching event.
/// </summary>
public class PluginManager : MonoBehaviour
{
    private static PluginManager _inst = null;

    public static PluginManager Instance
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = new GameObject("[PluginManager]");
                // The new component is returned without being stored here. Unity runs Awake inside
                // AddComponent, and Awake sets _inst, so later calls return the same object.
                return go.AddComponent<PluginManager>();
            }
            return _inst;
        }
    }

    public IAPScript iapPlugin = new IAPScript();

    public event Action OnRateusSuccedEvent;
    public event Action<string, string> OnIAPInfoGetedEvent;
    public event Action<string> OnPurchaseSuccessEvent;
    public event Action<string> OnPurchaseFailedEvent;
    public event Action<string> OnRestoreFailedEvent;
    public event Action<string[]> OnRestoreQuerySuccessEvent;
    public event Action<string> OnRestoreSuccessEvent;
    public event Action<string> OnRestoreCancelledEvent;
    public event Action OnNoRestoreEvent;
    public event Action OnStartIapEvent;
    public event Action OnEndIapEvent;
    public event Action OnProductsNotReadyEvent;

    void Awake()
    {
        if (_inst != null)
        {
            // A second copy removes its whole object, so only the first one stays as _inst.
            Destroy(this.gameObject);
            return;
        }
        _inst = this;
        DontDestroyOnLoad(this.gameObject);
        // The plugin is given the object's name, "[PluginManager]" when made by Instance, as its
        // target for reports.
        iapPlugin.SetGameObjectNameForIAP(gameObject.name);
    }

    public void ShowNativeIconAd()
    {
        ADManager.instance.ShowNativeIconAd();
    }

    void OnRateusSucced()
    {
        if (OnRateusSuccedEvent != null)
        {
            OnRateusSuccedEvent();
        }
    }

    /// <summary>
    /// The plugin sends "id|price".
    /// </summary>
    void OnIAPInfoGeted(string info)
    {
        // The message is split at every '|', and only the first two parts are passed on.
        string[] parts = info.Split('|');
        if (OnIAPInfoGetedEvent != null)
        {
            OnIAPInfoGetedEvent(parts[0], parts[1]);
        }
    }

    void OnPurchaseSuccess(string iapId)
    {
        if (OnPurchaseSuccessEvent != null)
        {
            OnPurchaseSuccessEvent(iapId);
        }
    }

    void OnPurchaseFailed(string iapId)
    {
        if (OnPurchaseFailedEvent != null)
        {
            OnPurchaseFailedEvent(iapId);
        }
    }

    void OnRestoreFailed(string iapId)
    {
        if (OnRestoreFailedEvent != null)
        {
            OnRestoreFailedEvent(iapId);
        }
    }

    /// <summary>
    /// The plugin sends the restored ids separated by commas.
    /// </summary>
    void OnRestoreQuerySuccess(string iapIds)
    {
        if (OnRestoreQuerySuccessEvent != null)
        {
            // Each comma gives a new id; for example, "a,b" gives two, and an empty message gives
            // one empty id.
            OnRestoreQuerySuccessEvent(iapIds.Split(','));
        }
    }

    void OnRestoreSuccess(string iapId)
    {
        if (OnRestoreSuccessEvent != null)
        {
            OnRestoreSuccessEvent(iapId);
        }
    }

    void OnRestoreCancelled(string iapId)
    {
        if (OnRestoreCancelledEvent != null)
        {
            OnRestoreCancelledEvent(iapId);
        }
    }

    void OnNoRestore()
    {
        if (OnNoRestoreEvent != null)
        {
            OnNoRestoreEvent();
        }
    }

    void OnStartIap()
    {
        if (OnStartIapEvent != null)
        {
            OnStartIapEvent();
        }
    }

    void OnEndIap()
    {
        if (OnEndIapEvent != null)
        {
            OnEndIapEvent();
        }
    }

    void OnProductsNotReady()
    {
        if (OnProductsNotReadyEvent != null)
        {
            OnProductsNotReadyEvent();
        }
    }
}
