/*
 * Plays the ChooseLevel screen with the host's click, tap, wait and pointer commands and checks
 * scroll positions, locks, voices, the tip, the ads log and the move to main. Each test begins
 * with its own Game.Launch, so saved settings and the chosen level do not carry from one test to
 * the next. Results are read back from GameData, the content RectTransform, Engine.sceneName, the
 * log, and Game.Asked counts of Resources requests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 4 and 5: choose a level and a word on the ChooseLevel screen.
/// </summary>
public class ChooseLevelTests
{
    /// <summary>
    /// Parent of the level pages: level N sits at Content/levelN, with its name panels and its word
    /// buttons btn_0, btn_3, btn_4 and the like under it.
    /// </summary>
    const string Content = "Canvas/UI_choosegame/Alllevel/content";

    [Fact]
    public void ChooseLevelScrollsToTheLastTopicAndQuitsToTheStart()
    {
        Game.Launch();
        // Set before the play click so the screen opens scrolled to zoo; 2066 is the same y that
        // SetLevelPosScrollsToEachTopic expects at index 18.
        GameData.instance.SetcurrentLevel(GameData.LevelType.zoo);
        Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.1");
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Assert.Equal(new Vector2(11, 2066), Game.Find(Content).GetComponent<RectTransform>().anchoredPosition);
        for (int level = 3; level <= 24; level++)
        {
            Assert.Null(Game.Find(Content + "/level" + level + "/btn_lock"));
        }
        // Level 19 holds the zoo topic (SetWordTypeMapsEachLevelToItsTopic gives level 19
        // topics[18], zoo), so its name button asks for the English zoo voice.
        Game.Do("click " + Content + "/level19/English/btn_englishname");
        Assert.Equal(1, Game.Asked("Audio/Voice/English/zoo"));
        Game.Do("click Canvas/UI_choosegame/btn_quit");
        // Quitting asks for the homepage interstitial, returns to the start screen and resets the
        // chosen level to none.
        Assert.True(Game.Logged("[ads] interstitial asked: homepage"));
        Assert.Equal("startscene", Engine.sceneName);
        Assert.Equal(GameData.LevelType.none, GameData.instance.getcurrentLevel());
        Game.NoExceptions();
    }

    [Fact]
    public void ChoosingAWordOpensMainWithThatTopicAndItem()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_play", "tap " + Content + "/level19/btn_4");
        Transform button = Game.Find(Content + "/level19/btn_4").transform;
        // Two button sounds are asked for by now, and the category interstitial is asked at the
        // tap itself, before the scene changes.
        Assert.Equal(2, Game.Asked("Audio/Sound/button"));
        Assert.True(Game.Logged("[ads] interstitial asked: categorypage"));
        // The scene change waits on the pressed button's growth: after 0.3 s the scale is partway
        // (1.05 to 1.39) and the screen is still ChooseLevel; after 0.6 s it has reached 1.4 to
        // three decimals and main is loaded.
        Engine.Run(0.3f);
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Assert.InRange(button.localScale.x, 1.05f, 1.39f);
        Engine.Run(0.3f);
        Assert.Equal(1.4f, button.localScale.x, 3);
        Assert.Equal("main", Engine.sceneName);
        Assert.Equal(GameData.LevelType.zoo, GameData.instance.getcurrentLevel());
        // The thing is tiger4, from btn_4, while main shows the plain English word tiger.
        Assert.Equal("tiger4", GameData.instance.getcurrentThing());
        Assert.Equal("tiger", Game.TextAt("Canvas/main/targetInfo/english_bg/english_name"));
        Game.NoExceptions();
    }

    [Fact]
    public void SetLevelPosScrollsToEachTopic()
    {
        // One expected content y for each LevelType value cast from 0 to 24; x is 11 in every
        // case, and the last entry repeats the first.
        float[] y = { -3372, -3204, -2914, -2620, -2237, -1984, -1645, -1372, -1059, -720, -430, -84, 200, 546, 838, 1150, 1434, 1747, 2066, 2380, 2663, 2954, 3311, 3372, -3372 };
        Game.Launch();
        for (int topic = 0; topic < y.Length; topic++)
        {
            GameData.instance.SetcurrentLevel((GameData.LevelType)topic);
            // Reloading the scene reads the current level again; the 0.05 s run lets it load and
            // place the content before the read.
            SceneManager.LoadScene("ChooseLevel");
            Engine.Run(0.05f);
            Assert.Equal(new Vector2(11, y[topic]), Game.Find(Content).GetComponent<RectTransform>().anchoredPosition);
        }
        Game.NoExceptions();
    }

    [Fact]
    public void SetWordTypeMapsEachLevelToItsTopic()
    {
        // Topic names in level order: level N must set topics[N-1]. These are enum names, not the
        // table keys (costume, not costume party).
        string[] topics = { "food", "vehicles", "ocean", "birthday", "feelings", "costume", "toys", "earth", "weather", "garden", "space", "house", "color", "number", "fruit", "vegetable", "profession", "farm", "zoo", "action", "wardrobe", "school", "park", "place" };
        Game.Launch();
        for (int level = 1; level <= 24; level++)
        {
            SceneManager.LoadScene("ChooseLevel");
            Engine.Run(0.05f);
            Game.Do("tap " + Content + "/level" + level + "/btn_0");
            Assert.Equal(topics[level - 1], GameData.instance.getcurrentLevel().ToString());
        }
        Game.NoExceptions();
    }

    [Fact]
    public void LevelPageShowsTheEnglishOrTheLocalPanel()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.1");
        Assert.NotNull(Game.Find(Content + "/level19/English"));
        Assert.Null(Game.Find(Content + "/level19/other"));
        // A second launch in zh-CN starts from fresh settings and shows the local panel instead of
        // the English one.
        Game.Launch("zh-CN");
        Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.1");
        Assert.Null(Game.Find(Content + "/level19/English"));
        // The local name is the zoo entry of the UI table and must differ from the English key.
        Assert.Equal(LanguageManager.instance.GetUILanguage()["zoo"].ToString(), Game.TextAt(Content + "/level19/other/txt_othername"));
        Assert.NotEqual("zoo", Game.TextAt(Content + "/level19/other/txt_othername"));
        // The local panel has both name buttons, and each asks its own voice once: English and
        // ChineseSimplified.
        Game.Do("click " + Content + "/level19/other/btn_englishname", "click " + Content + "/level19/other/btn_othername");
        Assert.Equal(1, Game.Asked("Audio/Voice/English/zoo"));
        Assert.Equal(1, Game.Asked("Audio/Voice/ChineseSimplified/zoo"));
        Game.NoExceptions();
    }

    /// <summary>
    /// The tip bounces on the first three visits while tips are on; a name button moves it to btn_0.
    /// </summary>
    [Fact]
    public void Level1TipBouncesAndJumpsToTheFirstWord()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.1");
        RectTransform tip = Game.Find(Content + "/level1/tip").GetComponent<RectTransform>();
        float startY = tip.anchoredPosition.y;
        Engine.Run(0.5f);
        // Half a second after the scene settles, the bounce has lifted the tip above its starting
        // y.
        Assert.True(tip.anchoredPosition.y > startY);
        Game.Do("click " + Content + "/level1/English/btn_englishname");
        Vector2 first = Game.Find(Content + "/level1/btn_0").GetComponent<RectTransform>().anchoredPosition;
        // After a name click the tip sits 50 px to the right of btn_0 and 50 to 60 px below it.
        Assert.Equal(first.x + 50, tip.anchoredPosition.x);
        Assert.InRange(tip.anchoredPosition.y, first.y - 60, first.y - 50);
        Assert.Equal(1, Game.Asked("Audio/Voice/English/food"));
        // Visit 1 was the play click; the reloads make visits 2 to 4, and only visit 4 has no tip.
        for (int visit = 2; visit <= 4; visit++)
        {
            SceneManager.LoadScene("ChooseLevel");
            Engine.Run(0.05f);
            Assert.Equal(visit <= 3, Game.Find(Content + "/level1/tip") != null);
        }
        Game.NoExceptions();
    }

    [Fact]
    public void LongOrMovedPressesPickNothingAndOnePickEndsChoosing()
    {
        Game.Launch();
        Game.Do("click Canvas/UI_startscene/btn_play", "wait 0.1");
        // World position of level 1's btn_3, the milk word, used as the pointer point.
        Vector2 milk = Game.Find(Content + "/level1/btn_3").transform.position;
        // Held 31 frames (over 0.5 s), then let go 100 px from where it was pressed.
        Press(milk, milk, 31);
        // Pressed 100 px above milk and let go on it after one frame, so landing on a word when
        // let go is not enough to pick it.
        Press(milk + new Vector2(0, 100), milk, 1);
        Assert.False(Game.Logged("categorypage"));
        Assert.Equal(GameData.LevelType.none, GameData.instance.getcurrentLevel());
        // A normal tap on milk picks it; the tiger tap after it changes nothing, so the thing
        // stays milk3 and categorypage is logged once.
        Game.Do("tap " + Content + "/level1/btn_3", "tap " + Content + "/level19/btn_4", "wait 1");
        Assert.Equal("main", Engine.sceneName);
        Assert.Equal("milk3", GameData.instance.getcurrentThing());
        Assert.Single(Engine.log, line => line.Contains("categorypage"));
        Game.NoExceptions();
    }

    /// <summary>
    /// Pressed at one point for some frames, let go at another.
    /// </summary>
    static void Press(Vector2 from, Vector2 to, int frames)
    {
        // Every frame holds the pointer down at from, so the press lasts as many Step calls as
        // frames.
        for (int i = 0; i < frames; i++)
        {
            Engine.SetPointer(from, true);
            Engine.Step();
        }
        // The release is a step of its own at to, so Press always runs frames + 1 steps.
        Engine.SetPointer(to, false);
        Engine.Step();
    }
}
