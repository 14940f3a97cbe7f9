/*
 * Holds the game's item and level catalogs, filled in the Unity inspector as arrays of
 * serializable entries, and helpers that read and write player progress in PlayerPrefs.
 * GetFishData and GetMaxLevelExp look entries up in those arrays. CheckLevelDone uses
 * GetMaxLevelExp to move surplus EXP into the next LEVEL, and GetScore combines stored totals into
 * one number. Start runs DlaCwaniaczkow once, which wipes stored progress and quits when a flag
 * key is set.
 */
using UnityEngine;
using System;

public class Store : MonoBehaviour
{

    /// <summary>
    /// Indexed by level number: entry n gives the EXP needed to finish level n, and GetMaxLevelExp
    /// reuses the last entry for any higher level.
    /// </summary>
    public Levels[] GameLevels;

    [Serializable]
    public class Levels
    {
        public int Max_Exp = 50;
    }


    /// <summary>
    /// Looked up by Id rather than by position through GetFishData, so entries may be in any order,
    /// but only the first entry with a given Id is ever found.
    /// </summary>
    public FishesData[] GameFish;

    [Serializable]
	public class FishesData
    {
        public int Id;
        public string name_pl;
        public string name_en;
        public Vector2 Weights;
        public Vector2 Scales;
        public Vector2 CastTime;
        public GameObject Model;
        public Sprite Image;
        public string LanguageKey;
        public float exp_factor = 0.1f;
        public float coins_factor = 0.1f;
    }

    public RodsData[] GameRods;

    [Serializable]
    public class RodsData
    {
        public string name_pl;
        public string name_en;
        public int Id;
        public int PriceSilver;
        public int PriceGold;
        public int LevelReg;
        public GameObject Model;
        public Sprite Icon;
        public Material RodMaterial;
        public float RangeTrow = 50;
    }

    public LuresBalts[] GameLures;

    [Serializable]
    public class LuresBalts
    {
        public string name_pl;
        public string name_en;
        public int Id;
        public int PriceSilver;
        public int PriceGold;
        public int LevelReg;
        public float Weight;
        public GameObject Model;
        public int[] FishesID; //jakie ryby chycsz na tę przynętę, pło
        public float fish_weight_percent; //wylowione ryby o określonej wadze, ile szans na zlowienie
        public int quantity = -1;
        public Type type = Type.spinn_type;
        public int Skutecznosc = 1; //szacunkowe określenie skuteczności wabienia ryb (od 1-5)
        public Sprite Icon;

        public Material Texture_balt;

        public string LanguageKey;

        public enum Type
        {
            float_type = 1, //krętki spławikowe i pływające
            spinn_type = 2, //jazgarz rzeczny, woblery, kulomiot

        }
    }

    public Lines[] GameLines;

    [Serializable]
    public class Lines
    {
        public string name_pl;
        public string name_en;
        public int Id;
        public int PriceSilver;
        public int PriceGold;
        public int LevelReg;
        public float Line_strength_max = 0.1f;
        public float diameter = 0.12f;
        public int lenght = 100;
        public Sprite Icon;
        public bool isNew;
    }

    public Hooks[] GameHooks;

    [Serializable]
    public class Hooks
    {
        public string name_pl;
        public string name_en;
        public int Id;
        public int PriceSilver;
        public int PriceGold;
        public int LevelReg;
        public float Hook_strength_max = 0.1f;
        public float size = 12;
        public int quantity = 3;
        public Sprite Icon;
    }

    public Floats[] GameFloats;

    [Serializable]
    public class Floats
    {
        public string name_pl;
        public string name_en;
        public int Id;
        public int PriceSilver;
        public int PriceGold;
        public int LevelReg;
        public GameObject Model;
        public Sprite Icon;
    }

    public Others[] GameOthers;

    [Serializable]
    public class Others
    {
        public int Id = -1;
        public string type;
        public string name_en;
        public string name_pl;
        public string description;
        public Sprite Icon; //ikona używana do wyświetlania w sklepie
        public Sprite ItemImage; //czapka lub druga ikona używana do wyświetlania w innych panelach
        public Sprite Icon_female;

        public int PriceSilver;
        public int PriceGold;
        public int LevelReg;

        public Material cloth_material_male; //tekstura zaaplikowana do ubrania na głowie
        public Material cloth_material_female; //tekstura zaaplikowana do ubrania na głowie
        public GameObject Model;
        public string LanguageKey;
        public bool isNew;
    }

    /// <summary>
    /// Linear search that returns the first fish whose Id matches, or null when none does, so
    /// callers must check for null.
    /// </summary>
    public FishesData GetFishData(int id)
    {
        for (int i = 0; i < GameFish.Length; i++)
        {
            if (GameFish[i].Id == id)
            {
                return GameFish[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Clamps the level to the last configured entry. With five entries, level 9 reads index 4, so
    /// every level past the table shares its cap.
    /// </summary>
    public int GetMaxLevelExp(int level)
    {
        return GameLevels[Mathf.Min(level, GameLevels.Length - 1)].Max_Exp;
    }


    /// <summary>
    /// Score is total fish weight plus fish count, rounded, plus 100 per level and 300 per record.
    /// Example: weight 12.4, 3 fish, level 2 and 1 record give round(15.4) = 15, plus 200 and 300,
    /// for 515. With no stored fish count, the count defaults to 1.
    /// </summary>
    public int GetScore()
    {
        float fish_weight = PlayerPrefs.GetFloat("TOTAL_FISH_WEIGHT", 0);
        return (int)Mathf.Round(fish_weight + PlayerPrefs.GetInt("TOTAL_FISH", 1)) + PlayerPrefs.GetInt("LEVEL", 0) * 100 + PlayerPrefs.GetInt("TOTAL_RECORDS", 0) * 300;
    }

    public void DlaCwaniaczkow()
    {
        // Runs only when this key holds exactly "tak"; any other value, including a missing key,
        // leaves the data untouched.
        if (PlayerPrefs.GetString("ChujCiWdupe", "nie") == "tak")
        {
            PlayerPrefs.SetInt("SILVER_COINS", 0);
            PlayerPrefs.SetInt("GOLD_COINS", 0);
            PlayerPrefs.SetInt("EXP", 0);
            PlayerPrefs.SetInt("TOTAL_RECORDS", 0);
            PlayerPrefs.SetInt("LEVEL", 0);
            PlayerPrefs.SetInt("TOTAL_FISH", 0);
            PlayerPrefs.SetFloat("TOTAL_FISH_WEIGHT", 0);
            PlayerPrefs.SetString("RECORDS", string.Empty);
            // Each inventory key is reset to the single entry "0*-1". This is the same default
            // that StoreBuyPanel.AddItemToPrefs reads when a key is missing, in its ';'-separated
            // list of id*quantity pairs.
            PlayerPrefs.SetString("RODS", "0*-1");
            PlayerPrefs.SetString("LINES", "0*-1");
            PlayerPrefs.SetString("LURES", "0*-1");
            PlayerPrefs.SetString("FLOATS", "0*-1");
            PlayerPrefs.SetString("HOOKS", "0*-1");
            PlayerPrefs.SetString("OTHERS", "0*-1");
            PlayerPrefs.SetInt("NO_ADS", 0);
            if (FindObjectOfType<Analitics>() != null)
                FindObjectOfType<Analitics>().LogSelectOption("ChujCiWDupe z prefsa " + PlayerPrefs.GetString("USER_NAME"), "ChujCiWDupe z prefsa" + PlayerPrefs.GetString("USER_NAME"), "ChujCiWDupe z prefsa " + PlayerPrefs.GetString("USER_NAME"));
            // Quits after writing, so the game restarts from the reset values; in the editor
            // Application.Quit does nothing.
            Application.Quit();
        }
    }

    /// <summary>
    /// Advances at most one level per call: surplus EXP carries over but is not checked against the
    /// next level's cap. Example: level 2 with cap 50 and 70 EXP becomes level 3 with 20 EXP, while
    /// exactly 50 EXP becomes level 3 with 0. Returns true only when a level was gained.
    /// </summary>
    public bool CheckLevelDone()
    {
        int left_exp = 0;
        int Level = PlayerPrefs.GetInt("LEVEL", 0);
        int PlayerExp = PlayerPrefs.GetInt("EXP", 0);
        int MaxExp = GetMaxLevelExp(Level);
        if (PlayerExp > MaxExp)
        {
            left_exp = PlayerExp - MaxExp;
            Level++;
            PlayerPrefs.SetInt("EXP", left_exp);
            PlayerPrefs.SetInt("LEVEL", Level);
            // Every level-up that lands on level 2 or above clears SHARE_FB to 0.
            if (Level > 1)
            {
                PlayerPrefs.SetInt("SHARE_FB", 0);
            }
            if (FindObjectOfType<Analitics>() != null)
                FindObjectOfType<Analitics>().LogSelectOption("Level Completed", "Level Completed", "Current Level " + Level);
            return true;
        }
        else if (PlayerExp == MaxExp)
        {
            Level++;
            PlayerPrefs.SetInt("EXP", 0);
            PlayerPrefs.SetInt("LEVEL", Level);
            if (Level > 1)
            {
                PlayerPrefs.SetInt("SHARE_FB", 0);
            }
            if (FindObjectOfType<Analitics>() != null)
                FindObjectOfType<Analitics>().LogSelectOption("Level Completed", "Level Completed", "Current Level " + Level);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Checks the reset flag once, before the component's first frame.
    /// </summary>
    void Start()
    {
        DlaCwaniaczkow();
    }

    void Update()
    {

    }
}
