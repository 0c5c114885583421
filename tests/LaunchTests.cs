using System;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 1 and 2: the launch into the start screen, its language, and rate us.
/// </summary>
public class LaunchTests
{
    [Fact]
    public void LaunchShowsTheStartScreenInTheDeviceLanguage()
    {
        Game.Launch("fr-FR");
        Assert.Equal("startscene", Engine.sceneName);
        string rateUs = LanguageManager.instance.GetUILanguage()["Rate Us"].ToString();
        Assert.NotEqual("Rate Us", rateUs);
        Assert.Equal(rateUs, Game.TextAt("Canvas/UI_startscene/btn_evalute/txt_evalute"));
        Assert.Equal(1, Game.Asked("StartScene/logo/logo_French"));
        Assert.Equal(1, Game.Asked("Audio/Music/bg_start"));
        Assert.True(ADManager.instance.isBannerShown);
        Assert.True(Game.Logged("[ads] icon ad asked"));
        Assert.True(Game.Logged("[billing] checkIAP"));
        Game.NoExceptions();
    }

    [Fact]
    public void RateUsSetsEvalute()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_evalute");
        Assert.Equal(1, PlayerPrefs.GetInt("Evalute"));
        Game.NoExceptions();
    }
}
