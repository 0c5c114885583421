/*
 * Launches the game under different device cultures and saved settings and checks the start
 * screen, the rate prompt, tips and the language setup. The tips and prompt checks depend on
 * PlayerPrefs that Game.Relaunch keeps, while Game.Launch starts from an empty settings file.
 * Language checks compare the screen with the UI_Language resource read directly by Table, not
 * only with LanguageManager's table.
 */
using System;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1, 2 and 10: the launch into the start screen, tips, the rate prompt and rate us, and the
/// language from the device with its tables, fonts and voices.
/// </summary>
public class LaunchTests
{
    /// <summary>
    /// Order matters: DeviceLanguageChoosesTableFontAndVoice pairs index i with cultures[i], and
    /// SettingsTests builds the btn_ names of the language buttons from these.
    /// </summary>
    internal static readonly string[] languages = { "English", "Portuguese", "French", "German", "Spanish", "Russian", "Italian", "ChineseSimplified", "ChineseTraditional", "Korean", "Dutch", "Japanese" };

    [Fact]
    public void LaunchShowsTheStartScreenInTheDeviceLanguage()
    {
        Game.Launch("fr-FR");
        Assert.Equal("startscene", Engine.sceneName);
        string rateUs = LanguageManager.instance.GetUILanguage()["Rate Us"].ToString();
        // The French Rate Us entry must be a translation, and the start screen label must show it.
        Assert.NotEqual("Rate Us", rateUs);
        Assert.Equal(rateUs, Game.TextAt("Canvas/UI_startscene/btn_evalute/txt_evalute"));
        Assert.Equal(1, Game.Asked("StartScene/logo/logo_French"));
        Assert.Equal(1, Game.Asked("Audio/Music/bg_start"));
        // Launch also shows the banner and logs the icon ad request and the billing check.
        Assert.True(ADManager.instance.isBannerShown);
        Assert.True(Game.Logged("[ads] icon ad asked"));
        Assert.True(Game.Logged("[billing] checkIAP"));
        Game.NoExceptions();
    }

    [Fact]
    public void RateUsSetsEvalute()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_evalute", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Evalute"));
        Game.NoExceptions();
    }

    [Fact]
    public void TipsAreShownOnTheFirstThreeLaunchesOnly()
    {
        Game.Launch();
        for (int launch = 1; launch <= 5; launch++)
        {
            if (launch > 1)
            {
                Game.Relaunch();
            }
            // GameTime counts launches but stops at 3, and tips are on only for launches 1 to 3,
            // so on launches 4 and 5 the count reads 3 with tips off.
            Assert.Equal(Math.Min(launch, 3), PlayerPrefs.GetInt("GameTime"));
            Assert.Equal(launch <= 3, TipsManager.instance.GetisShowTips());
        }
        Game.NoExceptions();
    }

    [Fact]
    public void RatePromptOpensOnEveryFourthVisitAtMostOnceADay()
    {
        Game.Launch();
        Assert.Null(Game.Find("Canvas/Evalute"));
        // Of the first three returns from ChooseLevel only the third opens the page, and
        // EvaluteTime is stamped with the present time.
        Assert.Equal("001", Visits(3));
        DateTime shown = DateTime.Parse(PlayerPrefs.GetString("EvaluteTime"));
        Assert.True(Math.Abs((shown - DateTime.Now).TotalMinutes) < 1, PlayerPrefs.GetString("EvaluteTime"));
        // Within a day of the stamp, four more returns open nothing.
        Assert.Equal("0000", Visits(4));
        // Moving the stamp 25 hours back, in the date format written here, lets the fourth of the
        // next four returns open the page.
        PlayerPrefs.SetString("EvaluteTime", DateTime.Now.AddHours(-25).ToString("yyyy/MM/dd HH:mm:ss"));
        Assert.Equal("0001", Visits(4));
        Game.NoExceptions();
    }

    [Fact]
    public void RatePromptNeverOpensAfterRating()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_evalute", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Evalute"));
        // After rating, eight returns open nothing, the third included, where a new player would
        // get the page.
        Assert.Equal("00000000", Visits(8));
        Game.NoExceptions();
    }

    [Fact]
    public void DeviceLanguageChoosesTableFontAndVoice()
    {
        // sv-SE and the invariant culture "" fall back to English; for example zh-TW gives
        // ChineseTraditional text, logo and font but the ChineseSimplified voice.
        string[] cultures = { "en-US", "pt-BR", "fr-FR", "de-DE", "es-ES", "ru-RU", "it-IT", "zh-CN", "zh-TW", "ko-KR", "nl-NL", "ja-JP", "sv-SE", "" };
        string[] fonts = { "English", "English", "English", "English", "English", "Russian", "English", "ChineseSimplified", "ChineseTraditional", "Korean", "English", "Japanese", "English", "English" };
        for (int i = 0; i < cultures.Length; i++)
        {
            Game.Launch(cultures[i]);
            string language = i < languages.Length ? languages[i] : "English";
            Assert.Equal(language, LanguageManager.instance.GetLanguageName());
            Assert.Equal(Table(language)["Rate Us"].ToString(), Game.TextAt("Canvas/UI_startscene/btn_evalute/txt_evalute"));
            Assert.Equal(1, Game.Asked("StartScene/logo/logo_" + language));
            // All but the Russian, Chinese, Korean and Japanese entries share the English font.
            Assert.True(Game.Asked("Font/" + fonts[i]) > 0, cultures[i]);
            AudioManager.instance.PlayVoice("food");
            // Only two voice sets are expected: ChineseSimplified for both Chinese languages,
            // English for the rest.
            Assert.Equal(1, Game.Asked("Audio/Voice/" + (language.StartsWith("Chinese") ? "ChineseSimplified" : "English") + "/food"));
            Game.NoExceptions();
        }
    }

    [Fact]
    public void ArabicOnlySetsItsFlag()
    {
        Game.Launch("de-DE");
        JsonData table = LanguageManager.instance.GetUILanguage();
        // Arabic sets the flag and the name but keeps the German table object, as Assert.Same
        // shows; switching back to English clears the flag.
        LanguageManager.instance.setLangeuage("Arabic");
        Assert.True(LanguageManager.instance.GetisArabic());
        Assert.Equal("Arabic", LanguageManager.instance.GetLanguageName());
        Assert.Same(table, LanguageManager.instance.GetUILanguage());
        LanguageManager.instance.setLangeuage("English");
        Assert.False(LanguageManager.instance.GetisArabic());
        Game.NoExceptions();
    }

    [Fact]
    public void EveryTableHoldsEveryKeyTheScriptsRead()
    {
        Game.Launch();
        // Topic keys as the table spells them, which differ from the LevelType names (costume
        // party, colors).
        string[] topics = { "food", "vehicles", "ocean", "birthday", "feelings", "costume party", "toys", "earth", "weather", "garden", "space", "house stuff", "colors", "numbers", "fruits", "vegetables", "professions", "farm", "zoo", "actions", "wardrobe", "school", "park", "places" };
        // The nested enums of GameData other than LevelType hold the item words, 24 enums in all.
        Type[] items = typeof(GameData).GetNestedTypes().Where(type => type.IsEnum && type != typeof(GameData.LevelType)).ToArray();
        Assert.Equal(24, items.Length);
        string[] words = items.SelectMany(type => Enum.GetNames(type)).ToArray();
        string[] keys = new[] { "Rate Us", "Are you a grown-up?", "Please enter your year of birth.", "Message", "restoreMessage" }.Concat(topics).Concat(words).ToArray();
        foreach (string language in languages)
        {
            LanguageManager.instance.setLangeuage(language);
            JsonData table = LanguageManager.instance.GetUILanguage();
            foreach (string key in keys)
            {
                // A key must exist and hold more than whitespace in each of the twelve languages.
                Assert.True(table.ContainsKey(key) && table[key].ToString().Trim() != "", language + ": " + key);
            }
        }
        foreach (string word in topics.Concat(words))
        {
            // Runs with Japanese still set, the last language of the loop, so GetEnglishStr must
            // return each key unchanged while another language is active.
            Assert.Equal(word, LanguageManager.instance.GetEnglishStr(word));
        }
        Game.NoExceptions();
    }

    /// <summary>
    /// Goes to ChooseLevel and back n times; a "1" for each return that opened the rate page.
    /// </summary>
    static string Visits(int n)
    {
        string opened = "";
        for (int i = 0; i < n; i++)
        {
            // Each round plays, lets ChooseLevel start, quits and lets the start screen start; the
            // page is looked for only after the return.
            Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.2", "click Canvas/UI_choosegame/btn_quit", "wait 0.2");
            opened += Game.Find("Canvas/Evalute") != null ? "1" : "0";
        }
        return opened;
    }

    static JsonData Table(string language)
    {
        // Path into the resource: the Language array's first object, then that language's array
        // and its first table.
        return JsonMapper.ToObject(Resources.Load<TextAsset>("Language/UI_Language").text)["Language"][0][language][0];
    }
}
