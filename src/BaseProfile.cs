/*
 * Keeps the player's saved progress and settings in PlayerPrefs: best result per level, money,
 * gold, score, gun flags, stars per level, the unlocked level count, a first-run flag, and sound
 * and music switches and volumes. Each getter that finds its key missing first writes a default
 * and flushes it, so a read on a fresh install also creates the key. Each setter writes and then
 * calls save. Apart from maxLevels the class has no fields, so every instance reads and writes the
 * same stored data.
 */
using UnityEngine;

public class BaseProfile  {
    
    public int maxLevels = 20;

    /// <summary>
    /// The key is built from MApplication.instance.currentLevel on every access, so the level set
    /// there picks the record. For example, level 3 reads and writes "BestResult3".
    /// </summary>
    public int CurrentLevelBestResult
    {
        get
        {
            if (!PlayerPrefs.HasKey("BestResult" + MApplication.instance.currentLevel))
            {
                PlayerPrefs.SetInt("BestResult" + MApplication.instance.currentLevel, 0);
                save();
            }
            return PlayerPrefs.GetInt("BestResult" + MApplication.instance.currentLevel);
        }
        set
        {
            PlayerPrefs.SetInt("BestResult" + MApplication.instance.currentLevel, value);
            save();
        }
    }

    public int money
    {
        get
        {
            if (!PlayerPrefs.HasKey("money"))
            {
                PlayerPrefs.SetInt("money", 0);
                save();
            }
            return PlayerPrefs.GetInt("money");
        }
        set
        {
            PlayerPrefs.SetInt("money", value);
            save();
        }
    }
    /// <summary>
    /// The gun name itself is the key, with no prefix. A missing "Revolver" defaults to 1 and any
    /// other missing gun to 0.
    /// </summary>
    public int GetGunInfo(string name)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            if (name == "Revolver")
            {
                PlayerPrefs.SetInt(name, 1);
            }
            else
            {
                PlayerPrefs.SetInt(name, 0);
            }
            save();
        }
        return PlayerPrefs.GetInt(name);
    }
    /// <summary>
    /// When the key is missing, the default is written and flushed first and then overwritten, so
    /// the stored result is always value.
    /// </summary>
    public void SetGunInfo(string name, int value)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            if (name == "Revolver")
            {
                PlayerPrefs.SetInt(name, 1);
            }
            else
            {
                PlayerPrefs.SetInt(name, 0);
            }
            save();
        }
        PlayerPrefs.SetInt(name, value);
        save();
    }
    /// <summary>
    /// Stored inverted: 0 means true and 1 means false. A missing key therefore reads as a first
    /// run.
    /// </summary>
    public bool isFirstTime
    {
        get
        {
            if (!PlayerPrefs.HasKey("isFirstTime"))
            {
                PlayerPrefs.SetInt("isFirstTime", 0);
                save();
            }
            return PlayerPrefs.GetInt("isFirstTime") == 0;
        }
        set
        {
            PlayerPrefs.SetInt("isFirstTime", value ? 0 : 1);
            save();
        }
    }
    /// <summary>
    /// Defaults to 1 (on). Only a stored 1 reads as true.
    /// </summary>
    public bool isSound
	{
		get {
            if (!PlayerPrefs.HasKey("isSound"))
            {
                PlayerPrefs.SetInt("isSound", 1);
				save();
			}
			return PlayerPrefs.GetInt("isSound") == 1;
		}
		set {
			PlayerPrefs.SetInt("isSound", value?1:0);
			save();
		}
	}

	public bool isMusic
	{
		get {
            if (!PlayerPrefs.HasKey("isMusic"))
            {
                PlayerPrefs.SetInt("isMusic", 1);
				save();
			}
			return PlayerPrefs.GetInt("isMusic") == 1;
		}
		set {
			PlayerPrefs.SetInt("isMusic", value?1:0);
			save();
		}
	}

    /// <summary>
    /// Defaults to full volume 1 when absent.
    /// </summary>
    public float soundVolume
    {
        get
        {
            if (!PlayerPrefs.HasKey("soundVolume"))
            {
                PlayerPrefs.SetFloat("soundVolume", 1);
                save();
            }
            return PlayerPrefs.GetFloat("soundVolume");
        }
        set
        {
            PlayerPrefs.SetFloat("soundVolume", value);
            save();
        }
    }

    public float musicVolume
    {
        get
        {
            if (!PlayerPrefs.HasKey("musicVolume"))
            {
                PlayerPrefs.SetFloat("musicVolume", 1);
                save();
            }
            return PlayerPrefs.GetFloat("musicVolume");
        }
        set
        {
            PlayerPrefs.SetFloat("musicVolume", value);
            save();
        }
    }

	public int score
	{
		get
		{
			if (!PlayerPrefs.HasKey("score"))
			{
				PlayerPrefs.SetInt("score", 0);
				save();
			}
			return PlayerPrefs.GetInt("score");
		}
		set
		{
			PlayerPrefs.SetInt("score", value);
			save();
		}
	}

	public int gold
	{
		get
		{
			if (!PlayerPrefs.HasKey("gold"))
			{
				PlayerPrefs.SetInt("gold", 0);
				save();
			}
			return PlayerPrefs.GetInt("gold");
		}
		set
		{
			PlayerPrefs.SetInt("gold", value);
			save();
        }
    }

    /// <summary>
    /// The key is "level" plus the id, which Levels passes zero-based, so level id 0 reads
    /// "level0". A missing entry is created as 0 stars.
    /// </summary>
    public int getStars(int id)
    {
        if (!PlayerPrefs.HasKey("level" + id))
        {
            PlayerPrefs.SetInt("level" + id, 0);
            save();
        }
        return PlayerPrefs.GetInt("level" + id);
    }

    public void setStars(int id, int value)
    {
        PlayerPrefs.SetInt("level" + id, value);
        save();
    }

    /// <summary>
    /// Holds the count of unlocked levels, starting at 1 so that index 0 is always open. The setter
    /// stores value + 1 only when value is at least the current count, so it never lowers it. For
    /// example, with 3 stored, setting 3 stores 4 and setting 1 leaves 3.
    /// </summary>
    public int levels
    {
        get
        {
            if (!PlayerPrefs.HasKey("maxLevel"))
            {
                PlayerPrefs.SetInt("maxLevel", 1);
                save();
            }
            return PlayerPrefs.GetInt("maxLevel");
        }
        set
        {
            if (!PlayerPrefs.HasKey("maxLevel") || levels <= value)
            {
                Debug.Log("save");
                PlayerPrefs.SetInt("maxLevel", value + 1);
                save();
            }
        }
    }

	/// <summary>
	/// Flushes PlayerPrefs to disk. It runs after every write above, so each set costs a save.
	/// </summary>
	public void save() {
		PlayerPrefs.Save();
	}


}
