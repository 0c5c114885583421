/*
 * Fills a 6×6 grid of numbered letter cells with one six-letter word and random filler letters,
 * then sweeps the "tip" object across the word. GenerateLetter lays the word along a random column
 * or row and records its cell numbers in succeedPoint. It then fills every other letter-tagged
 * cell and hands the word to the GameSucceedCon on the same object. Start later reads succeedPoint
 * to animate the tip, so GenerateLetter must run first, and Update hides the tip on a click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Text;
using DG.Tweening;

public class GenerateLetterSix : MonoBehaviour
{
    //字母源
    enum Direction
    {
        upTdown,
        leftTright,
    }

    private string letterTexPath="Texture/1_letter/";
    /// <summary>
    /// First cell of each row, with cells numbered row by row (cell = row * 6 + column); a
    /// left-to-right word starts at one of these.
    /// </summary>
    List<int> StartPointLTR = new List<int> { 0, 6, 12, 18, 24, 30, };
    /// <summary>
    /// First cell of each column; a top-to-bottom word starts here and steps down one row per
    /// letter.
    /// </summary>
    List<int> StartPointUTD = new List<int> { 0, 1, 2, 3, 4, 5 };
    /// <summary>
    /// Grid width and word length alike, and the exclusive bound when picking a start row or
    /// column.
    /// </summary>
    private int row = 6;
    //生成的单词字母位置信息
    private List<int> succeedPoint= new List<int>();

    /// <summary>
    /// Start runs after GenerateLetter, because maingameCon calls GenerateLetter right after
    /// Instantiate; succeedPoint must already hold the word cells here.
    /// </summary>
    void Start()
    {
        if (TipsManager.instance.GetisShowTips() && TipsManager.instance.GetWordgame())
        {
            transform.Find("tip").GetComponent<RectTransform>().anchoredPosition = transform.Find(succeedPoint[0].ToString()).GetComponent<RectTransform>().anchoredPosition;
            // Slides the tip from the first word cell to 15 px right of the last one over 2 s,
            // restarting from the first cell on every loop, forever.
            transform.Find("tip").GetComponent<RectTransform>().DOAnchorPos(transform.Find(succeedPoint[succeedPoint.Count - 1].ToString()).GetComponent<RectTransform>().anchoredPosition + new Vector2(15, 0), 2).SetLoops(-1, LoopType.Restart);
            transform.Find("tip").gameObject.SetActive(true);
        }
    }
    private void Update()
    {
        // Any left-button press while the tip is showing dismisses it for good.
        if (Input.GetMouseButtonDown(0) && transform.Find("tip").gameObject.activeSelf)
        {
            // The tip's endless sweep is stopped with it.
            transform.Find("tip").DOKill();
            transform.Find("tip").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// targetletter needs at least six characters, as each is read by index; Random.Range's int
    /// maximum is exclusive, so flag is 0 or 1.
    /// </summary>
    public void GenerateLetter(string targetletter)
    {
        //生成随机方向
        int flag = UnityEngine.Random.Range(0, 2);

        //生成字母，传入正确的letter
        if (flag==(int)Direction.upTdown)
        {
            //从上到下
            int UTD=UnityEngine.Random.Range(0, row);
            
            for(int i = 0; i < row; i++)
            {
                // Moves down one row per letter: column 2 gives cells 2, 8, 14, 20, 26, 32.
                int a = StartPointUTD[UTD] + i * row;

                transform.Find( a + "/letter").GetComponent<Image>().sprite = LoadLetterSprite(targetletter[i].ToString());
                succeedPoint.Add(a);
            }

            //generate noise
            foreach(Transform child in transform)
            {
                
                // Every letter-tagged child must be named by its cell number, or Int32.Parse
                // throws; cells holding the word are skipped.
                if (child.tag == "letter" && (!succeedPoint.Contains(Int32.Parse(child.gameObject.name))))
                {
                    int value = UnityEngine.Random.Range(1, 27);
                    string letter = NumberToChar(value);
                    // Redraws until the filler differs from the word's second letter, so no filler
                    // cell shows that letter.
                    while (letter == targetletter[1].ToString())
                    {
                        value = UnityEngine.Random.Range(1, 27);
                        letter = NumberToChar(value);
                    }
                    child.Find("letter").GetComponent<Image>().sprite = LoadLetterSprite(letter);
                }
             }

        }
        else if (flag==(int)Direction.leftTright)
        {
            //从左到右
            int LTR = UnityEngine.Random.Range(0, row);
            for(int i = 0; i < row; i++)
            {
                // Moves right along one row: row 3 starts at 18 and gives cells 18 to 23.
                int a=StartPointLTR[LTR] + i;
                transform.Find(a  +"/letter").GetComponent<Image>().sprite = LoadLetterSprite(targetletter[i].ToString());
                succeedPoint.Add(a);
                
            }

            //generate noise
            foreach (Transform child in transform)
            {
                
                if (child.tag == "letter" && (!succeedPoint.Contains(Int32.Parse(child.gameObject.name))))
                {
                    int value = UnityEngine.Random.Range(1, 27);
                    string letter = NumberToChar(value);
                    while (letter == targetletter[1].ToString())
                    {
                        value = UnityEngine.Random.Range(1, 27);
                        letter = NumberToChar(value);
                    }
                    child.Find("letter").GetComponent<Image>().sprite = LoadLetterSprite(letter);
                }
                
            }
        }
        // Passes the full word on only after every cell has its sprite.
        GetComponent<GameSucceedCon>().GetWord(targetletter);

    }
    private string NumberToChar(int number)
    {
        if (number >= 1 && number <= 26)
        {
            // Maps 1..26 onto ASCII 97..122, so 1 gives "a" and 26 gives "z"; any other number
            // returns an empty string.
            int asciiCode = number + 96;
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            byte[] byteArray = new byte[] { (byte)asciiCode };
            return asciiEncoding.GetString(byteArray);
        }

        else
            return string.Empty;
    }

    private Sprite LoadLetterSprite(string letter)
    {
        // Looks sprites up by the letter's text as given, so the case of the word's letters must
        // match the resource names; Resources.Load returns null when nothing matches.
        return Resources.Load<Sprite>(letterTexPath + letter);
    }
}
