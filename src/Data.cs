/*
 * Persistent player profile reached through a lazily created singleton. Each property maps to a
 * fixed key in DataUtil's string table, so every setter rewrites and saves the whole store, and
 * every getter parses text back, giving 0, false or a given default when a key is missing. Setters
 * for language, volumes, character unlocks and level unlocks also raise static events that other
 * components subscribe to. DataUtil.Load must run before any access, and the Self getter does that
 * on first use.
 */
using UnityEngine;

public class Data
{
    /// <summary>
    /// The shared instance; it stays null until Self is first read.
    /// </summary>
    private static Data self;

    public Data()
    {

    }

    public static Data Self
    {
        get
        {
            // On first access, saved data is loaded before anything else, then character 0 and
            // level 0 are marked unlocked and the open counter is bumped; later reads return the
            // same instance.
            if (self == null)
            {
                self = new Data();
                DataUtil.Load();
                self.SetCharacterUnlocked(0);
                self.SetLevelUnlocked(0);
                // Reads and then writes, so a stored 4 becomes 5 and is saved at once.
                self.AppOpenTime++;
            }
            return self;
        }
    }

    #region global

    public int CharacterIndex
    {
        get { return DataUtil.GetInt("CharacterIndex"); }
        set { DataUtil.SetInt("CharacterIndex", value); }
    }

    public int Life
    {
        get { return DataUtil.GetInt("Life"); }
        set { DataUtil.SetInt("Life", value); }
    }

    public int Coin
    {
        get { return DataUtil.GetInt("Coin"); }
        set { DataUtil.SetInt("Coin", value); }
    }

    public int Treasure
    {
        get { return DataUtil.GetInt("Treasure"); }
        set { DataUtil.SetInt("Treasure", value); }
    }

    public int TotalTreasure
    {
        get { return DataUtil.GetInt("TotalTreasure"); }
        set { DataUtil.SetInt("TotalTreasure", value); }
    }

    public int TotalResurrect
    {
        get { return DataUtil.GetInt("TotalResurrect"); }
        set { DataUtil.SetInt("TotalResurrect", value); }
    }

    public int MaxCoin
    {
        get { return DataUtil.GetInt("MaxCoin"); }
        set { DataUtil.SetInt("MaxCoin", value); }
    }

    public int TotalCoin
    {
        get { return DataUtil.GetInt("TotalCoin"); }
        set { DataUtil.SetInt("TotalCoin", value); }
    }

    public int MaxScore
    {
        get { return DataUtil.GetInt("MaxScore"); }
        set { DataUtil.SetInt("MaxScore", value); }
    }

    public int MaxDistance
    {
        get { return DataUtil.GetInt("MaxDistance"); }
        set { DataUtil.SetInt("MaxDistance", value); }
    }

    public int TotalDistance
    {
        get { return DataUtil.GetInt("TotalDistance"); }
        set { DataUtil.SetInt("TotalDistance", value); }
    }

    public int PlayTime
    {
        get { return DataUtil.GetInt("PlayTime"); }
        set { DataUtil.SetInt("PlayTime", value); }
    }

    public int AppOpenTime
    {
        get { return DataUtil.GetInt("AppOpenTime"); }
        set { DataUtil.SetInt("AppOpenTime", value); }
    }

    /// <summary>
    /// Bools are stored as 1 or 0, and a missing key reads as false, so these flags start off.
    /// </summary>
    public bool IsLevelMode
    {
        get { return DataUtil.GetBool("IsLevelMode"); }
        set { DataUtil.SetBool("IsLevelMode", value); }
    }

    public bool IsAllCompleteShowed
    {
        get { return DataUtil.GetBool("IsAllCompleteShowed"); }
        set { DataUtil.SetBool("IsAllCompleteShowed", value); }
    }

    public bool Tutorial
    {
        get { return DataUtil.GetBool("Tutorial"); }
        set { DataUtil.SetBool("Tutorial", value); }
    }

    public bool BootAnimation
    {
        get { return DataUtil.GetBool ("BootAnimation"); }
        set { DataUtil.SetBool ("BootAnimation", value); }
    }

    public int TutorialStep
    {
        get { return DataUtil.GetInt("TutorialStep"); }
        set { DataUtil.SetInt("TutorialStep", value); }
    }

    public int CurrentLevel
    {
        get { return DataUtil.GetInt("CurrentLevel"); }
        set { DataUtil.SetInt("CurrentLevel", value); }
    }

    public int CurrentControl
    {
        get { return DataUtil.GetInt("CurrentControl"); }
        set { DataUtil.SetInt("CurrentControl", value); }
    }

    public int CurrentLanguage
    {
        get { return DataUtil.GetInt("CurrentLanguage"); }
        set 
        { 
			// The value is stored before the event fires, so handlers that read CurrentLanguage
			// see the new value.
			DataUtil.SetInt("CurrentLanguage", value);
			if (languageEvent != null)
				languageEvent.Invoke(value);
		}
    }

    public int DailyRevive
    {
        get { return DataUtil.GetInt("DailyRevive"); }
        set { DataUtil.SetInt("DailyRevive", value); }
    }

    public int WeixinShareCount
    {
        get { return DataUtil.GetInt("WeixinShareCount"); }
        set { DataUtil.SetInt("WeixinShareCount", value); }
    }

    public int SinaShareCount
    {
        get { return DataUtil.GetInt("SinaShareCount"); }
        set { DataUtil.SetInt("SinaShareCount", value); }
    }

    public string LastPlayDate
    {
        get 
        {
            string res = DataUtil.GetString("LastPlayDate");
            // A missing or empty value falls back to a fixed date string, so callers always get
            // non-empty text.
            return string.IsNullOrEmpty(res) ? "01/10/1970" : res; 
        }
        set { DataUtil.SetString("LastPlayDate", value); }
    }

    #endregion

    #region character
    /// <summary>
    /// The key is built by appending the index, so index 3 reads "CharacterUnlocked3"; an index
    /// that was never set reads as locked.
    /// </summary>
    public bool IsCharacterUnlocked(int _index)
    {
        return DataUtil.GetBool("CharacterUnlocked" + _index);
    }

    public void SetCharacterUnlocked(int _index)
    {
        // characterEvent fires on every call, even when the character was already unlocked,
        // including the call made when Self is first created.
        DataUtil.SetBool("CharacterUnlocked" + _index,true);
		if (characterEvent != null)
			characterEvent.Invoke();
    }

    #endregion

    #region level
    public bool IsLevelUnlocked(int _level)
    {
        return DataUtil.GetBool("LevelUnlocked" + _level);
    }

    public void SetLevelUnlocked(int _level)
    {
        // Like character unlocks, this raises levelEvent on every call, including the one made for
        // level 0 on first access.
        DataUtil.SetBool("LevelUnlocked" + _level, true);
		if (levelEvent != null)
			levelEvent.Invoke();
    }

    /// <summary>
    /// A level with no saved rating reads as 0 stars.
    /// </summary>
    public int GetLevelStar(int _level)
    {
        return DataUtil.GetInt("LevelStar" + _level);
    }

    public void SetLevelStar(int _level, int _star)
    {
        DataUtil.SetInt("LevelStar" + _level, _star);
    }

    public bool IsTreasureCollected(int _level)
    {
        return DataUtil.GetBool("TreasureCollected" + _level);
    }

    public void SetTreasureCollected(int _level)
    {
        DataUtil.SetBool("TreasureCollected" + _level, true);
    }

    #endregion

    #region sound
    /// <summary>
    /// Defaults to 0.5 when nothing is saved or the text doesn't parse.
    /// </summary>
    public float Sensitive
    {
        get { return DataUtil.GetFloat("Sensitive", 0.5f); }
        set { DataUtil.SetFloat("Sensitive", value); }
    }
    /// <summary>
    /// Defaults to full volume 1. Setting it saves first and then passes the new value to
    /// musicEvent subscribers such as AudioManager.
    /// </summary>
    public float MusicVolumn
    {
        get { return DataUtil.GetFloat("MusicVolumn",1); }
        set
        {
            DataUtil.SetFloat("MusicVolumn", value);
			if (musicEvent != null)
				musicEvent.Invoke(value);
        }
    }

    public float EffectVolumn
    {
        get { return DataUtil.GetFloat("EffectVolumn",1); }
        set
        {
            DataUtil.SetFloat("EffectVolumn", value);
			if (effectEvent != null)
				effectEvent.Invoke(value);
        }
    }

    /// <summary>
    /// The argument is the volume that was just stored.
    /// </summary>
    public delegate void SoundHandler(float vol);
	
    /// <summary>
    /// These events are static, so each subscriber has to remove its own handler; AudioManager does
    /// this in OnDestroy.
    /// </summary>
    public static event SoundHandler musicEvent;
    public static event SoundHandler effectEvent;
	
	public static event System.Action<int> languageEvent;
    public static event System.Action characterEvent;
    public static event System.Action levelEvent;
    #endregion

    /// <summary>
    /// Wipes every stored key, including unlocks and volumes, and saves the empty table; the
    /// singleton instance stays in place.
    /// </summary>
    public void clearData()
    {
        DataUtil.ClearData();
    }
}
