/*
 * Runs a word-tracing puzzle on a grid of letter cells that is four wide. GetWord stores the
 * target word and opens play. Update then follows the held mouse button across cells and builds
 * slidePath, a straight run of neighbouring cell indices read from the cells' GameObject names.
 * Moving back toward the previous cell drops the last one. On release, a path as long as the word
 * has its first three letters checked in grid order. A match ends play and starts
 * PlayLetterAnimation, and anything else clears the path. gameisEnd keeps Update off slidePath
 * while the animation's callbacks still read it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GameSucceedCon_four : MonoBehaviour
{
	/// <summary>
	/// Word to trace. On release, the path must be exactly this long before any letters are
	/// compared.
	/// </summary>
	private string targetWord = string.Empty;      
	/// <summary>
	/// Starts true, so Update ignores input until GetWord is called. A match sets it true again,
	/// and the animation leaves it that way.
	/// </summary>
	private bool gameisEnd = true;

	/// <summary>
	/// Which way the trace runs. It is set when the second cell joins the path, and after that it
	/// decides for each later cell whether a move extends the path or steps back. With fewer than
	/// two cells it is not read.
	/// </summary>
	enum SlideDirection
	{
		up = 0,
		down,
		right,
		left,
		none
	}

	private List<string> succeedLetter = new List<string> ();

	/// <summary>
	/// Gets one entry per character from GetWord and is appended to on each call; nothing here
	/// clears it.
	/// </summary>
	private List<string> targetLetter = new List<string>();

	/// <summary>
	/// Prefix for Resources.Load, under which Start finds the three cell background sprites.
	/// </summary>
	private string bgtexPath = "Texture/1_letter/";
	private Sprite wrongbg;
	private Sprite rightbg;
	private Sprite normalbg;

	private SlideDirection currnetD = SlideDirection.none;

	/// <summary>
	/// Indices of the traced cells in drag order. A cell's GameObject name is its index, so
	/// transform.Find(index.ToString()) gets the cell back, and index % 4 is its column.
	/// </summary>
	private List<int> slidePath = new List<int> ();

	private int firstPos = -1;

	/// <summary>
	/// Name of the cell under the pointer in the latest hit. It is compared with the last path
	/// entry so that holding still on one cell adds nothing.
	/// </summary>
	private string currentPos = string.Empty;


	void Start()
	{
		wrongbg = Resources.Load<Sprite> (bgtexPath+"bg_wrong");
		rightbg = Resources.Load<Sprite> (bgtexPath+"bg_right");
		normalbg = Resources.Load<Sprite> (bgtexPath+"bg_normal");
	}

	/// <summary>
	/// Nothing responds to input until this runs, because it is the only place that sets gameisEnd
	/// to false.
	/// </summary>
	public void GetWord(string word)
	{
		targetWord = word;       
		for(int i =0;i<targetWord.Length;i++)
		{
			targetLetter.Add (targetWord [i].ToString ());
		}

		gameisEnd = false;
	}

    void Update()
    {
		if(gameisEnd == false)
		{
			if(Input.GetMouseButton(0))
			{
				// A 2D ray of zero length at the pointer's world point reports the collider that
				// contains that point, if there is one.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);

				// Only objects tagged letter count as cells, and their names must parse as ints or
				// int.Parse throws.
				if(hit.collider!=null && hit.collider.gameObject.tag == "letter")
				{
					currentPos = hit.collider.gameObject.name;

					// The first cell starts the path without an adjacency check. It is highlighted
					// with rightbg at scale 1.2.
					if(slidePath.Count == 0)
					{
						slidePath.Add(int.Parse(hit.collider.gameObject.name));

						hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

						hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);
					}
					else if(slidePath.Count == 1)
					{
						// A second cell joins only if it neighbours the first, and the side it is
						// on sets currnetD. The %4 tests stop row wrapping: from 7, in the last
						// column, the name 8 starts the next row and is refused, and from 8, in
						// column 0, the name 7 is refused the same way.
						if(currentPos!=slidePath[slidePath.Count-1].ToString())
						{
							if(hit.collider.gameObject.name == (slidePath[slidePath.Count-1]+1).ToString() && slidePath[slidePath.Count-1]%4 !=3)
							{
								currnetD = SlideDirection.right;

								hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

								hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);

								slidePath.Add(int.Parse(hit.collider.gameObject.name));

							}
							else if(hit.collider.gameObject.name == (slidePath[slidePath.Count-1]-1).ToString() && slidePath[slidePath.Count-1]%4 !=0)
							{
								currnetD = SlideDirection.left;

								hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

								hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);

								slidePath.Add(int.Parse(hit.collider.gameObject.name));
							}
							else if(hit.collider.gameObject.name == (slidePath[slidePath.Count-1]+4).ToString())
							{
								// Vertical steps need no wrap check, because last+4 or last-4
								// matches a cell name only when such a cell exists.
								currnetD = SlideDirection.down;

								hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

								hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);

								slidePath.Add(int.Parse(hit.collider.gameObject.name));
							}
							else if(hit.collider.gameObject.name == (slidePath[slidePath.Count-1]-4).ToString())
							{
								currnetD = SlideDirection.up;

								hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

								hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);

								slidePath.Add(int.Parse(hit.collider.gameObject.name));
							}
						}
					}
					else
					{
						// From the third cell on, a step in currnetD extends the path and a step
						// the opposite way undoes the last cell. Steps at right angles are
						// ignored, so the path stays one straight line with no repeated cells.
						if(currentPos!=slidePath[slidePath.Count-1].ToString())
						{
							if(hit.collider.gameObject.name == (slidePath[slidePath.Count-1]+1).ToString() && slidePath[slidePath.Count-1]%4 !=3)
							{
								if(currnetD == SlideDirection.right)
								{
									hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

									hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);

									slidePath.Add(int.Parse(hit.collider.gameObject.name));
								}
								else if(currnetD == SlideDirection.left){

									// Backtrack example: with path 9, 8 and currnetD left, the
									// pointer on 9 is last+1. Cell 8 gets normalbg and scale 1
									// again and is removed, which leaves 9.
									transform.Find(slidePath[slidePath.Count-1].ToString()).GetComponent<Image>().sprite = normalbg;

									transform.Find(slidePath[slidePath.Count-1].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

									// Remove deletes the first entry equal to the last index, and
									// path cells are distinct, so the last entry is what goes.
									slidePath.Remove(slidePath[slidePath.Count-1]);
								}
							}
							else if(hit.collider.gameObject.name == (slidePath[slidePath.Count-1]-1).ToString() && slidePath[slidePath.Count-1]%4 !=0)
							{
								if(currnetD == SlideDirection.left)
								{
									hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

									hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);

									slidePath.Add(int.Parse(hit.collider.gameObject.name));
								}
								else if(currnetD == SlideDirection.right)
								{
									transform.Find(slidePath[slidePath.Count-1].ToString()).GetComponent<Image>().sprite = normalbg;

									transform.Find(slidePath[slidePath.Count-1].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

									slidePath.Remove(slidePath[slidePath.Count-1]);
								}
							}
							else if(hit.collider.gameObject.name == (slidePath[slidePath.Count-1]+4).ToString())
							{
								if(currnetD == SlideDirection.down)
								{
									hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

									hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);

									slidePath.Add(int.Parse(hit.collider.gameObject.name));
								}
								else if(currnetD == SlideDirection.up)
								{
									transform.Find(slidePath[slidePath.Count-1].ToString()).GetComponent<Image>().sprite = normalbg;

									transform.Find(slidePath[slidePath.Count-1].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

									slidePath.Remove(slidePath[slidePath.Count-1]);
								}
							}
							else if(hit.collider.gameObject.name == (slidePath[slidePath.Count-1]-4).ToString())
							{
								if(currnetD == SlideDirection.up)
								{
									hit.collider.gameObject.GetComponent<Image>().sprite= rightbg;

									hit.collider.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1.2f);

									slidePath.Add(int.Parse(hit.collider.gameObject.name));
								}
								else if(currnetD == SlideDirection.down)
								{
									transform.Find(slidePath[slidePath.Count-1].ToString()).GetComponent<Image>().sprite = normalbg;

									transform.Find(slidePath[slidePath.Count-1].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

									slidePath.Remove(slidePath[slidePath.Count-1]);
								}
							}
						}
					}

				}
			}

			// On release, a path shorter or longer than the word is cleared and all its cells are
			// restored. A release with no cells traced changes nothing visible.
			if(Input.GetMouseButtonUp(0))
			{
				if(slidePath.Count != targetWord.Length)
				{
					for(int i =0;i<slidePath.Count;i++)
					{
						transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

						transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
					}

					slidePath.Clear();
				}
				else
				{
					// Letters are compared in grid order. A drag right or down has rising indices,
					// so path cells 0, 1 and 2 are matched to word letters 0, 1 and 2. Otherwise
					// path index 2 is matched to letter 0. The path is as long as the word here,
					// so the word needs at least three letters for these indices.
					if(slidePath[0]<slidePath[1])
					{
							// A cell's letter is the sprite on its child named letter. It matches
							// when that sprite's name equals the word character.
							if(transform.Find(slidePath[0].ToString()).transform.Find("letter").GetComponent<Image>().sprite.name == targetWord[0].ToString())
							{
								if(transform.Find(slidePath[1].ToString()).transform.Find("letter").GetComponent<Image>().sprite.name == targetWord[1].ToString())
								{
									if(transform.Find(slidePath[2].ToString()).transform.Find("letter").GetComponent<Image>().sprite.name == targetWord[2].ToString())
									{
										// Play ends before the animation starts, so Update cannot
										// change slidePath while the tween callbacks index into
										// it.
										gameisEnd = true;

										// The three matched cells take the wrongbg sprite and keep
										// scale 1.2 until the animation shrinks them.
										transform.Find(slidePath[0].ToString()).GetComponent<Image>().sprite = wrongbg;

										transform.Find(slidePath[1].ToString()).GetComponent<Image>().sprite = wrongbg;

										transform.Find(slidePath[2].ToString()).GetComponent<Image>().sprite = wrongbg;

										StartCoroutine(PlayLetterAnimation());								
									}

									else
									{
										// Any mismatch restores every path cell and empties the
										// path, so a new trace can start.
										for(int i =0;i<slidePath.Count;i++)
										{
											transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

											transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
										}

										slidePath.Clear();
									}
								}
								else
								{
									for(int i =0;i<slidePath.Count;i++)
									{
										transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

										transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
									}

									slidePath.Clear();
								}
							}
							else
							{
								for(int i =0;i<slidePath.Count;i++)
								{
									transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

									transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
								}

								slidePath.Clear();
							}						
					}		
					else
					{
						// Reversed path: a left drag over 7, 6, 5 is checked as 5, 6, 7 against
						// the word's first three letters.
						if(transform.Find(slidePath[2].ToString()).transform.Find("letter").GetComponent<Image>().sprite.name == targetWord[0].ToString())
						{
							if(transform.Find(slidePath[1].ToString()).transform.Find("letter").GetComponent<Image>().sprite.name == targetWord[1].ToString())
							{
								if(transform.Find(slidePath[0].ToString()).transform.Find("letter").GetComponent<Image>().sprite.name == targetWord[2].ToString())
								{
									gameisEnd = true;

									transform.Find(slidePath[0].ToString()).GetComponent<Image>().sprite = wrongbg;

									transform.Find(slidePath[1].ToString()).GetComponent<Image>().sprite = wrongbg;

									transform.Find(slidePath[2].ToString()).GetComponent<Image>().sprite = wrongbg;

									StartCoroutine(PlayLetterAnimation());
								}
								else
								{
									for(int i =0;i<slidePath.Count;i++)
									{
										transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

										transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
									}

									slidePath.Clear();
								}
							}
							else
							{
								for(int i =0;i<slidePath.Count;i++)
								{
									transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

									transform.Find(slidePath[i].ToString()).GetComponent<Image>().sprite = normalbg;
								}

								slidePath.Clear();
							}
						}
						else
						{
							for(int i =0;i<slidePath.Count;i++)
							{
								transform.Find(slidePath[i].ToString()).GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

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
	/// Spins each of the three path cells through a full turn, starting them 0.1 s apart. The spins
	/// run from 0 to 0.4 s, 0.1 to 0.5 s and 0.2 to 0.6 s. Then all three shrink to scale 1 over
	/// 0.5 s, and once that ends the code puts back normalbg and clears slidePath.
	/// </summary>
	private IEnumerator PlayLetterAnimation()
	{
		// Turning to 179 and then on by another 181 makes a full turn in one direction; a rotation
		// tween to 360, the same rotation as 0, would take the shorter way back.
		transform.Find(slidePath[0].ToString()).GetComponent<RectTransform>().DORotateQuaternion(Quaternion.Euler(0,0,179),0.2f).SetEase(Ease.Linear).OnComplete(delegate {

			transform.Find(slidePath[0].ToString()).GetComponent<RectTransform>().DORotate(new Vector3(0,0,181),0.2f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear); 

		});

		yield return new WaitForSeconds(0.1f);

		transform.Find(slidePath[1].ToString()).GetComponent<RectTransform>().DORotateQuaternion(Quaternion.Euler(0,0,179),0.2f).SetEase(Ease.Linear)
			.OnComplete(delegate {
				
			transform.Find(slidePath[1].ToString()).GetComponent<RectTransform>().DORotate(new Vector3(0,0,181),0.2f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear); 
		});

		yield return new WaitForSeconds(0.1f);

		transform.Find(slidePath[2].ToString()).GetComponent<RectTransform>().DORotateQuaternion(Quaternion.Euler(0,0,179),0.2f).SetEase(Ease.Linear)
			.OnComplete(delegate {

			transform.Find(slidePath[2].ToString()).GetComponent<RectTransform>().DORotate(new Vector3(0,0,181),0.2f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(delegate {

				// The scale-back starts only when the third cell's second half-turn ends, about
				// 0.6 s in, and by then the first two cells have stopped spinning.
				transform.Find(slidePath[0].ToString()).GetComponent<RectTransform>().DOScale(new Vector3(1f,1f,1f),0.5f);

				transform.Find(slidePath[1].ToString()).GetComponent<RectTransform>().DOScale(new Vector3(1f,1f,1f),0.5f);

				// Only this tween's completion does the cleanup. The three scale tweens share the
				// same 0.5 s length, so they finish together.
				transform.Find(slidePath[2].ToString()).GetComponent<RectTransform>().DOScale(new Vector3(1f,1f,1f),0.5f).OnComplete(delegate {

					transform.Find(slidePath[0].ToString()).GetComponent<Image>().sprite = normalbg;

					transform.Find(slidePath[1].ToString()).GetComponent<Image>().sprite = normalbg;

					transform.Find(slidePath[2].ToString()).GetComponent<Image>().sprite = normalbg;

					// Clearing here leaves an empty path, but gameisEnd stays true, so input stays
					// ignored until GetWord runs again.
					slidePath.Clear();

				});
			}); 


		});
	}
}
