/*
 * Tracks which first-time tips have been shown: each getter answers whether its tip should appear
 * now and records that it has. Three counters allow a tip on the first three calls, and boolean
 * flags allow one on the first call only. isshowTips is a separate switch the getters do not
 * consult. All state lives in the fields of one lazily created instance, and nothing is written to
 * storage here.
 */
using UnityEngine;
public class TipsManager
{
    private static TipsManager _instance;

    /// <summary>
    /// Created on first access and kept in the static field, so tip state carries across scenes as
    /// long as that field holds it.
    /// </summary>
    public static TipsManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TipsManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Counters of tips already granted; each stops at 3, so repeated asking never pushes one past
    /// that.
    /// </summary>
    private int wordgame = 0;
    private int traingame = 0;
    private int chooseLevelTip = 0;
    /// <summary>
    /// An on/off setting for callers; no getter in this class reads it.
    /// </summary>
    private bool isshowTips = true;
    public bool GetisShowTips()
    {
        return isshowTips;
    }
    public void SetisShowTips(bool isshow)
    {
        isshowTips = isshow;
    }
    /// <summary>
    /// One-shot flags, all starting true; the matching getter returns true once and clears its
    /// flag, so each tip shows at most once while this instance lives.
    /// </summary>
    private bool mainTip = true;
    private bool level4Ticketgame = true;
    private bool level5Ticketgame = true;
    
    private bool level1Transportgame = true;
    private bool level2Transportgame = true;
    private bool level3Transportgame = true;
    private bool level4Transportgame = true;
    private bool level5Transportgame = true;

    private bool level1fuelgame = true;
    private bool level1coalgame = true;
    private bool level2fuelgame = true;
    private bool level2coalgame = true;

    private bool level1securitymachine = true;
    private bool level1ticketmachine = true;
    private bool level1tickeoffice = true;

    private bool level2securitymachine = true;
    private bool level2ticketmachine = true;
    private bool level2tickeoffice = true;

    private bool level1traingame = true;
    private bool level1puzzlegame = true;
    private bool level1trackgame = true;
    private bool level2traingame = true;
    private bool level2puzzlegame = true;
    private bool level2trackgame = true;
    private bool level3puzzlegame = true;
    private bool level4puzzlegame = true;
    private bool level5puzzlegame = true;

    private bool level1drivegame = true;
    private bool level2drivegame = true;


    /// <summary>
    /// Calls one to three return true and leave wordgame at 1, 2 and 3; later calls return false
    /// and change nothing. GetTraingame and GetChooseLevelTip follow this pattern with their own
    /// counters.
    /// </summary>
    public bool GetWordgame()
    {
        if (wordgame < 3)
        {
            wordgame++;
            return true;
        }
        return false;
        
    }

    public bool GetTraingame()
    {
        if (traingame < 3)
        {
            traingame++;
            return true;
        }
        return false;
    }

    public bool GetChooseLevelTip()
    {
        if (chooseLevelTip < 3)
        {
            chooseLevelTip++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The first call returns true and clears the flag, and every later call returns false. All the
    /// level getters below work this way, each on its own flag, so calling one merely to test it
    /// uses up its tip.
    /// </summary>
    public bool Getlevel4Ticketgame()
    {
        if (level4Ticketgame)
        {
            level4Ticketgame = false;
            return true;
        }
        return false;
    }

    public bool Getlevel5Ticketgame()
    {
        if (level5Ticketgame)
        {
            level5Ticketgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel1fuelgame()
    {
        if (level1fuelgame)
        {
            level1fuelgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel1coalgame()
    {
        if (level1coalgame)
        {
            level1coalgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2fuelgame()
    {
        if (level2fuelgame)
        {
            level2fuelgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2coalgame()
    {
        if (level2coalgame)
        {
            level2coalgame = false;
            return true;
        }
        return false;
    }

    public bool Getlevel1Transportgame()
    {
        if (level1Transportgame)
        {
            level1Transportgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2Transportgame()
    {
        if (level2Transportgame)
        {
            level2Transportgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel3Transportgame()
    {
        if (level3Transportgame)
        {
            level3Transportgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel4Transportgame()
    {
        if (level4Transportgame)
        {
            level4Transportgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel5Transportgame()
    {
        if (level5Transportgame)
        {
            level5Transportgame = false;
            return true;
        }
        return false;
    }

    public bool Getlevel1securitymachine()
    {
        if (level1securitymachine)
        {
            level1securitymachine = false;
            return true;
        }
        return false;
    }
    public bool Getlevel1ticketmachine()
    {
        if (level1ticketmachine)
        {
            level1ticketmachine = false;
            return true;
        }
        return false;
    }
    public bool Getlevel1tickeoffice()
    {
        if (level1tickeoffice)
        {
            level1tickeoffice = false;
            return true;
        }
        return false;
    }

    public bool Getlevel2securitymachine()
    {
        if (level2securitymachine)
        {
            level2securitymachine = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2ticketmachine()
    {
        if (level2ticketmachine)
        {
            level2ticketmachine = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2tickeoffice()
    {
        if (level2tickeoffice)
        {
            level2tickeoffice = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Train, puzzle and track getters share this pattern but not state; granting the level 1 train
    /// tip leaves the level 2 one untouched.
    /// </summary>
    public bool Getlevel1traingame()
    {
        if (level1traingame)
        {
            level1traingame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel1puzzlegame()
    {
        if (level1puzzlegame)
        {
            level1puzzlegame = false;
            return true;
        }
        return false;
    }

    public bool Getlevel1trackgame()
    {
        if (level1trackgame)
        {
            level1trackgame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2traingame()
    {
        if (level2traingame)
        {
            level2traingame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2puzzlegame()
    {
        if (level2puzzlegame)
        {
            level2puzzlegame = false;
            return true;
        }
        return false;
    }

    public bool Getlevel3puzzlegame()
    {
        if (level3puzzlegame)
        {
            level3puzzlegame = false;
            return true;
        }
        return false;
    }

    public bool Getlevel4puzzlegame()
    {
        if (level4puzzlegame)
        {
            level4puzzlegame = false;
            return true;
        }
        return false;
    }

    public bool Getlevel5puzzlegame()
    {
        if (level5puzzlegame)
        {
            level5puzzlegame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2trackgame()
    {
        if (level2trackgame)
        {
            level2trackgame = false;
            return true;
        }
        return false;
    }

    public bool Getlevel1drivegame()
    {
        if (level1drivegame)
        {
            level1drivegame = false;
            return true;
        }
        return false;
    }
    public bool Getlevel2drivegame()
    {
        if (level2drivegame)
        {
            level2drivegame = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The first caller to ask consumes the main tip, so every later caller gets false.
    /// </summary>
    public bool GetmainTip()
    {
        if (mainTip)
        {
            mainTip = false;
            return true;
        }
        return false;
    }


}
