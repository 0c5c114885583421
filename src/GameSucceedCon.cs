/*
 * Runs a word-finding grid. Once GetWord supplies a word, each frame with the mouse held it
 * raycasts the tile under the pointer and grows a straight path of adjacent tiles, which are
 * highlighted and enlarged. The path runs in one direction, and a step back the other way undoes
 * the last tile. On release the path is checked against the word by each tile's child letter
 * sprite name, read left-to-right or top-to-bottom whichever way it was drawn. A short or wrong
 * path is reset; a match stops input and starts a coroutine that animates the tiles, then replaces
 * this object with a train game prefab given the same word.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameSucceedCon : MonoBehaviour
{
    /// <summary>
    /// Tile backgrounds loaded in Start from bgtexPath: rightbg marks a tile on the current path,
    /// normalbg an idle tile, and wrongbg is set on every path tile once the word matches.
    /// </summary>
    Sprite wrongbg;
    Sprite rightbg;
    Sprite normalbg;
    /// <summary>
    /// Holds the train game prefab and then its instance, both set at the end of
    /// PlayLetterAnimation.
    /// </summary>
    GameObject go;
    /// <summary>
    /// Word to find; its length is the path length a release needs, and targetWord[i] is compared
    /// with the i-th path tile in reading order.
    /// </summary>
    string targetWord = string.Empty;
    /// <summary>
    /// 横行
    /// </summary>
    public int row;
    /// <summary>
    /// Result of the last letter comparison on release; it is set for each letter and stays false
    /// from the first mismatch.
    /// </summary>
    bool gameSucceed;
    /// <summary>
    /// Starts true so Update ignores input until GetWord runs, and is set true again on a match so
    /// the finished grid takes no more strokes.
    /// </summary>
    bool gameisEnd = true;

    List<string> succeedLetter = new List<string>();
    List<string> targetLetter = new List<string>();

    /// <summary>
    /// Folder prefix under Resources; Start appends each sprite's file name.
    /// </summary>
    string bgtexPath = "Texture/1_letter/";
    /// <summary>
    /// Direction fixed by a stroke's second tile; later tiles may only extend it or step back
    /// against it.
    /// </summary>
    enum SlideDirection
    {
        up,
        down,
        right,
        left,
        none
    }
    /// <summary>
    /// Not reset when a path is cleared, but it is only read once the path has two or more tiles,
    /// and the path only reaches two through the single-tile branch, which always sets it first.
    /// </summary>
    SlideDirection currnetD = SlideDirection.none;
    /// <summary>
    /// Tile indices of the current stroke in the order touched; they form a straight run of
    /// adjacent indices, so the values are distinct and the last entry is where the stroke ends.
    /// </summary>
    List<int> slidePath = new List<int>();
    /// <summary>
    /// Name of the tile under the pointer, compared with the last path entry so a tile held under
    /// the pointer for many frames is added only once.
    /// </summary>
    string currentPos = string.Empty;
    // Use this for initialization
    void Start()
    {
        // Resources.Load returns null if no sprite is found at the path.
        wrongbg = Resources.Load<Sprite>(bgtexPath + "bg_wrong");
        rightbg = Resources.Load<Sprite>(bgtexPath + "bg_right");
        normalbg = Resources.Load<Sprite>(bgtexPath + "bg_normal");
    }
    /// <summary>
    /// Arms the grid with the word; letters are appended to targetLetter without clearing it, so a
    /// second call extends that list. Clearing gameisEnd is what lets Update start reading strokes.
    /// </summary>
    public void GetWord(string word)
    {
        this.targetWord = word;
        for (int i = 0; i < targetWord.Length; i++)
        {
            targetLetter.Add(targetWord[i].ToString());
        }
        gameisEnd = false;
    }
    // Update is called once per frame
    void Update()
    {
        //线路
        if (!gameisEnd)
        {
            // True on every frame the button is held, so the path grows as the pointer passes over
            // tiles.
            if (Input.GetMouseButton(0))
            {
                // A zero-direction 2D raycast from the pointer's world point returns the collider
                // containing that point, if any; only objects tagged letter count as tiles, and
                // their names must parse as integers.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null && hit.collider.gameObject.tag == "letter")
                {
                    currentPos = hit.collider.gameObject.name;
                    // Any tile may start a stroke; it is highlighted, enlarged to 1.2 and plays
                    // tile1. Each tile needs an Image and a RectTransform beside its collider.
                    if (slidePath.Count == 0)
                    {
                        slidePath.Add(int.Parse(hit.collider.gameObject.name));
                        AudioManager.instance.PlaywordSound("tile1");
                        hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                        hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    }
                    else if (slidePath.Count == 1)
                    {
                        // The second tile sets the direction. Adjacency is by index: right is
                        // last+1 unless last is in the rightmost column (last % row == row - 1),
                        // left is last-1 unless last is in column 0, down is last+row, and up is
                        // last-row. Example with row 4: from 5, tiles 6, 4, 9 and 1 are accepted,
                        // but from 7 the tile 8 is not, since 8 starts the next line. Diagonal
                        // tiles match no branch.
                        if (currentPos != slidePath[slidePath.Count - 1].ToString())
                        {
                            //往右
                            if (hit.collider.gameObject.name == (slidePath[slidePath.Count - 1] + 1).ToString() && slidePath[slidePath.Count - 1] % row != (row - 1))
                            {
                                currnetD = SlideDirection.right;
                                hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                                hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                slidePath.Add(int.Parse(hit.collider.gameObject.name));
                                AudioManager.instance.PlaywordSound("tile2");
                            }
                            else if (hit.collider.gameObject.name == (slidePath[slidePath.Count - 1] - 1).ToString() && slidePath[slidePath.Count - 1] % row != 0)
                            {
                                currnetD = SlideDirection.left;
                                hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                                hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                slidePath.Add(int.Parse(hit.collider.gameObject.name));
                                AudioManager.instance.PlaywordSound("tile2");
                            }
                            else if (hit.collider.gameObject.name == (slidePath[slidePath.Count - 1] + row).ToString())
                            {
                                currnetD = SlideDirection.down;
                                hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                                hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                slidePath.Add(int.Parse(hit.collider.gameObject.name));
                                AudioManager.instance.PlaywordSound("tile2");
                            }
                            else if (hit.collider.gameObject.name == (slidePath[slidePath.Count - 1] - row).ToString())
                            {
                                currnetD = SlideDirection.up;
                                hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                                hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                slidePath.Add(int.Parse(hit.collider.gameObject.name));
                                AudioManager.instance.PlaywordSound("tile3");
                            }
                        }
                    }
                    else
                    {
                        // From the third tile on, a step in currnetD adds a tile, with a sound
                        // named after the new path length (tile3, tile4 and so on). A step against
                        // currnetD lands on the previous path tile, so the last tile is restored
                        // and dropped, letting the player back up as far as one tile and then pick
                        // a new direction. Example with row 4 and path [4,5,6] going right:
                        // touching 7 gives [4,5,6,7]; touching 5 gives [4,5]. A sideways step
                        // enters a branch but neither inner case, so nothing changes.
                        if (currentPos != slidePath[slidePath.Count - 1].ToString())
                        {
                            if (hit.collider.gameObject.name == (slidePath[slidePath.Count - 1] + 1).ToString() && slidePath[slidePath.Count - 1] % row != (row - 1))
                            {
                                if (currnetD == SlideDirection.right)
                                {
                                    hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                                    hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                    slidePath.Add(int.Parse(hit.collider.gameObject.name));
                                    AudioManager.instance.PlaywordSound("tile" + slidePath.Count);
                                }
                                else if (currnetD == SlideDirection.left)
                                {
                                    transform.Find(slidePath[slidePath.Count - 1].ToString()).GetComponent<Image>().sprite = normalbg;
                                    transform.Find(slidePath[slidePath.Count - 1].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                    // Remove deletes the first equal value; path values are
                                    // distinct, so it is the last entry that goes.
                                    slidePath.Remove(slidePath[slidePath.Count - 1]);
                                }
                            }
                            else if (hit.collider.gameObject.name == (slidePath[slidePath.Count - 1] - 1).ToString() && slidePath[slidePath.Count - 1] % row != 0)
                            {
                                if (currnetD == SlideDirection.left)
                                {
                                    hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                                    hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                    slidePath.Add(int.Parse(hit.collider.gameObject.name));
                                    AudioManager.instance.PlaywordSound("tile" + slidePath.Count);
                                }
                                else if (currnetD == SlideDirection.right)
                                {
                                    transform.Find(slidePath[slidePath.Count - 1].ToString()).GetComponent<Image>().sprite = normalbg;
                                    transform.Find(slidePath[slidePath.Count - 1].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                    slidePath.Remove(slidePath[slidePath.Count - 1]);
                                }

                            }
                            else if (hit.collider.gameObject.name == (slidePath[slidePath.Count - 1] + row).ToString())
                            {
                                if (currnetD == SlideDirection.down)
                                {
                                    hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                                    hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                    slidePath.Add(int.Parse(hit.collider.gameObject.name));
                                    AudioManager.instance.PlaywordSound("tile" + slidePath.Count);
                                }
                                else if (currnetD == SlideDirection.up)
                                {
                                    transform.Find(slidePath[slidePath.Count - 1].ToString()).GetComponent<Image>().sprite = normalbg;
                                    transform.Find(slidePath[slidePath.Count - 1].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                    slidePath.Remove(slidePath[slidePath.Count - 1]);
                                }
                            }
                            else if (hit.collider.gameObject.name == (slidePath[slidePath.Count - 1] - row).ToString())
                            {
                                if (currnetD == SlideDirection.up)
                                {
                                    hit.collider.gameObject.GetComponent<Image>().sprite = rightbg;
                                    hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                    slidePath.Add(int.Parse(hit.collider.gameObject.name));
                                    AudioManager.instance.PlaywordSound("tile" + slidePath.Count);
                                }
                                else if (currnetD == SlideDirection.down)
                                {
                                    transform.Find(slidePath[slidePath.Count - 1].ToString()).GetComponent<Image>().sprite = normalbg;
                                    transform.Find(slidePath[slidePath.Count - 1].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                    slidePath.Remove(slidePath[slidePath.Count - 1]);
                                }
                            }
                        }
                    }
                }
            }
            // On release, a path whose length differs from the word is rejected and cleared; an
            // empty path, such as a click off the tiles, is cleared without the wrong sound.
            if (Input.GetMouseButtonUp(0))
            {
                if (slidePath.Count != targetWord.Length)
                {
                    if (slidePath.Count != 0)
                    {
                        AudioManager.instance.PlaySound("wrong");
                    }
                    for (int i = 0; i < slidePath.Count; i++)
                    {
                        transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                        transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
                    }
                    slidePath.Clear();
                }
                else
                {
                    // A full-length path is read in reading order: a growing index means it was
                    // drawn right or down and is read as is; otherwise it was drawn left or up and
                    // is read from its end. Example with row 4 and word CAT: strokes [2,6,10] and
                    // [10,6,2] both compare tile 2 with C, 6 with A and 10 with T.
                    if (slidePath[0] < slidePath[1])
                    {
                        for (int i = 0; i < slidePath.Count; i++)
                        {
                            // A tile's letter is the sprite name of its child named letter, which
                            // must equal the word's character at that position, case included; the
                            // loop stops at the first mismatch.
                            if (transform.Find(slidePath[i].ToString()).transform.Find("letter").GetComponent<Image>().sprite.name != targetWord[i].ToString())
                            {
                                gameSucceed = false;
                                break;
                            }
                            else
                            {
                                gameSucceed = true;
                            }
                        }
                        if (gameSucceed)
                        {
                            // gameisEnd blocks further strokes, and slidePath is kept rather than
                            // cleared because PlayLetterAnimation reads it.
                            gameisEnd = true;
                            AudioManager.instance.PlayEnglishVoice(targetWord);
                            AudioManager.instance.PlaySound("success2");
                            for (int i = 0; i < slidePath.Count; i++)
                            {
                                transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = wrongbg;
                            }
                            StartCoroutine(PlayLetterAnimation());
                        }
                        else
                        {
                            AudioManager.instance.PlaySound("wrong");
                            for (int i = 0; i < slidePath.Count; i++)
                            {
                                transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
                            }
                            slidePath.Clear();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < slidePath.Count; i++)
                        {
                            // Same check with the path read from its last entry, so i still walks
                            // the word from its first letter.
                            if (transform.Find(slidePath[slidePath.Count-1-i].ToString()).transform.Find("letter").GetComponent<Image>().sprite.name != targetWord[i].ToString())
                            {
                                gameSucceed = false;
                                break;
                            }
                            else
                            {
                                gameSucceed = true;
                            }
                        }
                        if (gameSucceed)
                        {
                            // Same success handling as the forward case, except that no call to
                            // PlayEnglishVoice is made here.
                            gameisEnd = true;
                            AudioManager.instance.PlaySound("success2");
                            for (int i = 0; i < slidePath.Count; i++)
                            {
                                transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = wrongbg;
                            }
                            StartCoroutine(PlayLetterAnimation());
                        }
                        else
                        {
                            AudioManager.instance.PlaySound("wrong");
                            for (int i = 0; i < slidePath.Count; i++)
                            {
                                transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
                            }
                            slidePath.Clear();
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// Success sequence driven by the slidePath Update left behind: each tile in reading order
    /// shows its star child and spins, 0.1 s apart. After 0.2 s all tiles ease back to scale 1 and
    /// then get the normal sprite. The parent's star shows for 0.9 s, then this grid is replaced by
    /// the train game. It relies on at least two path entries, as the order test reads
    /// slidePath[1].
    /// </summary>
    IEnumerator PlayLetterAnimation()
    {
        if (slidePath[0] < slidePath[1])
        {
            for (int i = 0; i < slidePath.Count; i++)
            {
                // The slash path finds the child named star under the tile.
                transform.Find(slidePath[i].ToString() + "/star").gameObject.SetActive(true);
                RotateT(transform.Find(slidePath[i].ToString()).transform);
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            for (int i = 0; i < slidePath.Count; i++)
            {
                transform.Find(slidePath[slidePath.Count-1-i].ToString() + "/star").gameObject.SetActive(true);
                RotateT(transform.Find(slidePath[slidePath.Count-1-i].ToString()).transform);
                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < slidePath.Count; i++)
        {
            // The scale tweens from 1.2 to 1 run side by side on all tiles.
            transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().DOScale(new Vector3(1, 1, 1), 0.5f);
        }
        // Waits for the 0.5 s scale tweens to end before the sprites reset.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < slidePath.Count; i++)
        {
            transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
        }
        yield return new WaitForSeconds(0.1f);
        // Finds only a direct child of the parent named star.
        transform.parent.transform.Find("star").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.9f);
        transform.parent.transform.Find("star").gameObject.SetActive(false);
        // Loads the prefab, then go is reused for the instance.
        go = Resources.Load<GameObject>("GamePrefab/2_traingame/trainGame");
        go = Instantiate(go);
        // SetParent keeps the world transform by default, which can change the local scale and
        // offsets, so both are reset: zero offsets make the rect fill its anchor area exactly, and
        // the scale is set back to 1.
        go.transform.SetParent(transform.parent.transform);
        go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        go.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // traingameC receives the same word that was found here.
        go.GetComponent<traingameC>().SetWord(targetWord);
        // Deactivating hides the grid at once; Destroy removes it at the end of the frame, and
        // this coroutine has nothing left to run.
        transform.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Called once per tile in the success sequence; each spin takes 0.3 s while the coroutine
    /// moves on after 0.1 s, so neighbouring tiles spin at the same time.
    /// </summary>
    void RotateT(Transform trans)
    {
        // Two 0.15 s linear tweens give one full spin: to -179, then on by another -181. A rotation
        // tween back to 0 or 360, the same quaternion, would take the shorter way back.
        trans.GetComponent<RectTransform>().DORotateQuaternion(Quaternion.Euler(0, 0, -179), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
         {
             trans.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, -181), 0.15f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
         });
    }
    /// <summary>
    /// Resets a tile by tween alone: the sprite switches back to normal only when this tile's 0.5 s
    /// scale tween completes, with no fixed wait.
    /// </summary>
    void ScaleT(Transform trans)
    {
        trans.GetComponent<RectTransform>().DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
        {
            trans.GetComponent<Image>().sprite = normalbg;
        });
    }
}
