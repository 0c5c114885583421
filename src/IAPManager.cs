/*
 * Tracks in-app purchases as one persistent component. Purchase flags live in PlayerPrefs under
 * each store product id, and a list of still-locked goods decides CheckRights. Buy methods check
 * IsBuy first, then ask PluginManager's iapPlugin to start a purchase, and results come back
 * through PluginManager events hooked in Awake. A purchase success or restore query writes flags
 * through SetBuy, fires onPurchaseItemsSuccess and clears the locked list. When the no-ads flag is
 * set, it also turns ads off in GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A product that is still locked: the item type and index that CheckRights matches, and the store
/// id it is sold under.
/// </summary>
public class Goods{
    public ItemType type;
    public int itemIdx = -1;
    public string iapId = string.Empty;
    public bool isBuy;
    public Goods(ItemType type, int itemIdx, string iapId, bool isBuy)
    {
        this.type = type;
        this.itemIdx = itemIdx;
        this.iapId = iapId;
        this.isBuy = isBuy;
    }
}

public class IapManager : MonoBehaviour
{
    private static IapManager _inst = null;
    /// <summary>
    /// SetBuy invokes this after every flag write, so a restore query returning three ids fires it
    /// three times.
    /// </summary>
    public UnityEngine.Events.UnityAction onPurchaseItemsSuccess;

    /// <summary>
    /// Locked goods; while empty, every CheckRights call returns true. InitGoods fills it once, and
    /// a purchase or restore query empties it.
    /// </summary>
    List<Goods> allGoods = new List<Goods>();    

    public static IapManager instance
    {
        get
        {
            // With no instance, a new GameObject gets the component. Unity runs Awake inside
            // AddComponent for an active object, so _inst is already set when the new component is
            // returned.
            if (_inst == null)
            {
                GameObject go = new GameObject("[IapManager]");
                return go.AddComponent<IapManager>();
            }
            return _inst;
        }
        set
        {
            _inst = value;
        }
    }

    public bool CheckADRights() 
    {
        string iapId = GetIAPID(IAPID_FULLVERSION);
        if (IsBuy(iapId))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns false while a locked good matches the type and idx + 1. The default idx of -1
    /// therefore matches itemIdx 0, so CheckRights(ItemType.eAll) is false until the full version
    /// is bought.
    /// </summary>
    public bool CheckRights(ItemType type, int idx = -1)
    {
        foreach (var good in allGoods)
        {
            if (good.type == type && good.itemIdx == idx + 1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Unlocks one good: it is removed from the locked list and a 1 is stored under a type_index
    /// key such as eAll_0, which is separate from the store-id flags IsBuy reads. Returns false
    /// when nothing matches.
    /// </summary>
    public bool SetRights(ItemType type, int idx = -1)
    {
        foreach (var good in allGoods)
        {
            if (good.type == type && good.itemIdx == idx + 1)
            {
                // Returning right after Remove keeps the foreach from moving on over the changed
                // list.
                allGoods.Remove(good);
                PlayerPrefs.SetInt(type.ToString() + "_" + good.itemIdx.ToString(), 1);
                Debug.Log("SetRights for " + type.ToString() + "_" + good.itemIdx.ToString());
                return true;
            }
        }
        return false;
    }

    Dictionary<string, string> prices;

    /// <summary>
    /// Returns the cached price, filled by OnIAPInfoGeted after GetIAPInfo; until the plugin
    /// answers for that id, the else branch is taken.
    /// </summary>
    public string GetIAPPrice(string iapKey)
    {
        string iapId = GetIAPID(iapKey);
        if (prices.ContainsKey(iapId))
        {
            return prices[iapId];
        }
        else
        {
            return string.Empty;
        }
    }

    //同一个包，aplstore, google play, 渠道的iap id 可以不同
    public const string IAPID_FULLVERSION = "IAPID_FULLVERSION";    //总版本id
    public const string IAPID_SNOW = "IAPID_SNOW";
    public const string IAPID_ALLTRAIN = "IAPID_ALLTRAIN";
    public const string IAPID_NOADS = "IAPID_NOADS";                //去广告

    /// <summary>
    /// Maps a key constant to the store product id; any other key hits the default and returns the
    /// initial value.
    /// </summary>
    public string GetIAPID(string key) 
    {
        string value = string.Empty;
        switch (key)
        {
            case IAPID_FULLVERSION:
                value = "1";
                break;
            case IAPID_SNOW:
                value = "2";
                break;
            case IAPID_ALLTRAIN:
                value = "3";
                break;
            case IAPID_NOADS:
                value = "4";
                break;
            default: break;
        }
        return value;
    }

    public void GetIAPInfo() 
    {
        PluginManager.Instance.iapPlugin.GetIAPInfoById(GetIAPID(IAPID_FULLVERSION));
        PluginManager.Instance.iapPlugin.GetIAPInfoById(GetIAPID(IAPID_SNOW));
        PluginManager.Instance.iapPlugin.GetIAPInfoById(GetIAPID(IAPID_ALLTRAIN));
        PluginManager.Instance.iapPlugin.GetIAPInfoById(GetIAPID(IAPID_NOADS));
    }

    public void CheckIAP()
    {
        PluginManager.Instance.iapPlugin.CheckIAP();   
    }
    public void UseRedemptionCode(string code)
    {
        PluginManager.Instance.iapPlugin.UseRedemptionCode(code);   
    }
    
    public void CopyToClip(string msg)
    {
        PluginManager.Instance.iapPlugin.CopyToClip(msg);
    }

    public bool SwitchState(string switchName)
    {
        return PluginManager.Instance.iapPlugin.SwitchState(switchName);
    }

    public bool GoWechat()
    {
        return PluginManager.Instance.iapPlugin.GoWechat();
    }

    public void BuyAll()
    {
        string iapId = GetIAPID(IAPID_FULLVERSION);
        if (IsBuy(iapId))
        {
            return;
        }
        PluginManager.Instance.iapPlugin.PurchaseById(iapId, SkuType.Managed, 1, string.Empty, string.Empty);
    }
    public void BuyItems()
    {
        
    }

    public void BuyFullVersion() 
    {
        string iapId = GetIAPID(IAPID_FULLVERSION);
        if (IsBuy(iapId))
        {
            return;
        }
		PluginManager.Instance.iapPlugin.PurchaseById(iapId, SkuType.Managed, 6, "解锁全部", "解锁全部");

    }

    public bool isBuyFullversion()
    {
        string iapId = GetIAPID(IAPID_FULLVERSION);
        return IsBuy(iapId);
    }

    /// <summary>
    /// Sells under the full-version id, so it sets the same flag as BuyFullVersion, and
    /// isBuyTransport is the same check as isBuyFullversion.
    /// </summary>
    public void BuyTransport() 
    {
        string iapId = GetIAPID(IAPID_FULLVERSION);
        if (IsBuy(iapId))
        {
            return;
        }
        PluginManager.Instance.iapPlugin.PurchaseById(iapId, SkuType.Managed, 3, "解锁交通工具", "解锁交通工具模块");
    }

    public bool isBuyTransport()
    {
        string iapId = GetIAPID(IAPID_FULLVERSION);
        return IsBuy(iapId);
    }

    public void BuyNoads()
    {
        string iapId = GetIAPID(IAPID_NOADS);
        if (IsBuy(iapId))
        {
            return;
        }
        PluginManager.Instance.iapPlugin.PurchaseById(iapId, SkuType.Managed, 6, "移除强制广告", "付费6元移除强制广告");
    }

    public bool isBuyNoads()
    {
        string iapId = GetIAPID(IAPID_NOADS);
        return IsBuy(iapId);
    }

    public void Restore() 
    {
        PluginManager.Instance.iapPlugin.RestoreAllPurchases();
    }

    // Use this for initialization
    void Awake()
    {
        // Any later copy destroys its own object, so the first instance stays the only one across
        // scene loads.
        if (_inst != null)
        {
            //检测到已有单例则此物体请除
            Destroy(this.gameObject);
            return;
        }
        
        _inst = this;
        DontDestroyOnLoad(this.gameObject);

        //处理不同支付渠道的IAP id
        InitGoods();

        //监听结果
        InitIapCallback();

        // prices is only created here, after the plugin callbacks are hooked; GetIAPPrice and
        // OnIAPInfoGeted both read or write it.
        prices = new Dictionary<string, string>();
    }

    /// <summary>
    /// If the saved full-version flag is set, the locked list stays empty. Otherwise one eAll good
    /// with index 0 is added, which is what CheckRights(ItemType.eAll) matches.
    /// </summary>
    void InitGoods()
    {
        string iapId = GetIAPID(IAPID_FULLVERSION);
        allGoods.Clear();

        if (IsBuy(iapId))
        {
            return;
        }
        Goods good = new Goods(ItemType.eAll, 0, GetIAPID(IAPID_FULLVERSION), false);
        allGoods.Add(good);
    }

    void InitIapCallback()
    {
        PluginManager.Instance.OnIAPInfoGetedEvent += OnIAPInfoGeted;
        PluginManager.Instance.OnPurchaseSuccessEvent += OnPurchaseSuccess;
        PluginManager.Instance.OnPurchaseFailedEvent += OnPurchaseFailed;
        PluginManager.Instance.OnRestoreFailedEvent += OnRestoreFailed;
        PluginManager.Instance.OnRestoreQuerySuccessEvent += OnRestoreQuerySuccess;
        PluginManager.Instance.OnRestoreSuccessEvent += OnRestoreSuccess;
		PluginManager.Instance.OnRestoreCancelledEvent += OnRestoreCancelled;
		PluginManager.Instance.OnNoRestoreEvent += OnNoRestore;
        PluginManager.Instance.OnStartIapEvent += OnProductRequestBegin;
        PluginManager.Instance.OnEndIapEvent += OnProductRequestEnd;
		PluginManager.Instance.OnProductsNotReadyEvent += OnProductsNotReady;
    }

    /// <summary>
    /// Any nonzero PlayerPrefs value under the product id counts as bought; a missing key reads as
    /// 0.
    /// </summary>
    bool IsBuy(string iapId)
    {
        bool isBuy = false;
        if (PlayerPrefs.GetInt(iapId, 0) == 0)
        {
            isBuy = false;
        }
        else
        {
            isBuy = true;
        }
        return isBuy;
    }

    void SetBuy(string iapId)
    {
        PlayerPrefs.SetInt(iapId, 1);
        if (onPurchaseItemsSuccess != null)
        {
            onPurchaseItemsSuccess.Invoke();
        }
    }

    void OnIAPInfoGeted(string iapID, string price)
    {
        Debug.Log("unity iap: " + iapID + ", price: " + price);
        prices[iapID] = price;
    }

    /// <summary>
    /// Clearing allGoods unlocks every CheckRights call, whichever product was bought; ads only
    /// switch off when the no-ads flag is set.
    /// </summary>
    void OnPurchaseSuccess(string iapId)
    {
        SetBuy(iapId);
        allGoods.Clear();
        if(isBuyNoads())
        {
            GameManager.instance.SetAdisshow(false);
        }
    }

    void OnPurchaseFailed(string iapId)
    {
    }

	void OnPurchaseCancelled(string iapId)
	{
	}

    void OnRestoreFailed(string iapId)
    {
    }

    /// <summary>
    /// Marks each restored id as bought, firing onPurchaseItemsSuccess once per id, then clears the
    /// locked list.
    /// </summary>
    void OnRestoreQuerySuccess(string[] iapIds)
    {
        Debug.Log("恢复购买成功");

        if (iapIds != null && iapIds.Length > 0)
        {
            for(int i=0; i< iapIds.Length; i++)
            {
                string iapId = iapIds[i];
                SetBuy(iapId);
            }
        }

        allGoods.Clear();
    }

    /// <summary>
    /// Writes no flag itself; ads only switch off if the no-ads flag is already saved.
    /// </summary>
    void OnRestoreSuccess(string iapId)
    {        
        if(isBuyNoads())
        {
            GameManager.instance.SetAdisshow(false);
        }
        Debug.Log("恢复购买成功！");
    }


	void OnRestoreCancelled(string iapId)
	{
	}

	void OnNoRestore()
	{
	}

    void OnProductRequestBegin() 
    {
    }

    void OnProductRequestEnd()
    {
    }

	void OnProductsNotReady()
	{
	}

}
