/*
 * Drives the parental gate's keypad and the settings page behind it, then the eye-rest break that
 * GameManager times. The gate is a clone under Canvas/GameSetting; a year accepted by btn_check
 * replaces it with the setting page, while a refused year clears the field and plays the wrong
 * sound. Press and Open type a year digit by digit with the host's click command, going through
 * the same buttons a player presses.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 3 and 9: the parents' settings behind the parental gate, and the eye rest.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// The gate is instantiated, so its name carries the (Clone) suffix.
    /// </summary>
    const string Gate = "Canvas/GameSetting/ParentalGate(Clone)";
    const string Setting = "Canvas/GameSetting/setting";

    [Fact]
    public void GrownUpsYearOpensTheSettings()
    {
        Game.Launch("es-ES");
        Game.Do("click Canvas/UI_startscene/btn_parent", "wait 0.1");
        Assert.NotNull(Game.Find(Gate));
        JsonData table = LanguageManager.instance.GetUILanguage();
        Assert.Equal(table["Are you a grown-up?"].ToString(), Game.TextAt(Gate + "/number/txt_msg1"));
        Assert.Equal(table["Please enter your year of birth."].ToString(), Game.TextAt(Gate + "/number/txt_msg2"));
        Assert.Equal(table["Message"].ToString(), Game.TextAt(Gate + "/number/txt_msg3"));
        // The banner is hidden while the gate is up and returns once the settings open.
        Assert.False(ADManager.instance.isBannerShown);
        Press("1980");
        Assert.Equal("1980", Game.TextAt(Gate + "/number/txt_date"));
        Game.Do("click " + Gate + "/number/btn_check");
        Assert.Null(Game.Find(Gate));
        Assert.NotNull(Game.Find(Setting));
        Assert.True(ADManager.instance.isBannerShown);
        Game.NoExceptions();
    }

    [Fact]
    public void KeypadTakesFourDigitsAndRefusesWrongYears()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_parent");
        // The fifth digit is dropped, so the field shows 1980; delete then removes only the last
        // digit.
        Press("19807");
        Assert.Equal("1980", Game.TextAt(Gate + "/number/txt_date"));
        Game.Do("click " + Gate + "/number/btn_delete");
        Assert.Equal("198", Game.TextAt(Gate + "/number/txt_date"));
        int wrong = 0;
        // The first check takes the "198" typed above, then "85", then nothing.
        foreach (string year in new[] { "", "85", "" })
        {
            Press(year);
            Game.Do("click " + Gate + "/number/btn_check");
            // Each refused check empties the field and adds one wrong sound, and the settings stay
            // closed.
            Assert.Equal("", Game.TextAt(Gate + "/number/txt_date"));
            Assert.Equal(++wrong, Game.Asked("Audio/Sound/button_wrong"));
            Assert.Null(Game.Find(Setting));
        }
        // Quit removes the whole GameSetting object and brings the banner back; opening the gate
        // again starts with an empty field.
        Game.Do("click " + Gate + "/number/btn_quit", "wait 0.1");
        Assert.Null(Game.Find("Canvas/GameSetting"));
        Assert.True(ADManager.instance.isBannerShown);
        Game.Do("click Canvas/UI_startscene/btn_parent");
        Assert.Equal("", Game.TextAt(Gate + "/number/txt_date"));
        Assert.Null(Game.Find(Setting));
        Game.NoExceptions();
    }

    [Fact]
    public void GateAgreesFrom16To100YearsBack()
    {
        Game.Launch();
        // With the current year Y, the years typed are Y-15, Y-16, Y-100 and Y-101, so the two
        // limits and one value past each are tried; only the middle two open the settings.
        foreach (int age in new[] { 15, 16, 100, 101 })
        {
            Game.Do("click Canvas/UI_startscene/btn_parent");
            Press((DateTime.Now.Year - age).ToString());
            Game.Do("click " + Gate + "/number/btn_check");
            bool agreed = age >= 16 && age <= 100;
            Assert.Equal(agreed, Game.Find(Setting) != null);
            Assert.Equal(agreed, Game.Find(Gate) == null);
            // Each round leaves through whichever page is open, so the next round begins at a new
            // gate.
            Game.Do(agreed ? "click " + Setting + "/btn_close" : "click " + Gate + "/number/btn_quit");
            Assert.Null(Game.Find("Canvas/GameSetting"));
        }
        Game.NoExceptions();
    }

    [Fact]
    public void SettingsSwitchEyeRestAndLanguage()
    {
        Game.Launch("ja-JP");
        Open();
        Toggle eye = Game.Find(Setting + "/toggle_eye").GetComponent<Toggle>();
        // Eye rest is on for a new player, and the toggle shows it.
        Assert.True(GameManager.instance.GetisOpneKeepEyeMode());
        Assert.True(eye.isOn);
        Game.Do("toggle " + Setting + "/toggle_eye");
        Assert.False(eye.isOn);
        Assert.False(GameManager.instance.GetisOpneKeepEyeMode());
        // With the mode off, a game time of 1 and a 3 s wait bring no RelaxPage.
        GameManager.instance.SetGameTime(1);
        Game.Do("wait 3");
        Assert.Null(Game.Find("Canvas/RelaxPage"));
        // Turned back on, the mode brings the break within the next 2 s.
        Game.Do("toggle " + Setting + "/toggle_eye");
        Assert.True(GameManager.instance.GetisOpneKeepEyeMode());
        // Turning the mode off during a break ends it, page and all.
        Game.Do("wait 2");
        Assert.NotNull(Game.Find("Canvas/RelaxPage"));
        Game.Do("toggle " + Setting + "/toggle_eye");
        Assert.Null(Game.Find("Canvas/RelaxPage"));
        foreach (string language in LaunchTests.languages)
        {
            // Each language button relabels Rate Us on the start screen behind the settings at
            // once; Japanese's logo is asked for twice because the ja-JP launch loaded it already.
            Game.Do("click " + Setting + "/languages/btn_" + language);
            Assert.Equal(language, LanguageManager.instance.GetLanguageName());
            Assert.Equal(LanguageManager.instance.GetUILanguage()["Rate Us"].ToString(), Game.TextAt("Canvas/UI_startscene/btn_evalute/txt_evalute"));
            Assert.Equal(language == "Japanese" ? 2 : 1, Game.Asked("StartScene/logo/logo_" + language));
        }
        Game.Do("click " + Setting + "/btn_close");
        Assert.Null(Game.Find("Canvas/GameSetting"));
        Game.NoExceptions();
    }

    [Fact]
    public void EyeRestPageCountsDownInAnySceneThenPlayResumes()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_play");
        // Game time 2 and relax time 70: no page at 1.9 s, then by 2.5 s a page showing 01:09, one
        // second already counted down.
        GameManager.instance.SetGameTime(2);
        GameManager.instance.SetRelaxTime(70);
        Game.Do("wait 1.9");
        Assert.Null(Game.Find("Canvas/RelaxPage"));
        Game.Do("wait 0.6");
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Assert.Equal("01:09", Game.TextAt("Canvas/RelaxPage/txt_time"));
        Game.Do("wait 10");
        Assert.Equal("00:59", Game.TextAt("Canvas/RelaxPage/txt_time"));
        // Leaving ChooseLevel keeps the page and its count: after one more second the start screen
        // shows 00:58.
        Game.Do("click Canvas/UI_choosegame/btn_quit", "wait 1");
        Assert.Equal("startscene", Engine.sceneName);
        Assert.Equal("00:58", Game.TextAt("Canvas/RelaxPage/txt_time"));
        Game.Do("wait 58");
        Assert.Equal("00:00", Game.TextAt("Canvas/RelaxPage/txt_time"));
        // After 00:00 the page closes within a second, stays closed one more second, and the next
        // break opens in the second after that.
        Game.Do("wait 1");
        Assert.Null(Game.Find("Canvas/RelaxPage"));
        Game.Do("wait 1");
        Assert.Null(Game.Find("Canvas/RelaxPage"));
        Game.Do("wait 1");
        Assert.NotNull(Game.Find("Canvas/RelaxPage"));
        Game.NoExceptions();
    }

    static void Press(string digits)
    {
        // An empty string clicks nothing, which the keypad test uses to check with what is already
        // typed.
        foreach (char digit in digits)
        {
            Game.Do("click " + Gate + "/number/btn_" + digit);
        }
    }

    static void Open()
    {
        Game.Do("click Canvas/UI_startscene/btn_parent");
        // Thirty years back lies inside the accepted range of 16 to 100.
        Press((DateTime.Now.Year - 30).ToString());
        Game.Do("click " + Gate + "/number/btn_check");
    }
}
