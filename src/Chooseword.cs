/*
 * Turns a short tap on a category screen into a word-category choice, then opens the "main" scene.
 * Update times each press and measures how far it moved on screen. On release it raycasts for a
 * collider tagged "word", and a hit locks further input. SetWordType maps the hit object's parent
 * name to a GameData level type, and the hit object's own name (btn_0 to btn_9) gives an item
 * index. After a button sound and an ad request, the chosen button grows with DOTween, and only
 * when that animation ends are the index stored and the scene loaded.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scale step finds the button by the path "parentName/btn_k" relative to this transform. So
/// this component must sit on the object whose direct children are the level groups (level1 to
/// level24), and each group must hold its btn_k buttons as direct children.
/// </summary>
public class Chooseword : MonoBehaviour

{

    /// <summary>
    /// Seconds the mouse button has been held in the current press. It is reset at each press and
    /// compared with 0.5 at release.
    /// </summary>
    private float timer;
    /// <summary>
    /// Gate for all input handling. It starts true and is cleared by the first tap that hits a
    /// word-tagged collider. Nothing in this class sets it back, so only one choice is made per
    /// load of this scene.
    /// </summary>
    private bool beginchoose=true;
    

    /// <summary>
    /// Screen position in pixels where the current press began. The z of Input.mousePosition is
    /// dropped when it is stored in a Vector2.
    /// </summary>
    Vector2 firstPos=Vector2.zero;


    /// <summary>
    /// Press, hold and release are polled separately every frame. GetMouseButton is also true on
    /// the frame a press begins, so that frame's deltaTime is added right after the timer is reset.
    /// </summary>
    void Update()
    {
        if (beginchoose)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Restarting the measure at each new press keeps an earlier long hold from
                // blocking this tap.
                timer = 0;
                firstPos = Input.mousePosition;
            }

            if (Input.GetMouseButton(0))
            {
                // Hold time keeps growing for as long as the button stays down, across any number
                // of frames.
                timer += Time.deltaTime;
            }


            //射线管理
            if (Input.GetMouseButtonUp(0) && timer < 0.5f && Vector2.Distance(firstPos, Input.mousePosition) < 100)
            {

                // A release counts as a tap only if it was held under 0.5 s and moved under 100
                // screen pixels. For example, 0.3 s and 40 px passes, 0.6 s fails, and a 150 px
                // swipe fails, so dragging does not pick a word. The zero-direction raycast from
                // the release point's world position returns a collider that overlaps that point.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                

                // Only colliders tagged "word" react. A miss or any other tag leaves input enabled
                // for the next tap.
                if (hit.collider != null && hit.collider.gameObject.tag == "word")
                {

                    
                    // Input is locked before the half-second animation and the scene load, so more
                    // taps in that time cannot start a second choice. The lock applies even when
                    // the hit object's name matches none of the branches below.
                    beginchoose = false;
                    // The level type is written from the parent's name before any branch runs. So
                    // GameData already holds it when the tween callback later stores the item
                    // index.
                    SetWordType(hit.collider.gameObject.transform.parent.name);
                    // The ten branches differ only in the index k taken from the name btn_k. Names
                    // outside btn_0 to btn_9 get no sound, no ad call and no scene change.
                    if (hit.collider.gameObject.name == "btn_0")
                    {
                        
                        AudioManager.instance.PlayButtonSound();
                        // The sound and the ad call with placement "categorypage" both happen
                        // before the scale tween is created.
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        // The button is looked up again by path under this transform instead of
                        // using the hit object. It is scaled to 1.4 times over 0.5 s, and
                        // OnComplete defers the index and scene steps until the tween finishes.
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_0").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            // The item index is stored only after the tween ends. LoadScene then
                            // replaces this scene, so "main" reads both the level type and the
                            // index from GameData.
                            GameData.instance.SetCurrentThing(0);
                            SceneManager.LoadScene("main");
                        });


                        
                    }
                    

                    else if (hit.collider.gameObject.name == "btn_1")
                    {
                        
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_1").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            GameData.instance.SetCurrentThing(1);
                            SceneManager.LoadScene("main");
                        });
                        
                        
                        
                    }
                    else if (hit.collider.gameObject.name == "btn_2")
                    {
                        
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_2").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            GameData.instance.SetCurrentThing(2);
                            SceneManager.LoadScene("main");
                        });
                        
                        
                        
                    }
                    else if (hit.collider.gameObject.name == "btn_3")
                    {
                        
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_3").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            GameData.instance.SetCurrentThing(3);
                            SceneManager.LoadScene("main");
                        });
                       
                        
                        
                    }
                    else if (hit.collider.gameObject.name == "btn_4")
                    {
                        
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");

                        // Same sequence as the branches above, with index 4 stored when the tween
                        // finishes.
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_4").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            GameData.instance.SetCurrentThing(4);
                            SceneManager.LoadScene("main");
                        });
                        
                        
                        
                    }
                    else if (hit.collider.gameObject.name == "btn_5")
                    {
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_5").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            GameData.instance.SetCurrentThing(5);
                            SceneManager.LoadScene("main");
                        });
                       
                        
                        
                    }
                    else if (hit.collider.gameObject.name == "btn_6")
                    {
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_6").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            GameData.instance.SetCurrentThing(6);
                            SceneManager.LoadScene("main");
                        });
                       
                        
                        
                    }
                    else if (hit.collider.gameObject.name == "btn_7")
                    {
                        
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_7").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            GameData.instance.SetCurrentThing(7);
                            SceneManager.LoadScene("main");
                        });
                        
                        
                        
                    }
                    else if (hit.collider.gameObject.name == "btn_8")
                    {
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_8").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            GameData.instance.SetCurrentThing(8);
                            SceneManager.LoadScene("main");
                        });
                        
                        
                        
                    }
                    else if (hit.collider.gameObject.name == "btn_9")
                    {
                        
                        AudioManager.instance.PlayButtonSound();
                        ADManager.instance.ShowInterstitialVideoAd("categorypage");
                        transform.Find(hit.collider.gameObject.transform.parent.name + "/btn_9").GetComponent<RectTransform>().DOScale(1.4f, 0.5f).OnComplete(() =>
                        {
                            
                            GameData.instance.SetCurrentThing(9);
                            // Index 9 is the highest that any branch can store.
                            SceneManager.LoadScene("main");
                        });
                        
                       
                        
                    }
                    
                }
            }
        }
    }





    /// <summary>
    /// Maps a level group's object name to a GameData.LevelType. For example, "level1" selects
    /// food, "level3" selects ocean and "level24" selects place.
    /// </summary>
    void SetWordType(string templevel)
    {
        // The string switch needs an exact, case-sensitive match, so a name such as "Level1" or
        // "level1 " falls through to default.
        switch (templevel)
        {
            case "level1":

                GameData.instance.SetcurrentLevel(GameData.LevelType.food);

                break;
            case "level2":

                GameData.instance.SetcurrentLevel(GameData.LevelType.vehicles);


                break;
            case "level3":

                GameData.instance.SetcurrentLevel(GameData.LevelType.ocean);

                break;
            case "level4":
                GameData.instance.SetcurrentLevel(GameData.LevelType.birthday);
                break;
            case "level5":
                GameData.instance.SetcurrentLevel(GameData.LevelType.feelings);
                break;
            case "level6":
                GameData.instance.SetcurrentLevel(GameData.LevelType.costume);
                break;
            case "level7":
                GameData.instance.SetcurrentLevel(GameData.LevelType.toys);
                break;
            case "level8":
                GameData.instance.SetcurrentLevel(GameData.LevelType.earth);
                break;
            case "level9":
                GameData.instance.SetcurrentLevel(GameData.LevelType.weather);
                break;
            case "level10":
                GameData.instance.SetcurrentLevel(GameData.LevelType.garden);
                break;
            case "level11":
                GameData.instance.SetcurrentLevel(GameData.LevelType.space);
                break;
            case "level12":
                GameData.instance.SetcurrentLevel(GameData.LevelType.house);
                break;
            case "level13":
                GameData.instance.SetcurrentLevel(GameData.LevelType.color);
                break;
            case "level14":
                GameData.instance.SetcurrentLevel(GameData.LevelType.number);
                break;
            case "level15":
                GameData.instance.SetcurrentLevel(GameData.LevelType.fruit);
                break;
            case "level16":
                GameData.instance.SetcurrentLevel(GameData.LevelType.vegetable);
                break;
            case "level17":
                GameData.instance.SetcurrentLevel(GameData.LevelType.profession);

                break;
            case "level18":
                GameData.instance.SetcurrentLevel(GameData.LevelType.farm);
                break;
            case "level19":
                GameData.instance.SetcurrentLevel(GameData.LevelType.zoo);
                break;
            case "level20":
                GameData.instance.SetcurrentLevel(GameData.LevelType.action);
                break;
            case "level21":
                GameData.instance.SetcurrentLevel(GameData.LevelType.wardrobe);
                break;
            case "level22":
                GameData.instance.SetcurrentLevel(GameData.LevelType.school);
                break;
            case "level23":
                GameData.instance.SetcurrentLevel(GameData.LevelType.park);
                break;
            case "level24":
                GameData.instance.SetcurrentLevel(GameData.LevelType.place);
                break;
            // An unmatched name sets nothing, so GameData keeps whatever level it held before, and
            // the tapped button still loads "main" with that earlier level.
            default:
                break;
        }
    }
}
