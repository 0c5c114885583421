/*
 * Builds the game's scenes and prefabs in code. Register gives Engine a builder for each scene
 * name and prefab path, and GameHost.Launch calls it before it loads the first scene, "loading".
 * Every builder makes its objects through Node, which gives each one a RectTransform, a parent and
 * an anchored position; AddButton, AddText, Hidden, Faded and Collider build on Node's result and
 * return it, so calls can be chained. Scene builders start from Common, so each scene has a
 * centred Canvas, an event system and a camera, while prefab builders make a root with no parent
 * and return it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes and prefabs that the game's scripts look up, with just the objects they
/// find by name, as Unity's editor would have saved them. Positions are screen pixels; objects
/// that the pointer hits are placed apart so that a point over one hits only it.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("loading", Loading);
        Engine.RegisterScene("startscene", StartScene);
        Engine.RegisterScene("ChooseLevel", ChooseLevel);
        Engine.RegisterScene("main", MainScene);
        for (int n = 3; n <= 6; n++)
        {
            // The loop variable n is one variable shared by every pass of a for loop, so each
            // lambda would read it after the loop had ended (7). The copy gives game_3 to game_6
            // their own row sizes.
            int row = n;
            Engine.RegisterPrefab("GamePrefab/3_maingame/game_" + n, () => LetterGrid(row));
        }
        Engine.RegisterPrefab("GamePrefab/2_traingame/trainGame", TrainGame);
        Engine.RegisterPrefab("GamePrefab/2_traingame/car", Car);
        Engine.RegisterPrefab("GamePrefab/2_traingame/letter", Letter);
        Engine.RegisterPrefab("UIPrefab/ParentalGate", ParentalGatePage);
        Engine.RegisterPrefab("UIPrefab/RelaxPage", RelaxPage);
        Engine.RegisterPrefab("Prefabs/GameSetting/GameSetting", GameSetting);
        Engine.RegisterPrefab("Prefabs/Releax/Releax", () => SharedPage("Releax"));
        // The extra button names are placed by SharedPage and wired by MakerPage; a page with no
        // names gets only its close button.
        Engine.RegisterPrefab("Lorrofen/UI_shopall", () => SharedPage("UI_shopall", "btn_buy", "btn_restore"));
        Engine.RegisterPrefab("Lorrofen/UI_EvalutePage", () => SharedPage("UI_EvalutePage", "btn_rate"));
        Engine.RegisterPrefab("Lorrofen/UI_Exchange", () => SharedPage("UI_Exchange"));
        Engine.RegisterPrefab("Lorrofen/UI_AboutUs", () => SharedPage("UI_AboutUs"));
        Engine.RegisterPrefab("Lorrofen/UI_ADtip", () => SharedPage("UI_ADtip"));
        Engine.RegisterPrefab("Lorrofen/evaluteUnlock", () => SharedPage("evaluteUnlock"));
    }

    /// <summary>
    /// A UI object under the parent at a local position, with the given components.
    /// </summary>
    public static GameObject Node(Transform parent, string name, float x, float y, params Type[] components)
    {
        // RectTransform always goes first, so every node has one for the anchoredPosition set
        // below. The caller's components follow from index 1; for example, (Image, Button) gives
        // three types.
        Type[] types = new Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        GameObject go = new GameObject(name, types);
        // With false the local values stay as set rather than keeping a world position. A null
        // parent makes the object a root, which is how the prefab builders start.
        go.transform.SetParent(parent, false);
        // This is set after parenting, so the position is an offset from the parent, not from the
        // screen corner.
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        return go;
    }

    static Button AddButton(Transform parent, string name, float x, float y, UnityAction onClick = null)
    {
        // onClick is optional because many buttons are found by name and wired by the game's own
        // scripts.
        Button button = Node(parent, name, x, y, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static Text AddText(Transform parent, string name, string text = "")
    {
        Text label = Node(parent, name, 0, 0, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The same object is returned, so it can be hidden inline while being built, for example
    /// Hidden(Node(...)).transform.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static void Collider(GameObject go, string tag, float width, float height)
    {
        go.tag = tag;
        // The collider is smaller than the spacing between the objects that carry one. Grid cells
        // are 110 apart with 100-wide boxes, and word buttons are 120 apart, which leaves a gap,
        // so a point hits at most one of them.
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    /// <summary>
    /// What every scene has: the Canvas in the middle of the screen, the event system and the
    /// main camera.
    /// </summary>
    static Transform Common()
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        // Centring the Canvas makes every anchored position below an offset from the screen
        // centre; for example, btn_play at (0, -200) sits 200 pixels below it.
        canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        new GameObject("EventSystem", typeof(EventSystem));
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        // The camera has the same x and y as the Canvas and stands 10 units behind it.
        camera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10);
        return canvas.transform;
    }

    static void Loading()
    {
        Common();
        // GameManager and GameData are created only in the loading scene.
        new GameObject("GameManager", typeof(GameManager));
        new GameObject("GameData", typeof(GameData));
    }

    static void StartScene()
    {
        Transform canvas = Common();
        GameObject page = Node(canvas, "UI_startscene", 0, 0, typeof(UI_startscene));
        UI_startscene ui = page.GetComponent<UI_startscene>();
        // btn_play and btn_parent get no listener here; the page script finds them by name.
        AddButton(page.transform, "btn_play", 0, -200);
        AddButton(page.transform, "btn_parent", 800, 450);
        Button evalute = AddButton(page.transform, "btn_evalute", -800, 450);
        // The lambda passes the button itself to EvaluteBtnClick.
        evalute.onClick.AddListener(() => ui.EvaluteBtnClick(evalute));
        AddText(evalute.transform, "txt_evalute");
        Node(page.transform, "sign", 0, 200, typeof(Image));
        // The panel is built as a root, and its returned object is not needed here.
        // GameSettingCon.Awake hides it until the parent button opens it.
        GameSetting();
    }

    /// <summary>
    /// The parents' panel: the settings behind the parental gate.
    /// </summary>
    static GameObject GameSetting()
    {
        // The root is built with no parent. "setting" starts hidden, so normalSetting can put the
        // parental gate in front of it first.
        GameObject panel = Node(null, "GameSetting", 0, 0, typeof(GameSettingCon));
        Transform setting = Hidden(Node(panel.transform, "setting", 0, 0)).transform;
        Node(setting, "toggle_eye", 0, 300, typeof(Toggle));
        Transform buttons = Node(setting, "languages", 0, 0).transform;
        string[] languages = GameSettingCon.languages;
        for (int i = 0; i < languages.Length; i++)
        {
            // Six buttons go in a row, 220 apart, and each new row is 120 lower. For example, i =
            // 7 gives x = -550 + 1 * 220 = -330 and y = 100 - 1 * 120 = -20. The name "btn_" +
            // language is the path GameSettingCon looks up, and its "txt" child shows the language
            // name.
            AddText(AddButton(buttons, "btn_" + languages[i], -550 + i % 6 * 220, 100 - i / 6 * 120).transform, "txt", languages[i]);
        }
        AddButton(setting, "btn_close", 800, 450);
        return panel;
    }

    static void ChooseLevel()
    {
        Transform canvas = Common();
        GameObject page = Node(canvas, "UI_choosegame", 0, 0, typeof(UI_choosegame));
        AddButton(page.transform, "btn_quit", -850, 450);
        // content starts at y -3372 and level L sits at 3372 - (L - 1) * 293 inside it. Level 1 is
        // at local 3372, which lands at 0 on Alllevel, and level 24 is at 3372 - 23 * 293 = -3367.
        // The page scripts level1Con to level24Con are looked up by name in the assembly that
        // holds level1Con.
        Transform content = Node(Node(page.transform, "Alllevel", 0, 0).transform, "content", 11, -3372, typeof(Chooseword)).transform;
        Type script = typeof(level1Con);
        for (int level = 1; level <= 24; level++)
        {
            // The pages stack downwards, so each scroll position of SetLevelPos shows its topic.
            Transform page2 = Node(content, "level" + level, 0, 3372 - (level - 1) * 293, script.Assembly.GetType("level" + level + "Con")).transform;
            for (int i = 0; i < 10; i++)
            {
                // There are ten word targets tagged "word", 120 apart from x -540 to 540.
                Collider(Node(page2, "btn_" + i, -540 + i * 120, 0, typeof(Image)), "word", 100, 100);
            }
            // Two children are both named btn_englishname; they are told apart only by their
            // parent, English or other.
            AddButton(Node(page2, "English", 0, 110).transform, "btn_englishname", 0, 0);
            Transform other = Node(page2, "other", 0, 110).transform;
            AddButton(other, "btn_englishname", -150, 0);
            AddButton(other, "btn_othername", 150, 0);
            AddText(other, "txt_othername");
            // Level 1 gets a hidden tip and levels 3 and up get a lock button, so level 2 has
            // neither.
            if (level == 1)
            {
                Hidden(Node(page2, "tip", 0, -60, typeof(Image)));
            }
            else if (level >= 3)
            {
                AddButton(page2, "btn_lock", 700, 0);
            }
        }
        GameObject shop = Hidden(Node(canvas, "UI_shoppage", 0, 0, typeof(Image)));
        // This close button hides the shop page rather than destroying it, so the page can be
        // shown again.
        AddButton(shop.transform, "btn_close", 800, 450, () => shop.SetActive(false));
        GameObject panel = Node(canvas, "LockCon", 0, 0, typeof(LockCon));
        LockCon lockCon = panel.GetComponent<LockCon>();
        Button alllock = AddButton(panel.transform, "alllock", 0, -450);
        // LockCon receives the clicked button itself.
        alllock.onClick.AddListener(() => lockCon.LockBtnClick(alllock));
        Button evalute = AddButton(panel.transform, "btn_evalute", -800, 450);
        evalute.onClick.AddListener(() => lockCon.EvaluteBtnClick(evalute));
    }

    static void MainScene()
    {
        Transform canvas = Common();
        Node(canvas, "bg", 0, 0, typeof(Image));
        Transform main = Node(canvas, "main", 0, 0, typeof(maingameCon)).transform;
        // btn_quit is a Button built through Node, with no listener.
        Node(main, "btn_quit", -850, 450, typeof(Image), typeof(Button));
        Transform info = Node(main, "targetInfo", -600, 0).transform;
        Node(info, "targetTex", 0, 150, typeof(Image));
        AddText(AddButton(info, "english_bg", 0, -100).transform, "english_name");
        AddText(AddButton(info, "location_bg", 0, -220).transform, "location_name");
        Hidden(Node(main, "star", 0, 0, typeof(Image)));
    }

    /// <summary>
    /// The n by n grid: cells "0" upwards in reading order, each tagged "letter" with a letter
    /// image and a hidden star, and the hidden tip.
    /// </summary>
    static GameObject LetterGrid(int row)
    {
        // The row picks the generator script: 3 gives GenerateLetterThree and 6 gives
        // GenerateLetterSix. A row outside 3 to 6 falls outside the array and throws.
        Type generator = typeof(GenerateLetterThree).Assembly.GetType(new[] { "GenerateLetterThree", "GenerateLetterFour", "GenerateLetterFive", "GenerateLetterSix" }[row - 3]);
        GameObject grid = Node(null, "game_" + row, 0, 0, generator, typeof(GameSucceedCon));
        grid.GetComponent<GameSucceedCon>().row = row;
        for (int i = 0; i < row * row; i++)
        {
            // Cells are 110 apart and centred on the grid, with cell 0 at top left. For example,
            // row 4 and i = 5 give column 1 and row 1, so x = (1 - 1.5) * 110 = -55 and y = (1.5 -
            // 1) * 110 = 55.
            GameObject cell = Node(grid.transform, i.ToString(), (i % row - (row - 1) / 2f) * 110, ((row - 1) / 2f - i / row) * 110, typeof(Image));
            Collider(cell, "letter", 100, 100);
            Node(cell.transform, "letter", 0, 0, typeof(Image));
            Hidden(Node(cell.transform, "star", 0, 40, typeof(Image)));
        }
        Hidden(Node(grid.transform, "tip", 0, 0, typeof(Image)));
        return grid;
    }

    static GameObject TrainGame()
    {
        GameObject game = Node(null, "trainGame", 0, 0, typeof(traingameC));
        traingameC train = game.GetComponent<traingameC>();
        Faded(Node(game.transform, "bg", 0, 0, typeof(Image)));
        Transform box = Node(game.transform, "bg_box", 0, 200).transform;
        // The target picture starts hidden and at a tenth of its size.
        Hidden(Node(box, "targetTex", 0, 0, typeof(Image))).transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Hidden(Node(box, "light", 0, 0, typeof(Image)));
        Node(box, "letter_box", 0, 0);
        for (int i = 0; i < 8; i++)
        {
            // Eight slots, 150 apart in x, zigzag between y 0 and 150; for example, pos3 is at
            // (-75, 150). They are stored in allPos in this order.
            train.allPos.Add(Node(box, "pos" + i, -525 + i * 150, i % 2 * 150).transform);
        }
        // The train starts 1400 pixels to the right of the game's centre.
        Transform carriages = Node(game.transform, "train", 1400, -250).transform;
        Node(carriages, "letters", 0, 0);
        Node(Hidden(Node(carriages, "target", 0, 0)).transform, "letter", 0, 0, typeof(Image));
        Node(carriages, "smoke", -100, 100, typeof(Image));
        Node(game.transform, "toggle_tip", 850, 350, typeof(Toggle));
        AddButton(game.transform, "btn_quit", -850, 450);
        Hidden(Node(game.transform, "tip", 0, 0, typeof(Image)));
        Hidden(Node(game.transform, "star", 0, 0, typeof(Image)));
        Transform levelUp = Node(Hidden(Node(game.transform, "gameComplete", 0, 0)).transform, "LevelUp2", 0, 0, typeof(LevelUp2)).transform;
        // The balloon sits half a screen height below LevelUp2 and is stored as its bubblePrefab.
        // It has a 1.5 by 2 collider tagged "game" and a Rigidbody2D.
        GameObject balloon = Node(levelUp, "balloon", 0, -Screen.height / 2f, typeof(SpriteRenderer), typeof(Rigidbody2D));
        Collider(balloon, "game", 1.5f, 2f);
        levelUp.GetComponent<LevelUp2>().bubblePrefab = balloon.transform;
        levelUp.GetComponent<LevelUp2>().koala = Node(levelUp, "koala", 600, -200, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        return game;
    }

    static GameObject Faded(GameObject go)
    {
        // White at alpha 0 keeps the object invisible but lets a fade bring it in at full colour.
        go.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        return go;
    }

    /// <summary>
    /// A wagon: its background and letter fade in when the right letter is dropped on it.
    /// </summary>
    static GameObject Car()
    {
        GameObject car = Node(null, "car", 0, 0, typeof(Image), typeof(carScale));
        Faded(Node(car.transform, "carbg", 0, 0, typeof(Image)));
        Faded(Node(car.transform, "letter", 0, 0, typeof(Image)));
        return car;
    }

    /// <summary>
    /// A scattered letter to drag, hidden until the train game shows it.
    /// </summary>
    static GameObject Letter()
    {
        // The letter carries a 100 by 100 collider tagged "letter", so the pointer can pick it up
        // while it is still faded out.
        GameObject letter = Faded(Node(null, "letter", 0, 0, typeof(Image)));
        Collider(letter, "letter", 100, 100);
        Faded(Node(letter.transform, "txt", 0, 0, typeof(Image)));
        return letter;
    }

    static GameObject ParentalGatePage()
    {
        GameObject gate = Node(null, "ParentalGate", 0, 0, typeof(ParentalGate));
        Transform number = Node(gate.transform, "number", 0, 0).transform;
        for (int i = 0; i < 10; i++)
        {
            // The digit buttons btn_0 to btn_9 run 100 apart from x -450 to 450.
            AddButton(number, "btn_" + i, -450 + i * 100, -200);
        }
        AddButton(number, "btn_check", 200, -350);
        AddButton(number, "btn_delete", -200, -350);
        AddButton(number, "btn_quit", 800, 450);
        AddText(number, "txt_date");
        AddText(number, "txt_msg1");
        AddText(number, "txt_msg2");
        AddText(number, "txt_msg3");
        return gate;
    }

    static GameObject RelaxPage()
    {
        GameObject page = Node(null, "RelaxPage", 0, 0, typeof(UI_relaxpage));
        AddText(page.transform, "txt_time");
        return page;
    }

    /// <summary>
    /// One of the maker's shared pages: a close button, and the named buttons that MakerPage wires.
    /// </summary>
    static GameObject SharedPage(string name, params string[] buttons)
    {
        // MakerPage wires btn_close and any of btn_buy, btn_restore and btn_rate that it finds.
        GameObject page = Node(null, name, 0, 0, typeof(Image), typeof(MakerPage));
        AddButton(page.transform, "btn_close", 800, 450);
        for (int i = 0; i < buttons.Length; i++)
        {
            // Extra buttons are 400 apart from x -200, so a page with two has them at -200 and
            // 200.
            AddButton(page.transform, buttons[i], -200 + i * 400, -300);
        }
        return page;
    }
}
