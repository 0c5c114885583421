/*
 * Runs a spelling mini-game in which letter tiles are dragged onto the cars of a train that spells
 * a word. SetWord builds the cars and the shuffled tiles, drives the train in, and showLetter
 * reveals the tiles and then opens input by clearing gameisEnd. Update handles the drag: a press
 * picks up a tile into the shared "train/target" proxy, and a release matches it to the nearest
 * unfilled car. When every car is filled, a tween chain drives the train away and shows the
 * level-up screen. The gameisEnd flag blocks input during the intro, while each drop is checked,
 * and while a correct drop's fade is playing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class traingameC : MonoBehaviour
{
    /// <summary>
    /// Letters of the word still to be dealt as tiles; GenerateGame removes one entry for each tile
    /// it creates.
    /// </summary>
    private List<string> letters = new List<string>();

    private string letterTexPath = "Texture/1_letter/";
    
    private string targetTexpath="Texture/2_maingame/";

    private bool showtip = true;
    
    private bool gameisEnd=true;

    private Vector2 targetfinalPos = Vector2.zero;
    
    string currentLetter=string.Empty;

    /// <summary>
    /// Scratch map from car name to drop distance, rebuilt on each release and cleared afterwards.
    /// </summary>
    private Dictionary<string, float> LetterDistance = new Dictionary<string, float>();
    Dictionary<string, float> tempD = new Dictionary<string, float>();
    GameObject go;
    private float tempDistance;
    /// <summary>
    /// Cars not yet filled; a car is removed once its letter has faded in, so it can't take a
    /// second tile.
    /// </summary>
    private List<Transform> Allletters = new List<Transform>();

    /// <summary>
    /// Candidate tile slots; GenerateGame removes each slot it uses, so it needs at least as many
    /// entries as the word has letters.
    /// </summary>
    public List<Transform> allPos = new List<Transform>();

    /// <summary>
    /// Tile currently picked up; on a wrong or too-distant drop it is made visible and clickable
    /// again.
    /// </summary>
    Transform targettrans = null;
    /// <summary>
    /// Correct drops so far; it picks the "right1", "right2"… sound and ends the round when it
    /// equals wordLength.
    /// </summary>
    private int SucceedLetterNum = 0;

    private int wordLength;

    private string VoiceWord = string.Empty;

    private bool isshowLevelUp = false;

    void Start()
    {
        AudioManager.instance.PlayTrainGameBgMusic();
        transform.Find("toggle_tip").GetComponent<Toggle>().onValueChanged.AddListener((ShowTip));

        transform.Find("btn_quit").GetComponent<Button>().onClick.AddListener(delegate()
        {
            AudioManager.instance.PlayButtonSound();
            ADManager.instance.ShowInterstitialVideoAd("homepage");
            SceneManager.LoadScene("ChooseLevel");
        });
    }

    /// <summary>
    /// Input is ignored while gameisEnd is true, which covers the intro, the checking of a drop and
    /// the fade after a correct one.
    /// </summary>
    void Update()
    {
        if (!gameisEnd)
        {
            if (Input.GetMouseButton(0))
            {
                if (transform.Find("tip").gameObject.activeSelf)
                {
                    transform.Find("tip").gameObject.SetActive(false);
                }

                // While a tile is held, the proxy follows the pointer; the anchored z is reset to
                // 0 because ScreenToWorldPoint returns the camera's z.
                if (transform.Find("train/target").gameObject.activeSelf)
                {
                    transform.Find("train/target").transform.position =
                        Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    targetfinalPos = transform.Find("train/target").GetComponent<RectTransform>().anchoredPosition;
                    transform.Find("train/target").GetComponent<RectTransform>().anchoredPosition3D =
                        new Vector3(targetfinalPos.x, targetfinalPos.y, 0);
                }
                else
                {
                    // A zero-direction ray acts as a point test for the tile under the pointer.
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),
                        Vector2.zero);
                    if (hit.collider != null)
                    {
                        if (hit.collider.gameObject.tag == "letter")
                        {
                            AudioManager.instance.PlayButtonSound();
                            // Tile names end in their letter (see GenerateGame), so the last
                            // character is the letter being carried.
                            currentLetter = hit.collider.gameObject.name[hit.collider.gameObject.name.Length - 1]
                                .ToString();

                            AudioManager.instance.PlayEnglishVoice(hit.collider.transform.Find("txt")
                                .GetComponent<Image>().sprite.name);
                            transform.Find("train/target/letter").GetComponent<Image>().sprite = hit.collider
                                .transform.Find("txt").GetComponent<Image>().sprite;
                            transform.Find("train/target").gameObject.transform.position =
                                hit.collider.gameObject.transform.position;
                            transform.Find("train/target").gameObject.SetActive(true);
                            transform.Find("train/target").SetParent(transform.Find("train"));
                            targettrans = hit.collider.gameObject.transform;
                            // The tile is hidden and its collider disabled rather than moved, so
                            // it can be restored in place if the drop fails.
                            hit.collider.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
                            hit.collider.transform.Find("txt").GetComponent<Image>().color = new Color32(255, 255, 255, 0);
                            hit.collider.transform.GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (transform.Find("train/target").gameObject.activeSelf)
                {
                    transform.Find("train/target").gameObject.SetActive(false);
                    // Blocks input until the result is known; each branch below sets it back to
                    // false.
                    gameisEnd = true;


                    // Distances are measured between anchored positions of the proxy and of each
                    // unfilled car.
                    for (int i = 0; i < Allletters.Count; i++)
                    {
                        tempDistance = Vector2.Distance(
                            transform.Find("train/target").GetComponent<RectTransform>().anchoredPosition,
                            Allletters[i].GetComponent<RectTransform>().anchoredPosition);
                        // Car names carry their index as a prefix, so repeated letters still give
                        // unique keys for Add.
                        LetterDistance.Add(Allletters[i].gameObject.name, tempDistance);
                    }

                    // Sorting by distance puts the nearest car first.
                    tempD = LetterDistance.OrderBy((o => o.Value)).ToDictionary((o => o.Key), (p => p.Value));
                    var nearDistance = tempD.First();
                    if (nearDistance.Value < 100)
                    {
                        // The match is by letter, not by car position, so when a word repeats a
                        // letter either matching car accepts it.
                        if (nearDistance.Key[nearDistance.Key.Length - 1].ToString() == currentLetter)
                        {
                            SucceedLetterNum++;
                            
                            StartCoroutine(showStar());
                            
                            AudioManager.instance.PlaySound("right"+SucceedLetterNum);
                            // The car background fades in, then its letter; only after both fades
                            // does input reopen and the car leave Allletters.
                            transform.Find("train/letters/" + nearDistance.Key + "/carbg")
                                .GetComponent<Image>().DOFade(1, 0.25f)
                                .OnComplete(delegate()
                                {
                                    transform.Find("train/letters/" + nearDistance.Key + "/letter")
                                        .GetComponent<Image>().DOFade(1, 0.25f).OnComplete(delegate()
                                        {
                                            Allletters.Remove(transform.Find("train/letters/" + nearDistance.Key)
                                                .transform);
                                            gameisEnd = false;
                                            // Last letter placed: show and speak the word picture,
                                            // fade in the background, shrink the picture, then
                                            // drive the train off-screen to x = -2000 over 3
                                            // seconds before the level-up screen.
                                            if (SucceedLetterNum == wordLength)
                                            {
                                                transform.Find("bg_box/light").gameObject.SetActive(true);
                                                transform.Find("bg_box/targetTex").gameObject.SetActive(true);
                                                AudioManager.instance.PlayEnglishVoice(VoiceWord);
                                                transform.Find("bg_box/targetTex").GetComponent<RectTransform>()
                                                    .DOScale(1, 1f)
                                                    .OnComplete(delegate()
                                                    {
                                                        transform.Find("bg")
                                                            .GetComponent<Image>().DOFade(1, 1f)
                                                            .OnComplete(delegate()
                                                            {
                                                                transform.Find("bg_box/targetTex")
                                                                    .GetComponent<RectTransform>().DOScale(0.1f, 0.5f)
                                                                    .OnComplete(delegate()
                                                                    {
                                                                        transform.Find("bg_box/light")
                                                                            .gameObject.SetActive(false);
                                                                        transform.Find("bg_box/targetTex")
                                                                            .gameObject.SetActive(false);
                                                                        transform.Find("train/smoke")
                                                                            .gameObject.SetActive(true);
                                                                        AudioManager.instance.PlaySound("train");
                                                                        transform.Find("train")
                                                                            .GetComponent<RectTransform>()
                                                                            .DOAnchorPosX(
                                                                                -2000,
                                                                                3).SetEase(Ease.InSine)
                                                                            .OnComplete(delegate()
                                                                            {
                                                                                StartCoroutine(showGameLevelUp());
                                                                            });
                                                                    });
                                                            });
                                                    });
                                                   
                                            }
                                        });
                                });
                        }
                        else
                        {
                            // Wrong letter: the tile reappears where it was and input reopens.
                            if (targettrans != null)
                            {
                            	targettrans.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                                targettrans.Find("txt").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                                targettrans.GetComponent<BoxCollider2D>().enabled = true;
                                gameisEnd = false;
                            }

                            AudioManager.instance.PlaySound("wrong");
                        }
                    }
                    else
                    {
                        AudioManager.instance.PlaySound("wrong");
                        // No car within 100 units: the tile is restored the same way as for a
                        // wrong letter.
                        if (targettrans != null)
                        {
                        	targettrans.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                            targettrans.Find("txt").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                            targettrans.GetComponent<BoxCollider2D>().enabled = true;
                            gameisEnd = false;
                        }
                    }

                    tempD.Clear();
                    LetterDistance.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Builds one car per letter in word order, then one tile per letter in random order at random
    /// slots.
    /// </summary>
    private void GenerateGame(string targetword)
    {
        wordLength = targetword.Length;
        int letterIndex = 0;
        // The picture is loaded from a folder named after the current level, with the word as the
        // file name.
        transform.Find("bg_box/targetTex").GetComponent<Image>().sprite =
            Resources.Load<Sprite>(targetTexpath + GameData.instance.getcurrentLevel() + "/" + targetword);
        transform.Find("bg_box/targetTex").GetComponent<Image>().SetNativeSize();
        go = Resources.Load("GamePrefab/2_traingame/car") as GameObject;
        for (int i = 0; i < wordLength; i++)
        {
            letters.Add(targetword[i].ToString());
            // Each iteration clones the object made by the previous one, and the clone is then
            // fully repositioned.
            go = Instantiate(go);
            go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            go.transform.Find("letter").GetComponent<Image>().sprite =
                Resources.Load<Sprite>(letterTexPath + targetword[i]);

            go.transform.SetParent(transform.Find("train/letters").transform);
            // Cars are laid out left to right 150 units apart from x = 170; the third car, for
            // example, gives childCount 3 and x = 170 + 2 × 150 = 470.
            go.transform.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(170 + ((transform.Find("train/letters").childCount - 1) * 150), -95);
            go.transform.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // Names such as "2letterp" keep each name unique and end in the car's letter.
            go.name = i + "letter" + targetword[i];
            
            if (i == 0)
            {
                // The first car is the end point of the tip animation.
                finalPos = go.transform;
            }
        }

        go = Resources.Load("GamePrefab/2_traingame/letter") as GameObject;
        // The first draw takes an index from 1 to Count - 1; later draws take any remaining index.
        letterIndex = Random.Range(1, letters.Count);
        for (int i = 0; i < wordLength; i++)
        {
            go = Instantiate(go);
            var rand = Random.Range(0, allPos.Count);
            // A rotation step of -3 to 3 gives a tilt of -45 to 45 degrees in 15-degree steps.
            int random = Random.Range(-3, 4);
            // The tile is parented to bg_box so it can copy the slot's anchored position, then
            // moved to letter_box, which keeps its world position.
            go.transform.SetParent(transform.Find("bg_box").transform);
            go.GetComponent<RectTransform>().anchoredPosition3D = allPos[rand].GetComponent<RectTransform>().anchoredPosition3D;
            go.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, random * 15);
            allPos.Remove(allPos[rand]);
            // The starting scale depends on the slot index (slot 0 gives 1.5); showLetter later
            // tweens every tile to scale 1.
            go.GetComponent<RectTransform>().localScale = new Vector3(rand + 1.5f, rand + 1.5f, rand + 1.5f);
            go.transform.SetParent(transform.Find("bg_box/letter_box").transform);
            go.transform.Find("txt").GetComponent<Image>().sprite = Resources.Load<Sprite>(letterTexPath + letters[letterIndex]);
            go.name = i + "letter" + letters[letterIndex];

            // World position of a tile carrying the word's first letter, used as the tip's start;
            // with repeats, the last such tile wins.
            if (letters[letterIndex] == targetword[0].ToString())
            {
                firstPos = go.transform.position;
            }

            letters.Remove(letters[letterIndex]);
            letterIndex = Random.Range(0, letters.Count);
        }
    }

    private Vector3 firstPos=Vector3.zero;
    /// <summary>
    /// Entry point for a round; Allletters must be filled after GenerateGame has created the cars.
    /// </summary>
    public void SetWord(string word)
    {
        VoiceWord = word;
        GenerateGame(word);
        foreach (Transform VARIABLE in transform.Find("train/letters").transform)
        {
            Allletters.Add(VARIABLE);
        }

        AudioManager.instance.PlaySound("train");
        // The train slides in to x = -wordLength × 70 - 30; a 5-letter word, for example, stops at
        // -380 after 4 seconds.
        transform.Find("train").GetComponent<RectTransform>()
            .DOAnchorPosX(-wordLength * 70 - 30, 4)
            .OnComplete(delegate()
            {
                StartCoroutine(showLetter());
                transform.Find("train/smoke").gameObject.SetActive(false);
            });
    }

    /// <summary>
    /// Reads the last character of the current item as a digit: at 9 it returns to level selection;
    /// otherwise it stores the next index and asks the parent maingameCon to rebuild.
    /// </summary>
    public void GameEnding()
    {
        string level = GameData.instance.getcurrentThing();
        var levelIndex = int.Parse(level[level.Length - 1].ToString());
        if (levelIndex == 9)
        {
            SceneManager.LoadScene("ChooseLevel");
        }
        else
        {
            gameObject.SetActive(false);
            // Destroy takes effect at the end of the frame, so the lines after it still run and
            // transform.parent can still be reached.
            Destroy(transform.gameObject);
            levelIndex += 1;
            GameData.instance.SetCurrentThing(levelIndex);
            transform.parent.GetComponent<maingameCon>().GameRefresh();
            AudioManager.instance.PlayGameBgMusic();
        }
    }

    /// <summary>
    /// Tiles pop in one every 0.1 s, each made opaque, then tweened back from a +50,+50 offset
    /// while scaling to 1.
    /// </summary>
    IEnumerator showLetter()
    {
        foreach (Transform trans in transform.Find("bg_box/letter_box").transform)
        {
            trans.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            trans.Find("txt").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Vector2 Pos = trans.GetComponent<RectTransform>().anchoredPosition;
            trans.GetComponent<RectTransform>().anchoredPosition = new Vector2(Pos.x + 50, Pos.y + 50);
            trans.GetComponent<RectTransform>().DOScale(1, 0.25f);
            trans.GetComponent<RectTransform>().GetComponent<RectTransform>().DOAnchorPos(Pos, 0.25f);
            yield return new WaitForSeconds(0.1f);
        }

        // Input opens only after all tiles have been revealed.
        gameisEnd = false;
        if (TipsManager.instance.GetisShowTips() && TipsManager.instance.GetTraingame())
        {
            transform.Find("tip").transform.position = firstPos;
            // The tip moves from the first letter's tile to the first car and repeats without end;
            // Update hides it on the next press.
            transform.Find("tip").transform.DOMove(finalPos.position, 2f).SetLoops(-1);
            transform.Find("tip").gameObject.SetActive(true);
        }
    }

   Transform finalPos=null;

    IEnumerator showGameLevelUp()
    {
        AudioManager.instance.PlaySound("success1");
        // The native ad rect is centred at half the screen size; for example, 1920×1080 gives x
        // 480, y 270, width 960, height 540.
        ADManager.instance.ShowNativeAd2("levelup", new Rect(Screen.width / 4f, Screen.height / 4f, Screen.width / 2f, Screen.height / 2f));
        transform.Find("gameComplete").gameObject.SetActive(true);
        transform.Find("gameComplete/LevelUp2").GetComponent<LevelUp2>().ShowLevelUp();
        // The level-up screen stays for 6 seconds before returning to level selection.
        yield return new WaitForSeconds(6);
        ADManager.instance.HideNativeAd();
        SceneManager.LoadScene("ChooseLevel");
    }

    IEnumerator showStar()
    {
        // The star appears one unit above the proxy's last position, which is still valid after
        // the proxy has been hidden.
        transform.Find("star").transform.position = new Vector3(transform.Find("train/target").position.x,
            transform.Find("train/target").position.y + 1f,transform.Find("train/target").position.z);
        transform.Find("star").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.9f);
        transform.Find("star").gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggles faint hints on the cars; a letter at full alpha has already been placed and is left
    /// as it is.
    /// </summary>
    void ShowTip(bool isshow)
    {
        AudioManager.instance.PlayButtonSound();
        foreach (Transform trans in transform.Find("train/letters").transform)
        {
            if (isshow)
            {
                if (trans.transform.Find("letter").GetComponent<Image>().color.a != 1)
                {
                    // Alpha 140 shows the letter as a faint outline of the answer.
                    trans.transform.Find("letter").GetComponent<Image>().color = new Color32(255, 255, 255, 140);
                }
            }
            else
            {
                if (trans.transform.Find("letter").GetComponent<Image>().color.a != 1)
                {
                    trans.transform.Find("letter").GetComponent<Image>().color = new Color32(255, 255, 255, 0);
                }
            }
        }
    }
}
