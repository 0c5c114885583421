/*
 * Lazily created singleton holding a sticker name and a private day check.
 */
using UnityEngine;
using System;
public class LevelManager
{

    private static LevelManager _instance;
    public static LevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LevelManager();
            }
            return _instance;
        }
    }


    private string currentsticker = string.Empty;



    public void Setcurrentsticker(string name)
    {
        currentsticker = name;
    }

    public void IsBuyFullVersion()
    {


    }
    /// <summary>
    /// Empty input gives false; otherwise true only while under a whole day has passed, e.g. 23
    /// hours gives Days 0 and true.
    /// </summary>
    private bool CalculateTime(string time)
    {
        if (time == string.Empty)
        {
            return false;
        }
        int day = (System.DateTime.Now - Convert.ToDateTime(time)).Days;
        if (day < 1)
        {
            return true;
        }
        return false;
    }
}
