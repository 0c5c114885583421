/*
 * Drives the launched game through clicks, billing callbacks and UIManager calls to check the
 * full-version lock, the shop and the purchase flow. Results are read back from PlayerPrefs, the
 * engine log, asset request counts and the objects found under the canvas. Purchases are stored in
 * PlayerPrefs under the IAP id strings that GetIAPID returns, so "1" is the full version and "4"
 * is no-ads, as IapManagerRules pins. Every test starts with Game.Launch and ends with
 * Game.NoExceptions. Opened checks that a page was added as the canvas's last child and stretched
 * over it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 11 and 12: the full-version lock, the shop and its purchases, and UIManager's pages and
/// helpers.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// With billing unpaid, buy and restore each log a request but leave id "1" at 0, so the lock
    /// survives RefreshLock. The rating button removes itself for good, and level3's own lock
    /// button opens a separate shop page.
    /// </summary>
    [Fact]
    public void LockStaysWhileBillingAnswersUnpaid()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.1");
        Assert.NotNull(Game.Find("Canvas/LockCon/alllock"));
        // Counting before the click makes the next assert prove that the lock asked for exactly
        // one button sound.
        int sounds = Game.Asked("Audio/Sound/button");
        Game.Do("click Canvas/LockCon/alllock");
        Assert.Equal(sounds + 1, Game.Asked("Audio/Sound/button"));
        Assert.NotNull(Game.Find("Canvas/UI_shopall(Clone)"));
        Game.Do("click Canvas/UI_shopall(Clone)/btn_buy");
        Assert.True(Game.Logged("[billing] purchase 1"));
        Assert.False(IapManager.instance.isBuyFullversion());
        Assert.Equal(0, PlayerPrefs.GetInt("1"));
        Game.Do("click Canvas/UI_shopall(Clone)/btn_restore");
        Assert.True(Game.Logged("[billing] restore"));
        Assert.Equal(0, PlayerPrefs.GetInt("1"));
        // RefreshLock re-reads the rights, and with id "1" still at 0 the alllock stays in place.
        LockCon.instance.RefreshLock();
        Assert.NotNull(Game.Find("Canvas/LockCon/alllock"));

        // Rating sets the "Evalute" pref to 1 and removes the button; the trip out and back checks
        // that it does not come back, while the lock still does.
        Game.Do("click Canvas/LockCon/btn_evalute", "wait 0.1");
        Assert.True(Game.Logged("[rating] store rating page asked"));
        Assert.Equal(1, PlayerPrefs.GetInt("Evalute"));
        Assert.Null(Game.Find("Canvas/LockCon/btn_evalute"));
        Game.Do("click Canvas/UI_choosegame/btn_quit", "wait 0.1", "click Canvas/UI_startscene/btn_play", "wait 0.1");
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Assert.Null(Game.Find("Canvas/LockCon/btn_evalute"));
        Assert.NotNull(Game.Find("Canvas/LockCon/alllock"));

        // Hidden by RefreshLock; shown here to reach its shop page.
        GameObject.Find("Canvas/UI_choosegame/Alllevel/content/level3").transform.Find("btn_lock").gameObject.SetActive(true);
        // This button opens UI_shoppage, not the UI_shopall(Clone) page that the alllock opens.
        Game.Do("click Canvas/UI_choosegame/Alllevel/content/level3/btn_lock");
        Assert.NotNull(Game.Find("Canvas/UI_shoppage"));
        Game.NoExceptions();
    }

    /// <summary>
    /// Paid purchases set id "1" and fire onPurchaseItemsSuccess once. A second buy sends no new
    /// request, and restore writes every id the plugin reports, which survives a relaunch.
    /// </summary>
    [Fact]
    public void PaidPurchaseLiftsTheLockAndRestoreMarksIds()
    {
        Game.Launch();
        // Set after Launch and before the buy click, so the adapter answers that click as paid.
        IapAdapter.getInstance().AnswerPaidForTest(true);
        Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.1", "click Canvas/LockCon/alllock");
        int succeeded = 0;
        // Subscribed before the click, so the counter sees the single success event.
        IapManager.instance.onPurchaseItemsSuccess += () => succeeded++;
        Game.Do("click Canvas/UI_shopall(Clone)/btn_buy", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.True(IapManager.instance.isBuyFullversion());
        Assert.True(IapManager.instance.CheckRights(ItemType.eAll));
        Assert.Equal(1, succeeded);
        LockCon.instance.RefreshLock();
        Assert.Null(Game.Find("Canvas/LockCon/alllock"));
        Game.Do("click Canvas/UI_shopall(Clone)/btn_buy");
        // Single over the whole log proves that the second click, made while owned, sent no new
        // purchase request.
        Assert.Single(Engine.log, line => line.Contains("[billing] purchase"));

        // The id cleared, as on a new phone: restore finds the purchase again.
        PlayerPrefs.SetInt("1", 0);
        Game.Do("click Canvas/UI_shopall(Clone)/btn_restore", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("1"));

        // Simulates the plugin's restore callback with comma-separated ids; "1,4" sets both ids to
        // 1, which also grants no-ads.
        GameObject.Find("[PluginManager]").SendMessage("OnRestoreQuerySuccess", "1,4");
        Assert.Equal(1, PlayerPrefs.GetInt("4"));
        Assert.True(IapManager.instance.isBuyNoads());
        // Only stored prefs carry over, so the missing lock after relaunch shows the purchase was
        // persisted.
        Game.Relaunch();
        Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.1");
        Assert.Null(Game.Find("Canvas/LockCon/alllock"));
        Game.NoExceptions();
    }

    [Fact]
    public void IapManagerRules()
    {
        Game.Launch();
        IapManager iap = IapManager.instance;
        string[] keys = { IapManager.IAPID_FULLVERSION, IapManager.IAPID_SNOW, IapManager.IAPID_ALLTRAIN, IapManager.IAPID_NOADS, "IAPID_OTHER" };
        // An unknown key maps to the empty string rather than failing.
        Assert.Equal(new[] { "1", "2", "3", "4", "" }, keys.Select(iap.GetIAPID));

        Assert.False(iap.CheckRights(ItemType.eAll));
        // SetRights returns true only on the first grant and stores it under "eAll_0"; the repeat
        // call returns false.
        Assert.True(iap.SetRights(ItemType.eAll));
        Assert.Equal(1, PlayerPrefs.GetInt("eAll_0"));
        Assert.True(iap.CheckRights(ItemType.eAll));
        Assert.False(iap.SetRights(ItemType.eAll));

        // A price is empty until the plugin reports it as "id|price", and only that id gets it:
        // no-ads stays empty.
        Assert.Equal("", iap.GetIAPPrice(IapManager.IAPID_FULLVERSION));
        GameObject.Find("[PluginManager]").SendMessage("OnIAPInfoGeted", "1|$4.99");
        Assert.Equal("$4.99", iap.GetIAPPrice(IapManager.IAPID_FULLVERSION));
        Assert.Equal("", iap.GetIAPPrice(IapManager.IAPID_NOADS));
        Game.NoExceptions();
    }

    [Fact]
    public void UIManagerOpensItsPagesOnTheCanvas()
    {
        Game.Launch();
        UIManager ui = UIManager.instance;
        Transform canvas = Game.Find("Canvas").transform;
        // Only ShowShop, ShowReleax and ShowParentalGate return the page; for the rest, Opened
        // takes the canvas's last child.
        Assert.Equal("UI_shopall(Clone)", Opened(canvas, ui.ShowShop(canvas).transform));
        ui.ShowEvalute(canvas);
        Assert.Equal("Evalute", Opened(canvas));
        ui.ShowExchangePage(canvas);
        Assert.Equal("UI_Exchange", Opened(canvas));
        ui.ShowAboutPage(canvas);
        Assert.Equal("AboutUs", Opened(canvas));
        ui.ShowADPage(canvas);
        Assert.Equal("ADTip", Opened(canvas));
        ui.ShowUnlockPage(canvas);
        Assert.Equal("evaluteUnlock", Opened(canvas));

        // GameSetting is reused: reopening it after Releax moves the same object back to last
        // place, with no second copy, while ShowReleax builds a new page each call.
        ui.ShowGameSetting(canvas);
        Transform setting = canvas.Cast<Transform>().Last();
        Assert.Equal("GameSetting(Clone)", Opened(canvas));
        GameObject releax = ui.ShowReleax(canvas);
        Assert.Equal("Releax(Clone)", Opened(canvas, releax.transform));
        ui.ShowGameSetting(canvas);
        Assert.Same(setting, canvas.Cast<Transform>().Last());
        Assert.Single(canvas.Cast<Transform>(), t => t.name == "GameSetting(Clone)");
        Assert.NotSame(releax, ui.ShowReleax(canvas));

        // The gate is reused too, and reopening it clears the digits typed into txt_date ("19"
        // back to "").
        ParentalGate gate = ui.ShowParentalGate(canvas);
        Assert.Equal("ParentalGate(Clone)", Opened(canvas, gate.transform));
        Engine.Step();
        Game.Do("click Canvas/ParentalGate(Clone)/number/btn_1", "click Canvas/ParentalGate(Clone)/number/btn_9");
        Assert.Equal("19", Game.TextAt("Canvas/ParentalGate(Clone)/number/txt_date"));
        Assert.Same(gate, ui.ShowParentalGate(canvas));
        Assert.Equal("", Game.TextAt("Canvas/ParentalGate(Clone)/number/txt_date"));

        // With a null parent no page is added, and the two that return pages return null. The
        // frame lets any deferred creation or destroy land before the child count is compared.
        int children = canvas.childCount;
        Assert.Null(ui.ShowShop(null));
        Assert.Null(ui.ShowReleax(null));
        ui.ShowEvalute(null);
        ui.ShowExchangePage(null);
        ui.ShowAboutPage(null);
        ui.ShowADPage(null);
        ui.ShowUnlockPage(null);
        ui.ShowGameSetting(null);
        Engine.Step();
        Assert.Equal(children, canvas.childCount);
        Game.NoExceptions();
    }

    [Fact]
    public void UIManagerHelpers()
    {
        Game.Launch();
        // One child plays on awake and one does not, so the isPlaying check shows that
        // ShowParticle3D starts both, not only the auto-playing one.
        Engine.RegisterPrefab("Test/Particles", () =>
        {
            GameObject root = new GameObject("Particles");
            new GameObject("onAwake", typeof(ParticleSystem)).transform.SetParent(root.transform);
            GameObject later = new GameObject("later", typeof(ParticleSystem));
            later.GetComponent<ParticleSystem>().playOnAwake = false;
            later.transform.SetParent(root.transform);
            return root;
        });
        Transform parent = Game.Find("Canvas/UI_startscene").transform;
        UIManager.instance.ShowParticle3D(parent, new Vector3(10, 20, 0), "Test/Particles");
        Transform particle = parent.Find("Particles(Clone)");
        Assert.Equal(new Vector3(10, 20, 0), particle.localPosition);
        Assert.All(particle.GetComponentsInChildren<ParticleSystem>(), ps => Assert.True(ps.isPlaying));
        Assert.Equal(2, particle.GetComponentsInChildren<ParticleSystem>().Length);

        Assert.Equal(new Vector2(1920, 1080), UIManager.instance.GetScreenSize());

        // DestroyChildren defers removal, so both children remain until the next frame, and a null
        // parent is ignored.
        UIManager.DestroyChildren(particle);
        UIManager.DestroyChildren(null);
        Assert.Equal(2, particle.childCount);
        Engine.Step();
        Assert.Equal(0, particle.childCount);
        Game.NoExceptions();
    }

    [Fact]
    public void LockScreenRefusesClicksUntilUnlocked()
    {
        Game.Launch();
        GameObject rate = Game.Find("Canvas/UI_startscene/btn_evalute");
        EventSystem events = Game.Find("EventSystem").GetComponent<EventSystem>();
        // The lock lands a frame later: events are still enabled right after the call. With 0.5 s
        // it lifts by itself after half a second of run time.
        UIManager.instance.LockScreen(0.5f);
        Assert.True(events.enabled);
        Engine.Step();
        Assert.False(events.enabled);
        // A refused click leaves the rating pref untouched.
        Assert.False(EventSystem.Click(rate));
        Assert.Equal(0, PlayerPrefs.GetInt("Evalute"));
        Engine.Run(0.5f);
        Assert.True(events.enabled);

        // Without a duration the lock holds past 5 s until UnlockScreen, which also takes a frame
        // to apply.
        UIManager.instance.LockScreen();
        Engine.Run(5);
        Assert.False(events.enabled);
        UIManager.instance.UnlockScreen();
        Engine.Step();
        Assert.True(events.enabled);
        Assert.True(EventSystem.Click(rate));
        Engine.Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Evalute"));
        Game.NoExceptions();
    }

    /// <summary>
    /// The page's name, after checking that it is the canvas's last child and stretched over it.
    /// </summary>
    static string Opened(Transform canvas, Transform page = null)
    {
        // When no page is passed, the last child is taken, so the last-child assert below is
        // trivially true and only the parent and stretch checks add anything.
        page = page ?? canvas.Cast<Transform>().Last();
        Assert.Same(canvas, page.parent);
        Assert.Same(page, canvas.Cast<Transform>().Last());
        // Zero offsets put the page's edges on its anchors.
        Assert.Equal(Vector2.zero, page.GetComponent<RectTransform>().offsetMin);
        Assert.Equal(Vector2.zero, page.GetComponent<RectTransform>().offsetMax);
        return page.name;
    }
}
