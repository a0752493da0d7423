/*
 * Holds the player's saved record: best score, per-level best scores, lifetime history counters
 * and the inventory. Init loads each of them from PlayerPrefs. Every save method writes one key
 * and optionally flushes to disk with PlayerPrefs.Save. Objects are stored as JSON that is
 * encrypted by ValueEncryptManager and then Base64-encoded, and are read back by the reverse
 * steps, so the encryption key must be set before Init or any save. Only the best score is stored
 * as a plain int.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.Security.Cryptography;

/// <summary>
/// Description: Game data for player.
/// </summary>
public class GameData
{
    #region Keys in PlayerPrefs

    public const string KEY_BESTSCORE = "GAMEDATA.BEST_SCORE";

    public const string KEY_INVENTORY = "GAMEDATA.INVENTORY";

    public const string KEY_HISTORY = "GAMEDATA.HISTORY";

    public const string KEY_LEVELSCORE = "GAMEDATA.LEVEL";

    #endregion

    [Serializable]
    public class HistoryData
    {
        /// <summary>
        /// Lifetime totals; Add merges another record's counters into these ones field by field.
        /// </summary>
        public long Coin;
        public long ShadowKiller;
        public long Boss;
        public long Shadow;
        public long Killed;

        public void AddCoin( long v ) { Coin += v; }
        public void AddShadowKiller( long v ) { ShadowKiller += v; }
        public void AddBoss( long v ) { Boss += v; }
        public void AddShadow( long v ) { Shadow += v; }
        public void AddKilled( long v ) { Killed += v; }

        public void Add( HistoryData d )
        {
            AddCoin( d.Coin );
            AddShadowKiller( d.ShadowKiller );
            AddShadow( d.Shadow );
            AddBoss( d.Boss );
            AddKilled( d.Killed );
        }

        public override string ToString()
        {
            return string.Format( "[HistoryData]\n Coin: {0}\n ShadowKiller: {1}\n Boss: {2}\n Shadow: {3}\n Killed: {4}", Coin, ShadowKiller, Boss, Shadow, Killed );
        }
    }

    private HistoryData _history;

    [Serializable]
    public class LevelData
    {
        public int Level;
        public int BestScore;

        /// <summary>
        /// Only a strictly higher score replaces the best; an equal score returns false.
        /// </summary>
        public bool UpdateScore( int score )
        {
            if(this.BestScore < score)
            {
                this.BestScore = score;
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public class Levels
    {
        public List<LevelData> Data = new List<LevelData>();

        public LevelData GetLevel( int level )
        {
            // A miss returns a new LevelData for that level with BestScore 0, which is not added
            // to Data; pass it to UpdateLevel to keep it.
            var d = new LevelData();
            d.Level = level;
            for(int i = 0; i < Data.Count; i++)
            {
                if(Data[i].Level == level)
                {
                    // A hit returns the stored instance itself, so changing its BestScore changes
                    // the record in place, ready for SaveLevel to write.
                    d = Data[i];
                    break;
                }
            }
            return d;
        }

        public void UpdateLevel( int level, LevelData d )
        {
            bool find = false;
            int idx = 0;
            for(idx = 0; idx < Data.Count; idx++)
            {
                if(Data[idx].Level == level)
                {
                    find = true;
                    break;
                }
            }

            //update data if it is exists
            if(find)
            {
                // Replaces the first entry with that level number; d.Level is not checked, so the
                // stored entry takes whatever level d carries.
                Data[idx] = d;
            }
            else
            {
                Data.Add( d );
            }
        }
    }

    /// <summary>
    /// Replaced by loadLevel only when a saved string exists; otherwise it stays the empty list
    /// from the constructor.
    /// </summary>
    private Levels _levelData;

    /// <summary>
    /// Best Score of Riding.
    /// </summary>
    private int _bestScore;

    public HistoryData History { get { return _history; } }

    /// <summary>
    /// Best Score of Riding.
    /// </summary>
    public int BestScore { get { return _bestScore; } set { _bestScore = value; } }

    private InventoryData _inventory;

    public InventoryData Inventory { get { return _inventory; } }

    public LevelData GetLevel( int level )
    {
        return _levelData.GetLevel( level );
    }

    public void UpdateLevelData( int level, LevelData d )
    {
        _levelData.UpdateLevel( level, d );
    }

    private bool loadLevel()
    {
        return this.loadData( KEY_LEVELSCORE, ref _levelData );
    }

    public void SaveLevel( bool saveToDisk )
    {
        this.saveData( KEY_LEVELSCORE, _levelData, saveToDisk );
    }

    public bool UpdateScore( int newScore )
    {
        // E.g. with a best of 120, a score of 150 sets 150, writes the key, flushes to disk and
        // returns true; a score of 120 or less changes nothing and returns false.
        bool isNewRecord = false;
        //update best score
        if(newScore > this.BestScore)
        {
            this.BestScore = newScore;
            isNewRecord = true;
        }
        //save if it has new record
        if(isNewRecord)
        {
            saveBestRecord( true );
        }
        return isNewRecord;
    }

    public GameData(){
        _history = new HistoryData();
        _inventory = new InventoryData();
        _levelData = new Levels();
    }

    public void Init()
    {
        // Must run after the encryption key is set; it overwrites the constructor defaults with
        // whatever is stored.
        load();
    }

    #region Load and Save

    private void load()
    {
        //Load Best Record
        this.BestScore = PlayerPrefs.GetInt( KEY_BESTSCORE, 0 );

        //Load Inventory
        loadInventory();

        loadHistory();

        loadLevel();
    }

    private void saveBestRecord( bool saveToDisk )
    {
        PlayerPrefs.SetInt( KEY_BESTSCORE, this.BestScore );
        if(saveToDisk)
        {
            Save();
        }
    }

    /// <summary>
    /// When the key is missing or empty, outObj is left untouched and the method returns false, so
    /// the caller's default object survives; a malformed string makes the Base64 decoding throw.
    /// </summary>
    private bool loadData<T>( string key, ref T outObj )
    {
        bool isLoaded = false;
        string str = PlayerPrefs.GetString( key, string.Empty );
        if(str.Length > 0)
        {
            outObj = this.Base64StringToObject<T>( str );
            isLoaded = true;
        }
        return isLoaded;
    }

    private void saveData<T>( string key, T obj, bool saveToDisk )
    {
        // PlayerPrefs holds the value in memory, and only Save() writes it out, hence the
        // saveToDisk flag.
        PlayerPrefs.SetString( key, this.ObjectToBase64String( obj ) );
        if(saveToDisk)
        {
            Save();
        }
    }

    private bool loadHistory()
    {
        return this.loadData( KEY_HISTORY, ref _history );
    }

    public void SaveHistory( bool saveToDisk )
    {
        this.saveData( KEY_HISTORY, _history, saveToDisk );
    }

    private void loadInventory()
    {
        string str = PlayerPrefs.GetString( KEY_INVENTORY, string.Empty );
        if(str.Length > 0)
        {
            _inventory = this.Base64StringToObject<InventoryData>( str );
        }
        else
        {
            // First run: nothing is stored yet, so the current inventory, already given a hero in
            // GameApplication.Awake, is written and flushed.
            SaveInventory( true );
        }
    }

    //convert to json string, encrypt it, then to base64 string
    private string ObjectToBase64String<T>( T obj )
    {
        //get json
        string json = JsonUtility.ToJson( obj );

        //encrypt and convert to base64 string
        byte[] data = ValueEncryptManager.ValueToByteArray<string>( json );
        byte[] encryptedData = ValueEncryptManager.Instance.Encrypt( data );
        // Base64 turns the encrypted bytes into text that PlayerPrefs can store as a string.
        return Convert.ToBase64String( encryptedData );
    }

    //convert from base64 string, decrypt it, then from json string
    private T Base64StringToObject<T>( string base64str )
    {
        byte[] encryptedData = Convert.FromBase64String( base64str );
        byte[] data = ValueEncryptManager.Instance.Decrypt( encryptedData );

        string json = ValueEncryptManager.ValueFromByteArray<string>( data );

        // FromJson builds a new object, so a loaded inventory or history replaces the existing
        // instance instead of merging into it.
        return JsonUtility.FromJson<T>( json );
    }

    public void SaveInventory( bool saveToDisk = true )
    {
        PlayerPrefs.SetString( KEY_INVENTORY, this.ObjectToBase64String( _inventory ) );
        if(saveToDisk)
        {
            Save();
        }
    }

    /// <summary>
    /// Gives a new inventory a random starting hero and writes it without flushing, then clears
    /// history; the history save flushes both at once.
    /// </summary>
    public void ResetInventory()
    {
        _inventory = new InventoryData();
        _inventory.Init();
        SaveInventory( false );
        _history = new HistoryData();
        SaveHistory( true );
    }

    /// <summary>
    /// Save all changes to disk.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes the best score, inventory and history in memory and flushes once; level records are
    /// not included and need SaveLevel.
    /// </summary>
    private void saveAll()
    {
        saveBestRecord( false );
        SaveInventory( false );
        SaveHistory( false );
        Save();
    }

    #endregion
}
