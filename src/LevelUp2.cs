/*
 * Runs a celebration scene: a koala sprite loops through numbered frames loaded from Resources,
 * and ShowLevelUp spawns a burst of balloon clones from a hidden template that the player can pop.
 * Update starts the frame-advancing coroutine on every frame, and only after ShowLevelUp has set
 * clickballon does it check for presses on balloons. Balloon names carry their colour number, and
 * Update's name checks rely on that number to pick the matching popped sprite.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelUp2 : MonoBehaviour
{
    /// <summary>
    /// Template for every balloon; it is hidden in Start, and each clone takes its parent and
    /// starting height from it.
    /// </summary>
    public Transform bubblePrefab;
    public SpriteRenderer koala;
    /// <summary>
    /// Stays false until ShowLevelUp has spawned the balloons, so presses are ignored before then.
    /// </summary>
    private bool clickballon;
    /// <summary>
    /// Folder prefix for the popped balloon sprites, for example "LevelUp2/LevelUp/balloon3-2".
    /// </summary>
    private string TexPath = "LevelUp2/LevelUp/";
    private string dir = string.Empty;
    /// <summary>
    /// Index of the koala frame shown, kept in the range 0 to frameCount - 1.
    /// </summary>
    private int currentFrame;
    private int frameCount = 15;
    /// <summary>
    /// Seconds gathered since the last frame change; it resets to 0 when the frame advances.
    /// </summary>
    private float timeAdd;
    /// <summary>
    /// At 10 fps a frame changes once timeAdd reaches 0.1 s, so the 15 frames loop in about 1.5 s.
    /// </summary>
    private int fps = 10;
    private Texture2D lastTexture;

    void Start()
    {
        StartCoroutine(playFrameAnimation());
        // The template is hidden so that only the clones made in ShowLevelUp are visible and can
        // be clicked.
        bubblePrefab.gameObject.SetActive(false);
    }

    void Update()
    {
        // Each call runs the coroutine once, and that run adds one Time.deltaTime step to the
        // koala timer.
        StartCoroutine(playFrameAnimation());

        if (clickballon)
        {
            // GetMouseButton is true on every frame the button is held, so dragging across
            // balloons pops each one it passes over.
            if (Input.GetMouseButton(0))
            {
                // A ray with zero direction only reports a collider under the pointer's world
                // position.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    if (hit.collider.gameObject.tag == "game")
                    {


                        // Names "1" to "8" are set by ShowLevelUp, and each branch loads the
                        // popped sprite whose number matches its name.
                        if (hit.collider.gameObject.name == "1")
                        {
                            AudioManager.instance.PlayButtonSound();
                            // Turning the collider off first keeps the fading balloon from being
                            // hit and popped again while the button is still held.
                            hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(TexPath + "balloon1-2");
                            // The sprite fades to zero alpha over 0.5 s, and the object is
                            // destroyed when the tween completes.
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                            {
                                Destroy(hit.collider.gameObject);
                            });
                        }
                        else if (hit.collider.gameObject.name == "2")
                        {
                            AudioManager.instance.PlayButtonSound();
                            hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(TexPath + "balloon2-2");
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                            {
                                Destroy(hit.collider.gameObject);
                            });
                        }
                        else if (hit.collider.gameObject.name == "3")
                        {
                            AudioManager.instance.PlayButtonSound();
                            hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(TexPath + "balloon3-2");
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                            {
                                Destroy(hit.collider.gameObject);
                            });
                        }
                        else if (hit.collider.gameObject.name == "4")
                        {
                            AudioManager.instance.PlayButtonSound();
                            hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(TexPath + "balloon4-2");
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                            {
                                Destroy(hit.collider.gameObject);
                            });
                        }
                        else if (hit.collider.gameObject.name == "5")
                        {
                            AudioManager.instance.PlayButtonSound();
                            hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(TexPath + "balloon5-2");
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                            {
                                Destroy(hit.collider.gameObject);
                            });
                        }
                        else if (hit.collider.gameObject.name == "6")
                        {
                            AudioManager.instance.PlayButtonSound();
                            hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(TexPath + "balloon6-2");
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                            {
                                Destroy(hit.collider.gameObject);
                            });
                        }
                        else if (hit.collider.gameObject.name == "7")
                        {
                            AudioManager.instance.PlayButtonSound();
                            hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(TexPath + "balloon7-2");
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                            {
                                Destroy(hit.collider.gameObject);
                            });
                        }
                        else if (hit.collider.gameObject.name == "8")
                        {
                            AudioManager.instance.PlayButtonSound();
                            hit.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(TexPath + "balloon8-2");
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                            {
                                Destroy(hit.collider.gameObject);
                            });
                        }

                    }
                }
            }
        }

    }

    /// <summary>
    /// Spawns the balloons and enables popping; each clone gets a random colour, horizontal
    /// position and upward motion.
    /// </summary>
    public void ShowLevelUp()
    {
        // The integer overload leaves out the upper bound, so this gives 35 to 39 balloons.
        int balloncount = UnityEngine.Random.Range(35, 40);

        for (int i = 0; i < balloncount; i++)
        {
            Transform obj = Instantiate(bubblePrefab.gameObject).transform;
            // The integer Range gives 1 to 8, which matches the eight named branches in Update.
            string numstr = UnityEngine.Random.Range(1, 9).ToString();
            string texstr = string.Format("LevelUp2/LevelUp/balloon{0}-1", numstr);
            obj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(texstr);
            // The name stores the colour number that Update reads to choose the popped sprite.
            obj.name = numstr;
            // Clones copy the template's inactive state, so each one has to be switched on here.
            obj.gameObject.SetActive(true);
            obj.parent = bubblePrefab.parent;
            // X is random between -8 and 12, and Y is the template's height, so the balloons start
            // in a row at that height.
            obj.position = new Vector3(UnityEngine.Random.Range(-8f, 12f), bubblePrefab.position.y, 0);

            float minX = -0.2f;
            float maxX = 0.2f;
            float minY = 15;
            float maxY = 30;

            float x = UnityEngine.Random.Range(minX, maxX);
            float y = UnityEngine.Random.Range(minY, maxY);
            // The impulse is mostly upward (15 to 30) with a small sideways part of up to 0.2
            // either way.
            obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y), ForceMode2D.Impulse);

            // The velocity is set to straight up at 0.1 to 4 units per second, with no sideways
            // speed.
            obj.GetComponent<Rigidbody2D>().velocity = new Vector2(0, UnityEngine.Random.Range(0.1f, 4));

            Sequence sq = DOTween.Sequence();
            // Each balloon's scale tweens to one over 0.5 s.
            sq.Append(obj.DOScale(Vector3.one, 0.5f));
            sq.AppendCallback(() =>
            {

            });
        }
        // Popping is only enabled once every balloon has been created.
        clickballon = true;
    }

    /// <summary>
    /// Moves the koala animation timer forward and shows the sprite for the current frame index.
    /// </summary>
    private IEnumerator playFrameAnimation()
    {
        yield return new WaitForSeconds(0f);
        timeAdd += Time.deltaTime;
        // For example, with deltaTime at 0.05 s the threshold of 0.1 s is reached on every second
        // run.
        if (timeAdd >= 1f / fps)
        {
            timeAdd = 0;
            currentFrame++;
            // After frame 14 the index wraps back to 0.
            if (currentFrame >= frameCount)
            {
                currentFrame = 0;
            }
        }

        Resources.UnloadUnusedAssets();
        // D2 pads the index to two digits, so frame 7 gives "Armature_newAnimation_07".
        dir = string.Format("Armature_newAnimation_{0:D2}", currentFrame);
        {
            string relativePath = "LevelUp2/koalaFrame/" + dir;
            Sprite localSprite = Resources.Load<Sprite>(relativePath);
            // The sprite is loaded and assigned on every run, even when the frame index has not
            // changed.
            koala.sprite = localSprite;
        }
    }

}
