/*
 * Fills a 3×3 grid of numbered letter cells with a three-letter word and random filler letters,
 * then sweeps the "tip" object across the word. GenerateLetter picks a start cell from the list
 * that matches the flag branch and records each word cell in succeedPoint. It then fills every
 * other letter-tagged cell and passes the word to the GameSucceedCon on the same object. Start,
 * GetTipFirstPos and GetTipFinalPos all read succeedPoint, so each needs GenerateLetter to have
 * run before it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Text;
using DG.Tweening;

public class GenerateLetterThree : MonoBehaviour {

    //字母源
    enum Direction
    {
        upTdown,
        leftTright,
        rightTleft,
        downTup,
    }

    private string letterTexPath="Texture/1_letter/";
    /// <summary>
    /// First cell of each row, with cells numbered row by row (cell = row * 3 + column).
    /// </summary>
    List<int> StartPointLTR = new List<int>{ 0, 3, 6  };
    /// <summary>
    /// First cell of each column, the start of a top-to-bottom word.
    /// </summary>
    List<int> StartPointUTD = new List<int> { 0, 1,2  };
    List<int> StartPointRTL = new List<int> { 2, 5,8  };
    List<int> StartPointDTU = new List<int> { 6, 7, 8 };
    /// <summary>
    /// Grid width and word length alike, and the exclusive bound for the random start index.
    /// </summary>
    private int row = 3;
    //生成的单词字母位置信息
    private List<int> succeedPoint=new List<int>();

    /// <summary>
    /// The tip is set up here rather than in GenerateLetter; maingameCon calls GenerateLetter right
    /// after Instantiate, so succeedPoint is already filled when Start runs.
    /// </summary>
    void Start()
    {
        if (TipsManager.instance.GetisShowTips() && TipsManager.instance.GetWordgame())
        {
            transform.Find("tip").GetComponent<RectTransform>().anchoredPosition = transform.Find(succeedPoint[0].ToString()).GetComponent<RectTransform>().anchoredPosition;
            // Moves the tip to 15 px right of the last word cell over 2 s, jumping back to the
            // first cell on every loop, with no end.
            transform.Find("tip").GetComponent<RectTransform>().DOAnchorPos(transform.Find(succeedPoint[succeedPoint.Count - 1].ToString()).GetComponent<RectTransform>().anchoredPosition + new Vector2(15, 0), 2).SetLoops(-1, LoopType.Restart);
            transform.Find("tip").gameObject.SetActive(true);
        }
    }
    private void Update()
    {
        // The first left-button press while the tip is visible hides it.
        if (Input.GetMouseButtonDown(0) && transform.Find("tip").gameObject.activeSelf)
        {
            // The tip's endless sweep is stopped with it.
            transform.Find("tip").DOKill();
            transform.Find("tip").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// letterG needs at least three characters, since each one is read by index.
    /// </summary>
    public void GenerateLetter(string letterG)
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
                // Adds one row width per letter: column 1 gives cells 1, 4, 7.
                int a = StartPointUTD[UTD] + i * row;

                transform.Find( a + "/letter").GetComponent<Image>().sprite = LoadLetterSprite(letterG[i].ToString());
                succeedPoint.Add(a);
            }

            //generate noise
            foreach(Transform child in transform)
            {
                
                // Letter-tagged children must be named by their cell number, or Int32.Parse
                // throws; cells holding the word keep their letters.
                if (child.tag == "letter" && (!succeedPoint.Contains(Int32.Parse(child.gameObject.name))))
                {
                    int value = UnityEngine.Random.Range(1, 27);
                    string letter = NumberToChar(value);
                    // Draws again while the filler equals the word's second letter, so no filler
                    // cell shows that letter.
                    while (letter == letterG[1].ToString())
                    {
                        value = UnityEngine.Random.Range(1, 27);
                        letter = NumberToChar(value);
                    }
                    // Filler sprites come from the same lowercase letter set that NumberToChar
                    // produces.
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
                // Adds one per letter along a row: row 2 starts at 6 and gives 6, 7, 8.
                int a=StartPointLTR[LTR] + i;
                transform.Find(a  +"/letter").GetComponent<Image>().sprite = LoadLetterSprite(letterG[i].ToString());
                succeedPoint.Add(a);
                
            }

            //generate noise
            foreach (Transform child in transform)
            {
                
                // Same filler pass as the column branch, run once the word cells are recorded.
                if (child.tag == "letter" && (!succeedPoint.Contains(Int32.Parse(child.gameObject.name))))
                {
                    int value = UnityEngine.Random.Range(1, 27);
                    string letter = NumberToChar(value);
                    while(letter== letterG[1].ToString())
                    {
                        value = UnityEngine.Random.Range(1, 27);
                        letter = NumberToChar(value);
                    }
                    child.Find("letter").GetComponent<Image>().sprite = LoadLetterSprite(letter);
                }
                
            }
        }
        else if (flag==(int)Direction.rightTleft)
        {
            //从右到左
            int RTL=UnityEngine.Random.Range(0, row);
            for(int i = 0; i < row; i++)
            {
                int a=StartPointRTL[RTL]-i;
                transform.Find(a + "/letter").GetComponent<Image>().sprite = LoadLetterSprite(letterG[i].ToString());
                succeedPoint.Add(a);
            }

            //generate noise
            foreach (Transform child in transform)
            {
                
                if (child.tag == "letter" && (!succeedPoint.Contains(Int32.Parse(child.gameObject.name))))
                {
                    int value = UnityEngine.Random.Range(1, 27);
                    string letter = NumberToChar(value);
                    while (letter == letterG[1].ToString())
                    {
                        value = UnityEngine.Random.Range(1, 27);
                        letter = NumberToChar(value);
                    }
                    child.Find("letter").GetComponent<Image>().sprite = LoadLetterSprite(letter);
                }
                
            }
        }
        else if(flag == (int)Direction.downTup)
        {
            //从下到上
            int DTU = UnityEngine.Random.Range(0, row);
            for(int i = 0; i < row; i++)
            {
                int a=StartPointDTU[DTU]-i*row;
                transform.Find(a  +"/letter").GetComponent<Image>().sprite = LoadLetterSprite(letterG[i].ToString());
                succeedPoint.Add(a);
            }

            //generate noise
            foreach (Transform child in transform)
            {
                
                if (child.tag == "letter" && (!succeedPoint.Contains(Int32.Parse(child.gameObject.name))))
                {
                    int value = UnityEngine.Random.Range(1, 27);
                    string letter = NumberToChar(value);
                    while (letter == letterG[1].ToString())
                    {
                        value = UnityEngine.Random.Range(1, 27);
                        letter = NumberToChar(value);
                    }
                    child.Find("letter").GetComponent<Image>().sprite = LoadLetterSprite(letter);
                }
                
            }
        }

        // The word is handed on only after every cell has a sprite.
        GetComponent<GameSucceedCon>().GetWord(letterG);
  
    }
    private string NumberToChar(int number)
    {
        if (number >= 1 && number <= 26)
        {
            // Maps 1..26 onto ASCII 97..122, so 1 gives "a" and 26 gives "z"; other numbers return
            // an empty string.
            int asciiCode = number + 96;
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            byte[] byteArray = new byte[] { (byte)asciiCode };
            return asciiEncoding.GetString(byteArray); ;
        }

        else
            return string.Empty;
    }

    private Sprite LoadLetterSprite(string letter)
    {
        // The sprite name is the letter text as passed in; Resources.Load returns null when no
        // sprite matches.
        return Resources.Load<Sprite>(letterTexPath + letter);
    }
    /// <summary>
    /// Anchored position of the word's first cell; succeedPoint[0] throws if GenerateLetter has not
    /// run.
    /// </summary>
    public Vector2 GetTipFirstPos()
    {
        return transform.Find(succeedPoint[0].ToString()).GetComponent<RectTransform>().anchoredPosition;
    }
    /// <summary>
    /// Anchored position of the word's last cell, the same point the tip's sweep in Start aims at,
    /// minus its 15 px offset.
    /// </summary>
    public Vector2 GetTipFinalPos()
    {
        return transform.Find(succeedPoint[succeedPoint.Count-1].ToString()).GetComponent<RectTransform>().anchoredPosition;
    }
}
