/*
 * Forwards store calls to the native IapAdapter singleton, but only when running as an Android or
 * iOS player. On any other platform each call does nothing, and the bool queries return false.
 * IapManager reaches these methods through PluginManager's iapPlugin, so purchases and restores
 * tried in the editor never reach a store.
 */
using UnityEngine;

public class IAPScript
{
	public void SetGameObjectNameForIAP(string gameObjectName)
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			IapAdapter.getInstance().setGameObjectName(gameObjectName);
		}
	}


	/************** IAPManager的接口  *****************/
    //查询IAP的信息
	public void GetIAPInfoById(string productId)
	{
        if (Application.platform == RuntimePlatform.Android) 
        {
        }
	}
    //检查IAP是否可用
    public void CheckIAP()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IapAdapter.getInstance().checkIAP();
        }
    }

    //使用兑换码兑换
    public void UseRedemptionCode(string code)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IapAdapter.getInstance().UseRedemptionCode(code);
        }
    }

    public void CopyToClip(string msg)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IapAdapter.getInstance ().CopyToClip (msg);
        }
    }

    /// <summary>
    /// Off-device, both SwitchState and GoWechat report false, so callers treat the switch as off.
    /// </summary>
    public bool SwitchState(string switchName)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IapAdapter.getInstance().SwitchState(switchName);
        }
        return false;
    }

    public bool GoWechat()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IapAdapter.getInstance().GoWechat();
        }
        return false;
    }

    //开始支付流程
    public void PurchaseById(string productId, SkuType skuType, int price=1, string productName="", string productDesc="")
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
			// Every SkuType other than Managed becomes the string Unmanaged.
			string skuTypeStr = (skuType == SkuType.Managed) ? "Managed" : "Unmanaged";
			IapAdapter.getInstance().purchase(productId, skuTypeStr, price, productName, productDesc);
        }
    }

    //恢复业务状态
    public void RestorePurchaseById(string productId)
    {
        // Calls the same adapter restore as RestoreAllPurchases, and productId is not forwarded.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
			IapAdapter.getInstance().restore();
        }
    }

    //恢复所有支付业务
    public void RestoreAllPurchases()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
			IapAdapter.getInstance().restore();
        }
    }

    //查询历史订单
    public void query()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IapAdapter.getInstance().query();
        }
    }
}
