using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 6: find the chosen word in the letter grid of the main screen.
/// </summary>
public class WordSearchTests
{
    [Fact]
    public void FindingTheWordOpensTheTrainGame()
    {
        OpenWord("btn_6");
        Assert.Equal(1, Game.Asked("Texture/2_maingame/game_bg1") + Game.Asked("Texture/2_maingame/game_bg2"));
        Assert.Equal(Game.Asked("Texture/2_maingame/game_bg1"), Game.Asked("Texture/2_maingame/return_btn1"));
        Assert.Equal(1, Game.Asked("Texture/2_maingame/food/pizza"));
        Assert.Equal(1, Game.Asked("Audio/Music/bg_game"));
        Assert.Equal("pizza", Game.TextAt("Canvas/main/targetInfo/english_bg/english_name"));
        Assert.Null(Game.Find("Canvas/main/targetInfo/location_bg"));
        Game.Do("click Canvas/main/targetInfo/english_bg");
        Assert.Equal(1, Game.Asked("Audio/Voice/English/pizza"));
        GameObject grid = Game.Find("Canvas/main/game_5(Clone)");
        Assert.True(grid.transform.Find("tip").gameObject.activeSelf);
        int[] word = WordCells("pizza");
        Drag(5, word);
        Assert.False(grid.transform.Find("tip").gameObject.activeSelf);
        Assert.Equal(2, Game.Asked("Audio/Voice/English/pizza"));
        Assert.Equal(1, Game.Asked("Audio/Sound/success2"));
        Engine.Run(1.5f);
        Assert.All(word, i => Assert.True(grid.transform.Find(i + "/star").gameObject.activeSelf));
        Assert.NotNull(Game.Find("Canvas/main/star"));
        Engine.Run(1f);
        Assert.True(grid == null);
        Assert.NotNull(Game.Find("Canvas/main/trainGame(Clone)/train/letters/4lettera"));
        Game.NoExceptions();
    }

    [Fact]
    public void LocalNameAndVoiceShowOutsideEnglish()
    {
        OpenWord("btn_6", "zh-CN");
        Assert.Equal(LanguageManager.instance.GetUILanguage()["pizza"].ToString(), Game.TextAt("Canvas/main/targetInfo/location_bg/location_name"));
        Game.Do("click Canvas/main/targetInfo/location_bg");
        Assert.Equal(1, Game.Asked("Audio/Voice/ChineseSimplified/pizza"));
        Game.NoExceptions();
    }

    /// <summary>
    /// Each grid size holds its word along one line in reading order, the noise never shows the
    /// word's second letter, and swiping the line finds it.
    /// </summary>
    [Fact]
    public void EachGridSizeHidesTheWordAlongALine()
    {
        // The seeds lay pie and yogurt in rows, milk and pizza in columns, and each draws some
        // noise equal to the second letter, which must be drawn again.
        (string button, string word, int seed)[] words = { ("btn_0", "pie", 13), ("btn_3", "milk", 11), ("btn_6", "pizza", 2), ("btn_7", "yogurt", 4) };
        foreach ((string button, string word, int seed) in words)
        {
            OpenWord(button, seed: seed);
            int n = word.Length;
            Assert.Equal(n * n, Enumerable.Range(0, n * n).Count(i => Game.Find(Cell(n, i)) != null));
            int[] cells = WordCells(word);
            Assert.NotNull(cells);
            Assert.All(Enumerable.Range(0, n * n).Except(cells), i => Assert.NotEqual(word[1].ToString(), LetterAt(n, i)));
            Drag(n, cells);
            Assert.Equal(1, Game.Asked("Audio/Sound/success2"));
            Game.NoExceptions();
        }
    }

    /// <summary>
    /// The word is found backwards too, and by a swipe that backs up one cell (undoing it) and goes on.
    /// </summary>
    [Fact]
    public void BackwardAndBackedUpSwipesFindTheWord()
    {
        OpenWord("btn_6");
        Drag(5, WordCells("pizza").Reverse());
        Assert.Equal(1, Game.Asked("Audio/Sound/success2"));
        Engine.Run(2.5f);
        Assert.NotNull(Game.Find("Canvas/main/trainGame(Clone)"));
        OpenWord("btn_6");
        int[] word = WordCells("pizza");
        Hold(5, word[0], word[1], word[2], word[1]);
        Assert.Equal(1f, Game.Find(Cell(5, word[2])).transform.localScale.x);
        Hold(5, word[2], word[3], word[4]);
        Release();
        Assert.Equal(1, Game.Asked("Audio/Sound/success2"));
        Game.NoExceptions();
    }

    /// <summary>
    /// Wrong letters either way and too few cells sound wrong and reset the cells, a press off the
    /// cells is silent, and then the word is still found.
    /// </summary>
    [Fact]
    public void WrongSwipesResetTheCells()
    {
        OpenWord("btn_6");
        int[] word = WordCells("pizza");
        bool inRow = word[1] - word[0] == 1;
        int[] other = word.Select(i => inRow ? (i + 5) % 25 : i / 5 * 5 + (i + 1) % 5).ToArray();
        foreach (int[] cells in new[] { other, other.Reverse().ToArray(), word.Take(4).ToArray(), word.Take(1).ToArray() })
        {
            Drag(5, cells);
            Assert.All(Enumerable.Range(0, 25), i => Assert.Equal(Vector3.one, Game.Find(Cell(5, i)).transform.localScale));
        }
        Assert.Equal(4, Game.Asked("Audio/Sound/wrong"));
        Engine.SetPointer(Vector2.zero, true);
        Engine.Step();
        Release();
        Assert.Equal(4, Game.Asked("Audio/Sound/wrong"));
        Assert.Equal(0, Game.Asked("Audio/Sound/success2"));
        Drag(5, word);
        Assert.Equal(1, Game.Asked("Audio/Sound/success2"));
        Game.NoExceptions();
    }

    [Fact]
    public void NoStepFromARowsEndToTheNextRowsStart()
    {
        OpenWord("btn_6");
        Hold(5, 3, 4, 5);
        Assert.Equal(1.2f, Game.Find(Cell(5, 4)).transform.localScale.x);
        Assert.Equal(1f, Game.Find(Cell(5, 5)).transform.localScale.x);
        Release();
        Hold(5, 5, 4);
        Assert.Equal(1f, Game.Find(Cell(5, 4)).transform.localScale.x);
        Release();
        Assert.Equal(2, Game.Asked("Audio/Sound/wrong"));
        Game.NoExceptions();
    }

    /// <summary>
    /// The 4x4 grid's own swipe controller steps down a column, four cells on, and not to a diagonal.
    /// </summary>
    [Fact]
    public void FourByFourSwipeStepsAlongAColumn()
    {
        OpenWord("btn_3");
        GameObject grid = Game.Find("Canvas/main/game_4(Clone)");
        grid.GetComponent<GameSucceedCon>().enabled = false;
        grid.AddComponent<GameSucceedCon_four>().GetWord("milk");
        Hold(4, 1, 5, 9, 12);
        Assert.Equal(1.2f, Game.Find(Cell(4, 9)).transform.localScale.x);
        Assert.Equal(1f, Game.Find(Cell(4, 12)).transform.localScale.x);
        Release();
        Game.NoExceptions();
    }

    [Fact]
    public void GameEndingMovesToTheNextWordOrBackToChooseLevel()
    {
        OpenWord("btn_6");
        Game.Find("Canvas/main").GetComponent<maingameCon>().GameEnding();
        Engine.Step();
        Assert.Equal("yogurt7", GameData.instance.getcurrentThing());
        Assert.Equal("yogurt", Game.TextAt("Canvas/main/targetInfo/english_bg/english_name"));
        Assert.NotNull(Game.Find("Canvas/main/game_6(Clone)"));
        OpenWord("btn_9");
        Game.Find("Canvas/main").GetComponent<maingameCon>().GameEnding();
        Engine.Step();
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Game.NoExceptions();
    }

    [Fact]
    public void QuitGoesBackToChooseLevel()
    {
        OpenWord("btn_6");
        Game.Do("click Canvas/main/btn_quit");
        Assert.True(Game.Logged("[ads] interstitial asked: homepage"));
        Assert.Equal("ChooseLevel", Engine.sceneName);
        Game.NoExceptions();
    }

    internal static void OpenWord(string button, string culture = "en-US", int seed = 1)
    {
        Game.Launch(culture, seed);
        Game.Do("click Canvas/UI_startscene/btn_play", "tap Canvas/UI_choosegame/Alllevel/content/level1/" + button, "wait 1");
        Assert.Equal("main", Engine.sceneName);
    }

    static string Cell(int n, int i)
    {
        return "Canvas/main/game_" + n + "(Clone)/" + i;
    }

    static string LetterAt(int n, int i)
    {
        return Game.Find(Cell(n, i)).transform.Find("letter").GetComponent<Image>().sprite.name;
    }

    /// <summary>
    /// The cells of the row or column that spells the word from left to right or top to bottom.
    /// </summary>
    internal static int[] WordCells(string word)
    {
        int n = word.Length;
        for (int line = 0; line < n; line++)
        {
            int[] row = Enumerable.Range(line * n, n).ToArray();
            int[] column = Enumerable.Range(0, n).Select(i => line + i * n).ToArray();
            foreach (int[] cells in new[] { row, column })
            {
                if (string.Concat(cells.Select(i => LetterAt(n, i))) == word)
                {
                    return cells;
                }
            }
        }
        return null;
    }

    static void Drag(int n, IEnumerable<int> cells)
    {
        Game.Do("drag " + string.Join(" ", cells.Select(i => Cell(n, i))));
    }

    /// <summary>
    /// Presses over each cell of the n by n grid in turn, one frame each, without letting go.
    /// </summary>
    static void Hold(int n, params int[] cells)
    {
        foreach (int i in cells)
        {
            Engine.SetPointer(Game.Find(Cell(n, i)).transform.position, true);
            Engine.Step();
        }
    }

    static void Release()
    {
        Engine.SetPointer(Vector2.zero, false);
        Engine.Step();
    }
}
