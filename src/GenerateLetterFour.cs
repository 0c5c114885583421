/*
 * Fills a four-by-four grid of letter cells, named by index, with a word placed on a random row or
 * column and random letters elsewhere. It then hands the word to a GameSucceedCon component on the
 * same object. The word's cells are kept in succeedPoint. Start uses them to sweep a tip marker
 * from the first to the last, and any click hides it.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class GenerateLetterFour : MonoBehaviour {

	private string letterTexPath = string.Empty;

	/// <summary>
	/// First cell of each row; a row run adds j to it.
	/// </summary>
	private List<int> StartPointLTR = new List<int>(){0,4,8,12};

	/// <summary>
	/// First cell of each column; a column run steps by row.
	/// </summary>
	private List<int> StartPointUTD = new List<int>(){0,1,2,3};

	private int row = 4;

	private List<int> succeedPoint = new List<int> ();

	public GenerateLetterFour()
	{
		letterTexPath = "Texture/1_letter/";
	}

	void Start()
	{
		if(TipsManager.instance.GetisShowTips() && TipsManager.instance.GetWordgame())
		{
			// succeedPoint is filled only by GenerateLetter, so that has to run before Start or
			// succeedPoint[0] throws.
			transform.Find("tip").GetComponent<RectTransform>().anchoredPosition = transform.Find(succeedPoint[0].ToString()).GetComponent<RectTransform>().anchoredPosition;

			// The endless 2 s loop runs until the click handler in Update kills it.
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

	enum Direction
	{
		upTdown,
		leftTright
	}

	public void GenerateLetter(string targetletter)
	{
		// Integer Random.Range leaves out its maximum, so d is 0 (column) or 1 (row).
		int d = UnityEngine.Random.Range (0,2);

		if(d==0)
		{
			int i = UnityEngine.Random.Range (0, row);

			for (int j = 0; j < row; j++)
			{
				// Column example: i = 1 puts the word on cells 1, 5, 9 and 13, so the word needs
				// at least four characters.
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
						// other letters may still appear as filler.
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
				// Row example: i = 2 uses cells 8 to 11.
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
	/// 1 to 26 becomes a to z through ASCII code number + 96, so 26 gives 122, which is z. Other
	/// numbers give an empty string.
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
	/// Loads the sprite named after the letter under letterTexPath.
	/// </summary>
	private Sprite LoadLetterSprite(string letter)
	{		
		return Resources.Load<Sprite> (letterTexPath+letter);
	}
}
