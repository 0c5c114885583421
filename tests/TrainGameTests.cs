/*
 * Tests the train game that follows a found word. StartTrain opens a food word, swipes its grid
 * cells and waits until the train is built under T. Letters are dragged from the scattered box
 * onto wagons named index + "letter" + char, so pizza's two z's stay distinct. LetterFor picks
 * only letters whose collider is still enabled, so placed ones are skipped. Sounds and sprites are
 * checked through Game.Asked counts, and the level-up timeline through timed "wait" steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 7 and 8: the train game after a found word (letters to wagons, tip, faint letters, quit,
/// the next word) and the level up that follows (balloons, koala, back to ChooseLevel).
/// </summary>
public class TrainGameTests
{
    /// <summary>
    /// Root path of the train game page under the main canvas.
    /// </summary>
    const string T = "Canvas/main/trainGame(Clone)";

    [Fact]
    public void FullRoundFromSetWordToChooseLevel()
    {
        string word = StartTrain(6);
        Assert.Equal("pizza", word);
        Transform wagons = Game.Find(T + "/train/letters").transform;
        Assert.Equal(new[] { "0letterp", "1letteri", "2letterz", "3letterz", "4lettera" }, wagons.Cast<Transform>().Select(t => t.name));
        // The wagons bob between 95% and 100% height.
        Assert.InRange(wagons.Cast<Transform>().First().localScale.y, 0.95f, 0.999f);
        // For pizza: -5 * 70 - 30 = -380.
        Assert.Equal(-word.Length * 70 - 30, Game.Find(T + "/train").GetComponent<RectTransform>().anchoredPosition.x);
        Transform box = Game.Find(T + "/bg_box").transform;
        // Eight named slots, pos0 to pos7; the five letters must sit on five distinct ones.
        List<Vector2> slots = Enumerable.Range(0, 8).Select(i => box.Find("pos" + i).GetComponent<RectTransform>().anchoredPosition).ToList();
        List<Transform> letters = box.Find("letter_box").Cast<Transform>().ToList();
        // Compares the letters as sorted multisets, taking each letter's last name character.
        Assert.Equal(word.OrderBy(c => c), letters.Select(t => t.name[t.name.Length - 1]).OrderBy(c => c));
        Assert.All(letters, t => Assert.Equal(1, t.GetComponent<Image>().color.a));
        Assert.All(letters, t => Assert.Contains(t.GetComponent<RectTransform>().anchoredPosition, slots));
        Assert.Equal(word.Length, letters.Select(t => t.GetComponent<RectTransform>().anchoredPosition).Distinct().Count());
        // The tip is on its way from the scattered first letter to the first wagon.
        Vector2 from = Game.Find(LetterFor(word[0])).transform.position, to = Game.Find(Wagon(0, word)).transform.position;
        Vector2 tip = Game.Find(T + "/tip").transform.position;
        // The tip is on the segment when the two partial distances add up to the whole, compared
        // to one decimal place.
        Assert.Equal(Vector2.Distance(from, to), Vector2.Distance(from, tip) + Vector2.Distance(tip, to), 1);

        // Each correct drop removes the tip, shows a star and plays right1, right2 and so on in
        // order; after 0.6 s the wagon's letter is opaque.
        for (int i = 0; i < word.Length; i++)
        {
            Game.Do("drag " + LetterFor(word[i]) + " " + Wagon(i, word));
            Assert.Null(Game.Find(T + "/tip"));
            Assert.NotNull(Game.Find(T + "/star"));
            Assert.Equal(1, Game.Asked("Audio/Sound/right" + (i + 1)));
            Game.Do("wait 0.6");
            Assert.Equal(1, Game.Find(Wagon(i, word) + "/letter").GetComponent<Image>().color.a);
        }
        Assert.NotNull(Game.Find(T + "/bg_box/light"));
        Assert.NotNull(Game.Find(T + "/bg_box/targetTex"));
        Assert.Equal(2, Game.Asked("Audio/Voice/English/pizza"));
        // Timeline: after 2 s the background is opaque. After 3.5 s more the train is at -2000,
        // the level-up ad is asked and 35 to 39 balloons exist. After 2 s more all have risen, and
        // 4.2 s later the scene is ChooseLevel.
        Game.Do("wait 2");
        Assert.Equal(1, Game.Find(T + "/bg").GetComponent<Image>().color.a);
        Game.Do("wait 3.5");
        Assert.Equal(-2000, Game.Find(T + "/train").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.True(Game.Logged("[ads] native ad asked: levelup"));
        List<Transform> balloons = Balloons();
        Assert.InRange(balloons.Count, 35, 39);
        List<float> heights = balloons.Select(b => b.position.y).ToList();
        Game.Do("wait 2");
        // The indexed Select pairs each balloon with the height it had two seconds earlier.
        Assert.All(balloons.Select((b, k) => b.position.y > heights[k]), Assert.True);
        for (int frame = 0; frame < 15; frame++)
        {
            Assert.True(Game.Asked("LevelUp2/koalaFrame/Armature_newAnimation_" + frame.ToString("D2")) > 0);
        }
        Assert.Equal("main", Engine.sceneName);
        Game.Do("wait 4.2");
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Assert.True(Game.Logged("[ads] native ad hidden"));
        Game.NoExceptions();
    }

    [Fact]
    public void WrongDropReturnsTheLetter()
    {
        string word = StartTrain(6);
        string first = LetterFor(word[0]);
        Transform letter = Game.Find(first).transform;
        // Both the wrong wagon and a drop far from any wagon play the wrong sound and leave the
        // letter opaque and draggable.
        Game.Do("drag " + first + " " + Wagon(1, word));
        Assert.Equal(1, Game.Asked("Audio/Sound/wrong"));
        Assert.Equal(1, letter.GetComponent<Image>().color.a);
        Assert.True(letter.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0, Game.Find(Wagon(1, word) + "/letter").GetComponent<Image>().color.a);

        // Let go over the quit button, far from every wagon.
        Game.Do("drag " + first + " " + T + "/btn_quit");
        Assert.Equal(2, Game.Asked("Audio/Sound/wrong"));
        Assert.Equal(1, letter.GetComponent<Image>().color.a);
        Assert.True(letter.GetComponent<BoxCollider2D>().enabled);

        Game.Do("drag " + first + " " + Wagon(0, word), "wait 0.6");
        Assert.Equal(1, Game.Asked("Audio/Sound/right1"));
        Assert.Equal(1, Game.Find(Wagon(0, word) + "/letter").GetComponent<Image>().color.a);
        Game.NoExceptions();
    }

    [Fact]
    public void TipToggleShowsFaintLettersAndQuitLeaves()
    {
        string word = StartTrain(6);
        Game.Do("drag " + LetterFor(word[0]) + " " + Wagon(0, word), "wait 0.6");
        Game.Do("toggle " + T + "/toggle_tip");
        Assert.Equal(1, WagonAlpha(0, word));
        for (int i = 1; i < word.Length; i++)
        {
            // Unplaced wagon letters show at 140/255 (about 0.549), compared to three decimals;
            // the placed one stays fully opaque.
            Assert.Equal(140 / 255f, WagonAlpha(i, word), 3);
        }
        Game.Do("toggle " + T + "/toggle_tip");
        Assert.Equal(1, WagonAlpha(0, word));
        for (int i = 1; i < word.Length; i++)
        {
            Assert.Equal(0, WagonAlpha(i, word));
        }

        Game.Do("click " + T + "/btn_quit");
        Assert.True(Game.Logged("[ads] interstitial asked: homepage"));
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Game.NoExceptions();
    }

    /// <summary>
    /// One balloon of each colour is tapped: each pops with its own sprite and fades out.
    /// </summary>
    [Fact]
    public void TappedBalloonPops()
    {
        string word = StartTrain(6);
        for (int i = 0; i < word.Length; i++)
        {
            Game.Do("drag " + LetterFor(word[i]) + " " + Wagon(i, word), "wait 0.6");
        }
        // 5.7 s after the last drop the balloons are up; all eight colours are expected among
        // them.
        Game.Do("wait 5.7");
        List<string> colours = Balloons().Select(b => b.name).Distinct().OrderBy(n => n).ToList();
        Assert.Equal(8, colours.Count);
        foreach (string colour in colours)
        {
            // One on top at its own point, so that the press hits it and not one overlapping it.
            Transform balloon = Balloons().First(b => b.name == colour && Physics2D.Raycast(b.position, Vector2.zero).collider.transform == b);
            Engine.SetPointer(balloon.position, true);
            Engine.Step();
            Engine.SetPointer(balloon.position, false);
            Engine.Step();
            // The pop loads the colour's "-2" sprite and disables the collider; 0.55 s later the
            // balloon is fully faded.
            Assert.Equal(1, Game.Asked("LevelUp2/LevelUp/balloon" + colour + "-2"));
            Assert.False(balloon.GetComponent<BoxCollider2D>().enabled);
            Game.Do("wait 0.55");
            Assert.Equal(0, balloon.GetComponent<SpriteRenderer>().color.a);
        }
        Game.NoExceptions();
    }

    [Fact]
    public void GameEndingShowsTheNextWordOrEndsTheTopic()
    {
        StartTrain(6);
        GameObject train = Game.Find(T);
        // GameEnding removes the train after one frame. From word 6 it goes on to "yogurt7" with a
        // 6-wide grid, while from word 9 it returns to ChooseLevel.
        train.GetComponent<traingameC>().GameEnding();
        Engine.Step();
        Assert.True(train == null);
        Assert.Equal("main", Engine.sceneName);
        Assert.Equal("yogurt7", GameData.instance.getcurrentThing());
        Assert.NotNull(Game.Find("Canvas/main/game_6(Clone)"));

        StartTrain(9);
        Game.Find(T).GetComponent<traingameC>().GameEnding();
        Engine.Step();
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Game.NoExceptions();
    }

    /// <summary>
    /// Launches, picks the food word at the index, drags over its cells in the grid and waits for
    /// the train game to be ready. Returns the word.
    /// </summary>
    static string StartTrain(int index)
    {
        WordSearchTests.OpenWord("btn_" + index);
        string thing = GameData.instance.getcurrentThing();
        // The current thing is the word followed by one more character, as in "yogurt7", so the
        // last character is dropped. The grid is as wide as the word.
        string word = thing.Substring(0, thing.Length - 1);
        string grid = "Canvas/main/game_" + word.Length + "(Clone)/";
        // One drag across all the word's cells finds it, and the 8 s wait lets the grid give way
        // to the train game.
        Game.Do("drag " + string.Join(" ", WordSearchTests.WordCells(word).Select(c => grid + c)), "wait 8");
        return word;
    }

    /// <summary>
    /// A scattered letter with the character that can still be dragged.
    /// </summary>
    static string LetterFor(char c)
    {
        Transform letter = Game.Find(T + "/bg_box/letter_box").transform.Cast<Transform>()
            .First(t => t.name.EndsWith(c.ToString()) && t.GetComponent<BoxCollider2D>().enabled);
        return T + "/bg_box/letter_box/" + letter.name;
    }

    static string Wagon(int i, string word)
    {
        // Wagon path for position i, for example 0letterp for pizza.
        return T + "/train/letters/" + i + "letter" + word[i];
    }

    static float WagonAlpha(int i, string word)
    {
        return Game.Find(Wagon(i, word) + "/letter").GetComponent<Image>().color.a;
    }

    static List<Transform> Balloons()
    {
        // Every child of LevelUp2 except those named balloon and koala counts as a balloon.
        return Game.Find(T + "/gameComplete/LevelUp2").transform.Cast<Transform>().Where(t => t.name != "balloon" && t.name != "koala").ToList();
    }
}
