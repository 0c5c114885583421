/*
 * Fills a five-by-five grid of letter cells, named by index, with a word laid on a random row or
 * column and random letters everywhere else. It then passes the word to a GameSucceedCon component
 * on the same object. The word's cells are kept in succeedPoint. Start uses them to sweep a tip
 * marker from the first to the last, and any click hides it.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class GenerateLetterFive : MonoBehaviour {

	private string letterTexPath = string.Empty;

	/// <summary>
	/// First cell of each row; a row run is start + j.
	/// </summary>
	private List<int> StartPointLTR = new List<int>(){0,5,10,15,20};

	/// <summary>
	/// First cell of each column; a column run steps down by row.
	/// </summary>
	private List<int> StartPointUTD = new List<int>(){0,1,2,3,4};

	private int row = 5;

	private List<int> succeedPoint = new List<int> ();

	enum Direction
	{
		upTdown,
		leftTright
	}

	public GenerateLetterFive()
	{
		letterTexPath = "Texture/1_letter/";
	}

	void Start()
	{
		// succeedPoint[0] throws on an empty list, so GenerateLetter has to run before Start.
		if(TipsManager.instance.GetisShowTips() && TipsManager.instance.GetWordgame())
		{
			transform.Find("tip").GetComponent<RectTransform>().anchoredPosition = transform.Find(succeedPoint[0].ToString()).GetComponent<RectTransform>().anchoredPosition;

			// SetLoops(-1) repeats the 2 s move with no end until a click in Update kills it.
			transform.Find("tip").GetComponent<RectTransform>().DOAnchorPos(transform.Find(succeedPoint[succeedPoint.Count-1].ToString()).GetComponent<RectTransform>().anchoredPosition,2).SetLoops(-1);

			transform.Find("tip").gameObject.SetActive(true);
		}
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(transform.Find("tip").gameObject.activeSelf)
			{
				// The tip's endless sweep is stopped with it.
				transform.Find("tip").DOKill();
				transform.Find("tip").gameObject.SetActive(false);
			}
		}
	}

	public void GenerateLetter(string targetletter)
	{
		// Random.Range on ints leaves out the upper bound, so d is 0 or 1.
		int d = UnityEngine.Random.Range (0,2);

		if(d==0)
		{
			int i = UnityEngine.Random.Range (0, row);

			for (int j = 0; j < row; j++)
			{
				// Column example: i = 2 puts the word on cells 2, 7, 12, 17 and 22, so the word
				// needs at least five characters.
				int succ = StartPointUTD[i] + (j * row);

				transform.Find ( succ + "/letter").GetComponent<Image>().sprite = LoadLetterSprite (targetletter[j].ToString ());

				succeedPoint.Add(succ);
			}

			//fill others letter

			foreach(Transform child in transform)
			{
				if(child.tag == "letter")
				{
					if(!succeedPoint.Contains(int.Parse(child.gameObject.name)))
					{
						int d1 = UnityEngine.Random.Range (1, 27);

						string othertarget = this.NumberToChar (d1);

						// Filler is redrawn while it equals the word's second letter; the word's
						// other letters can still show up as filler.
						while(othertarget == targetletter[1].ToString())
						{
							d1 = UnityEngine.Random.Range (1, 27);

							othertarget = this.NumberToChar (d1);
						}				

						child.Find("letter").GetComponent<Image>().sprite =  LoadLetterSprite(othertarget);
					}
				}
			}
		}
		else if(d ==1)
		{
			int i = UnityEngine.Random.Range (0, row);

			for(int j = 0; j < row; j ++)
			{
				// Row example: i = 3 uses cells 15 to 19.
				int succ = StartPointLTR[i] + j;

				transform.Find (succ + "/letter").GetComponent<Image>().sprite = LoadLetterSprite (targetletter[j].ToString ());

				succeedPoint.Add(succ);
			}

			//fill others letter

			foreach(Transform child in transform)
			{
				if(child.tag == "letter")
				{
					if(!succeedPoint.Contains(int.Parse(child.gameObject.name)))
					{
						int d1 = UnityEngine.Random.Range (1, 27);

						string othertarget = this.NumberToChar (d1);

						while(othertarget == targetletter[1].ToString())
						{
							d1 = UnityEngine.Random.Range (1, 27);

							othertarget = this.NumberToChar (d1);
						}				

						child.Find("letter").GetComponent<Image>().sprite = LoadLetterSprite (othertarget);			
					}
				}
			}

		}

		this.GetComponent<GameSucceedCon> ().GetWord (targetletter);
	}

	/// <summary>
	/// Maps 1 to 26 onto lowercase a to z by adding 96 to get the ASCII code, so 1 gives 97, which
	/// is a. Other numbers give an empty string. Range(1, 27) stays inside 1 to 26.
	/// </summary>
	private string NumberToChar(int number)
	{
		if (1 <= number && 26 >= number)
		{
			int asciicode = number + 96;

			ASCIIEncoding asciiEncoding = new ASCIIEncoding();

			byte[] byteArray = new byte[] { (byte)asciicode };

			return asciiEncoding.GetString(byteArray);
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Sprites are looked up by letter under letterTexPath, so each lowercase letter needs its own
	/// sprite there.
	/// </summary>
	private Sprite LoadLetterSprite(string letter)
	{		
		return Resources.Load<Sprite> (letterTexPath+letter);
	}
}
