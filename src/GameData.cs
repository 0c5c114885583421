/*
 * Keeps the chosen category and, for each category, the one item last picked in it, and turns that
 * pair into a string key; it also decides when to show the Evalute page. Callers set the category
 * with SetcurrentLevel first, then pass an item index to SetCurrentThing, which casts it into that
 * category's enum field. getcurrentThing later reads the same field back as the member name
 * followed by its zero-based number. The Evalute check combines a PlayerPrefs flag, a stored time
 * at least one day old and an in-memory counter, so the page appears on the fourth qualifying
 * call.
 */
using System;
using UnityEngine;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until the scene object carrying this component has woken; if
    /// several such objects exist, the last to wake wins.
    /// </summary>
    public static GameData instance;

    /// <summary>
    /// Twenty-four categories plus none. Each category has its own ten-member item enum below and a
    /// case in both switches, so a new category needs an entry here, a field, and a case in
    /// getcurrentThing and SetCurrentThing.
    /// </summary>
    public enum LevelType
    {
        food,
        vehicles,
        ocean,
        birthday,
        feelings,
        costume,
        toys,
        earth,
        weather,
        garden,
        space,
        house,
        color,
        number,
        fruit,
        vegetable,
        profession,
        farm,
        zoo,
        action,
        wardrobe,
        school,
        park,
        place,
        none,
    }


    /// <summary>
    /// Starts at none, so getcurrentThing returns an empty string and SetCurrentThing ignores its
    /// input until a category is chosen.
    /// </summary>
    private LevelType currentLevel = LevelType.none;

    public LevelType getcurrentLevel()
    {
        return currentLevel;
    }
    /// <summary>
    /// Changing category clears no item field, so returning to food later still reports the item
    /// set for food before.
    /// </summary>
    public void SetcurrentLevel(LevelType temp)
    {
        currentLevel = temp;
    }
    /// <summary>
    /// One field per category, each starting at its enum's first member because enum fields default
    /// to zero; with food chosen and nothing set, getcurrentThing returns "pie0".
    /// </summary>
    private FoodType foodT;
    private VehiclesType vehiclesT;
    private OceanType oceanT;
    private BirthdayType birthdayT;
    private FeelingType feelingT;
    private CostumeType costumeT;
    private ToyType toyT;
    private EarthType earthT;
    private WeatherType weatherT;
    private GardenType gardenT;
    private SpaceType spaceT;
    private HouseType houseT;
    private ColorType colorT;
    private NumberType numberT;
    private FruitType fruitT;
    private VegetableType vegetableT;
    private ProfessionType professionT;
    private FarmType farmT;
    private ZooType zooT;
    private ActionType actionT;
    private WardrobeType wardrobeT;
    private SchoolType schoolT;
    private ParkType parkT;
    private PlaceType placeT;
    /// <summary>
    /// Appends the item's zero-based index to its member name, e.g. vehicles with vehiclesT set to
    /// train gives "train7". Only the field matching currentLevel is read, and none falls to the
    /// default.
    /// </summary>
    public string getcurrentThing()
    {
        switch (currentLevel)
        {
            case LevelType.food:
                return foodT.ToString() + (int)foodT;
            case LevelType.fruit:
                return fruitT.ToString() + (int)fruitT;

            case LevelType.garden:
                return gardenT.ToString() + (int)gardenT;

            case LevelType.house:
                return houseT.ToString() + (int)houseT;

            case LevelType.number:
                return numberT.ToString() + (int)numberT;

            case LevelType.ocean:
                return oceanT.ToString() + (int)oceanT;

            case LevelType.profession:
                return professionT.ToString() + (int)professionT;

            case LevelType.space:
                return spaceT.ToString() + (int)spaceT;

            case LevelType.toys:
                return toyT.ToString() + (int)toyT;

            case LevelType.vegetable:
                return vegetableT.ToString() + (int)vegetableT;

            case LevelType.vehicles:
                return vehiclesT.ToString() + (int)vehiclesT;

            case LevelType.weather:
                return weatherT.ToString() + (int)weatherT;

            case LevelType.zoo:
                return zooT.ToString() + (int)zooT;
            case LevelType.action:
                return actionT.ToString() + (int)actionT;
            case LevelType.birthday:
                return birthdayT.ToString() + (int)birthdayT;
            case LevelType.color:
                return colorT.ToString() + (int)colorT;
            case LevelType.costume:
                return costumeT.ToString() + (int)costumeT;
            case LevelType.earth:
                return earthT.ToString() + (int)earthT;
            case LevelType.farm:
                return farmT.ToString() + (int)farmT;
            case LevelType.feelings:
                return feelingT.ToString() + (int)feelingT;
            case LevelType.wardrobe:
                return wardrobeT.ToString() + (int)wardrobeT;
            case LevelType.school:
                return schoolT.ToString() + (int)schoolT;
            case LevelType.park:
                return parkT.ToString() + (int)parkT;
            case LevelType.place:
                return placeT.ToString() + (int)placeT;
            default:
                return string.Empty;
        }
    }


    /// <summary>
    /// Member order fixes both the int SetCurrentThing takes and the suffix getcurrentThing adds,
    /// so reordering or inserting members changes every key built from this enum; the same holds
    /// for each item enum below.
    /// </summary>
    public enum FoodType
    {
        pie,
        egg,
        meat,
        milk,
        pasta,
        bread,
        pizza,
        yogurt,
        cheese,
        cookie,

    }

    public enum VehiclesType
    {
        bus,
        car,
        van,
        taxi,
        boat,
        bike,
        ship,
        train,
        truck,
        plane,
    }

    public enum OceanType
    {
        eel,
        crab,
        fish,
        coral,
        squid,
        whale,
        shark,
        shell,
        turtle,
        shrimp,
    }

    public enum BirthdayType
    {
        hat,
        cake,
        gift,
        card,
        juice,
        candy,
        music,
        flags,
        camera,
        candle,
    }
    public enum FeelingType
    {
        sad,
        shy,
        hurt,
        sick,
        cool,
        happy,
        tired,
        angry,
        silly,
        scared,
    }

    public enum CostumeType
    {
        elf,
        witch,
        ninja,
        fairy,
        ghost,
        angel,
        clown,
        pirate,
        cowboy,
        mummy,
    }

    public enum ToyType
    {
        drum,
        yoyo,
        ball,
        doll,
        teddy,
        kite,
        robot,
        blocks,
        jigsaw,
        rattle,
    }

    public enum EarthType
    {
        air,
        sky,
        sea,
        land,
        lake,
        hill,
        river,
        forest,
        island,
        desert,
    }

    public enum WeatherType
    {
        hot,
        cold,
        warm,
        cloudy,
        windy,
        foggy,
        rainy,
        sunny,
        snowy,
        stormy,
    }

    public enum GardenType
    {
        bee,
        leaf,
        worm,
        bird,
        soil,
        grass,
        snail,
        beetle,
        spider,
        flower,
    }

    public enum SpaceType
    {
        sun,
        star,
        moon,
        mars,
        comet,
        alien,
        saturn,
        meteor,
        rocket,
        galaxy,
    }

    public enum HouseType
    {
        cup,
        bed,
        pan,
        lamp,
        sofa,
        carpet,
        table,
        mirror,
        fridge,
        toilet,
    }

    public enum ColorType
    {
        red,
        blue,
        pink,
        gray,
        green,
        white,
        black,
        orange,
        yellow,
        purple,
    }

    /// <summary>
    /// Numbering is zero-based, so the word and its index differ by one: seven is 6, and its key is
    /// "seven6".
    /// </summary>
    public enum NumberType
    {
        one,
        two,
        three,
        four,
        five,
        six,
        seven,
        eight,
        nine,
        ten,
    }

    public enum FruitType
    {
        kiwi,
        pear,
        plum,
        apple,
        mango,
        peach,
        melon,
        grape,
        banana,
        cherry,
    }


    public enum VegetableType
    {
        pea,
        corn,
        bean,
        onion,
        potato,
        tomato,
        pepper,
        carrot,
        turnip,
        celery,

    }

    public enum ProfessionType
    {
        vet,
        chef,
        pilot,
        nurse,
        doctor,
        driver,
        police,
        baker,
        farmer,
        singer,
    }

    public enum FarmType
    {
        dog,
        hen,
        pig,
        cow,
        duck,
        goat,
        horse,
        sheep,
        rabbit,
        donkey,

    }

    public enum ZooType
    {
        fox,
        lion,
        bear,
        wolf,
        tiger,
        panda,
        zebra,
        rhino,
        hippo,
        monkey,

    }

    public enum ActionType
    {
        run,
        eat,
        sit,
        jump,
        play,
        walk,
        read,
        draw,
        sing,
        dance,

    }

    public enum WardrobeType
    {
        cap,
        tie,
        coat,
        scarf,
        dress,
        skirt,
        socks,
        pants,
        shirt,
        shoes,
    }

    public enum SchoolType
    {
        pen,
        bag,
        book,
        desk,
        chalk,
        chair,
        ruler,
        paper,
        eraser,
        pencil,
    }

    public enum ParkType
    {
        pond,
        tree,
        sand,
        bench,
        slide,
        swing,
        rings,
        tunnel,
        seesaw,
        picnic,
    }

    /// <summary>
    /// zoo and park here are items of the place category, separate from the LevelType members of
    /// the same name.
    /// </summary>
    public enum PlaceType
    {
        zoo,
        park,
        bank,
        home,
        hotel,
        store,
        cinema,
        school,
        bakery,
        museum,
    }
    /// <summary>
    /// Stores temp only in the field for currentLevel, so SetcurrentLevel must come first; with
    /// none nothing is stored. The cast does no range check: indexes 0 to 9 map to names, while 12
    /// on food is kept as a bare number and getcurrentThing then gives "1212".
    /// </summary>
    public void SetCurrentThing(int temp)
    {
        switch (currentLevel)
        { 
            case LevelType.food:
                foodT = (FoodType)temp;
                break;
            case LevelType.fruit:
                fruitT = (FruitType)temp;
                break;
            case LevelType.garden:
                gardenT = (GardenType)temp;
                break;
            case LevelType.house:
                houseT = (HouseType)temp;
                break;
            case LevelType.number:
                numberT = (NumberType)temp;
                break;
            case LevelType.ocean:
                oceanT = (OceanType)temp;
                break;
            case LevelType.profession:
                professionT = (ProfessionType)temp;
                break;
            case LevelType.space:
                spaceT = (SpaceType)temp;
                break;
            case LevelType.toys:
                toyT = (ToyType)temp;
                break;
            case LevelType.vegetable:
                vegetableT = (VegetableType)temp;
                break;
            case LevelType.vehicles:
                vehiclesT = (VehiclesType)temp;
                break;
            case LevelType.weather:
                weatherT = (WeatherType)temp;
                break;
            case LevelType.zoo:
                zooT = (ZooType)temp;
                break;
            case LevelType.action:
                actionT = (ActionType)temp;
                break;
            case LevelType.birthday:
                birthdayT = (BirthdayType)temp;
                break;
            case LevelType.color:
                colorT = (ColorType)temp;
                break;
            case LevelType.costume:
                costumeT = (CostumeType)temp;
                break;
            case LevelType.earth:
                earthT = (EarthType)temp;
                break;
            case LevelType.farm:
                farmT = (FarmType)temp;
                break;
            case LevelType.feelings:
                feelingT = (FeelingType)temp;
                break;
            case LevelType.wardrobe:
                wardrobeT = (WardrobeType)temp;
                break;
            case LevelType.school:
                schoolT = (SchoolType)temp;
                break;
            case LevelType.park:
                parkT = (ParkType)temp;
                break;
            case LevelType.place:
                placeT = (PlaceType)temp;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Registers this component as the shared instance before Start runs on objects loaded with it.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Proceeds only when the "Evalute" preference is 0, which GetInt also returns for a key never
    /// saved, and CalculateTime accepts the stored time. Calls one to three raise GameTime to 1, 2
    /// and 3; the fourth sees 3 &gt; 2 and shows the page.
    /// </summary>
    public void isShowEvalute()
    {
        if (PlayerPrefs.GetInt("Evalute") == 0 && CalculateTime(PlayerPrefs.GetString("EvaluteTime")))
        {
            if (GameTime > 2)
            {
                // Once the current time is saved below, CalculateTime rejects calls for a day, and
                // the count of four starts again only after that.
                GameTime = 0;
                UIManager.instance.ShowEvalute(GameObject.Find("Canvas").transform);
                // The 24-hour "HH" keeps afternoon times apart from morning ones when read back.
                PlayerPrefs.SetString("EvaluteTime", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            }
            else
            {
                GameTime++;
            }
        }
    }

    /// <summary>
    /// Counts qualifying calls in memory only, so it starts at zero whenever this component is
    /// created.
    /// </summary>
    private int GameTime;
    /// <summary>
    /// Returns true when no usable time is stored (empty or unparseable), so a first launch
    /// qualifies. Otherwise it needs at least one whole day: 23 hours gives Days 0 and false, 25
    /// hours gives 1 and true.
    /// </summary>
    private bool CalculateTime(string time)
    {

        System.DateTime oldtime;
        if (time == string.Empty || System.DateTime.TryParse(time, out oldtime) == false)
        {

            return true;
        }

        // TryParse has already shown the text parses; Days counts whole days only and drops any
        // remainder.
        int day = (System.DateTime.Now - Convert.ToDateTime(time)).Days;
        if (day < 1)
        {
            return false;
        }
        return true;
    }

}
