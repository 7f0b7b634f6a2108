/*
 * Holds the player's currencies, daily counters, stat points and gold bonuses in one singleton and
 * persists them through PlayerPrefs, together with placed towers and the unit and material
 * inventories. InitDataManager runs LoadPlayerData, which reads the scalar keys first and then
 * rebuilds towers and inventories through TowerManager and the UI windows. SavePlayerData writes
 * the same keys on pause and on quit, and MyGold, MyGem and StartGame also write their key on
 * every set. Composite values are stored as underscore-joined strings that the matching Load
 * method reads by index, so a save and its load must change together. ResetData wipes every key,
 * writes defaults back and quits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : Singleton<PlayerData> {

    #region --- private ---
    private int _dayGemCnt;
    private int _dayRaidCnt;
    /// <summary>
    /// Starts at 25 and keeps that value when LoadPlayerData finds no saved "_myDayAdCnt" key;
    /// ResetData sets it to 0.
    /// </summary>
    private int _myDayAdCnt = 25;
    /// <summary>
    /// Element stat points, saved together under "MyStatus_Ele" by SaveStatus in the order Fire,
    /// Water, Leaf, Light, Dark, Non.
    /// </summary>
    private int _myStatEleFire, _myStatEleWater, _myStatEleLeaf, _myStatEleLight, _myStatEleDark, _myStatEleNon;
    /// <summary>
    /// These and the line below are saved together under "MyStatus_Stat", but in the order
    /// SaveStatus writes them, not the order declared here.
    /// </summary>
    private int _myStatDmg, _myStatSpd, _myStatRange, _myStatCriPer, _myStatCriDmg;
    private int _myPlusGold, _myPlusRepeatCnt, _myPlusHp, _myPlusEnergy, _myPlusInventoryCnt, _myGemDmg, _myGemCriDmg;
    /// <summary>
    /// Gold bonuses by source key. SetAmountGold and DeleteAmountGold edit it and FixedGoldAmount
    /// sums it. Nothing here saves it, so it starts empty each run.
    /// </summary>
    private Dictionary<string, float> _amountGold = new Dictionary<string, float>();
    private float _fixedGoldAmount;
    /// <summary>
    /// The MyGold setter keeps this at or below 10,000,000,000,000, but LoadPlayerData assigns it
    /// straight from PlayerPrefs without that cap.
    /// </summary>
    private ulong _myGold;
    private int _myGem;
    private int _startgame;
    private int _myEnergy;
    private string _myEnergyChargeTime = string.Empty;
    /// <summary>
    /// Read back from "_logoutTime" on load, but SavePlayerData writes TimeManager's current time
    /// rather than this field.
    /// </summary>
    private string _logoutTime = string.Empty;
    /// <summary>
    /// Saved under the key "_myCurrnetStageNumber" with this exact spelling, so renaming the key
    /// would stop earlier saves from loading.
    /// </summary>
    private int _myCurrnetStageNumber;

    #endregion
    #region --- get & set ---
    public int MyDayGemCnt
    {
        get { return _dayGemCnt; }
        set { _dayGemCnt = value; }
    }

    public int MyDayAdCnt
    {
        get { return _myDayAdCnt; }
        set { _myDayAdCnt = value; }
    }
    
    public int MyDayRaidCnt
    {
        get { return _dayRaidCnt; }
        set { _dayRaidCnt = value; }
    }


    public int MyPlusGold
    {
        get { return _myPlusGold; }
        set { _myPlusGold = value; }
    }

    public int MyPlusRepeatCnt
    {
        get { return _myPlusRepeatCnt; }
        set { _myPlusRepeatCnt = value; }
    }

    public int MyPlusHp
    {
        get { return _myPlusHp; }
        set { _myPlusHp = value; }
    }

    public int MyPlusEnergy
    {
        get { return _myPlusEnergy; }
        set { _myPlusEnergy = value; }
    }

    public int MyPlusInventoryCnt
    {
        get { return _myPlusInventoryCnt; }
        set { _myPlusInventoryCnt = value; }
    }

    public int MyGemDmg
    {
        get { return _myGemDmg; }
        set { _myGemDmg = value; }
    }

    public int MyGemCriDmg
    {
        get { return _myGemCriDmg; }
        set { _myGemCriDmg = value; }
    }

    public float FixedGoldAmount
    {
        get
        {
            // Recomputed on every read as MyPlusGold plus every bonus entry, capped at 300. For
            // example, MyPlusGold 20 with entries 50 and 30 gives 100, and MyPlusGold 200 with an
            // entry of 150 gives 300.
            float sum = 0;
            foreach ( KeyValuePair<string, float> pair in _amountGold )
            {
                sum += pair.Value;
            }
            _fixedGoldAmount = MyPlusGold + sum;
            if ( _fixedGoldAmount > 300 )
                _fixedGoldAmount = 300;

            return _fixedGoldAmount;
        }

        set
        {
            // Stores the value, but the getter overwrites _fixedGoldAmount with the recomputed sum
            // on the next read.
            _fixedGoldAmount = value;
        }
    }

    /// <summary>
    /// With overlap false a repeated key accumulates, so "a" at 10 plus 5 becomes 15. With overlap
    /// true the new value replaces it, so 10 then 5 becomes 5. A new key is added either way, and
    /// the "MyGold" display is refreshed afterwards.
    /// </summary>
    public void SetAmountGold( string str, float value, bool overlap = false )
    {
        if ( overlap == false )
        {
            if ( _amountGold.ContainsKey( str ) == false )
            {
                _amountGold.Add( str, value );
            }

            else
            {
                _amountGold[str] += value;
            }
        }

        else
        {
            if ( _amountGold.ContainsKey( str ) == false )
            {
                _amountGold.Add( str, value );
            }
            else
            {
                _amountGold[str] = value;
            }
        }
        Singleton<UIManager>.Instance.ExportUI( "MyGold" ).GetComponent<CurrentGoldUI>().UpdateGold();
    }

    /// <summary>
    /// With overlap false the value is subtracted and the entry is dropped once it reaches 0 or
    /// less: 15 minus 10 leaves 5, and subtracting 5 more removes it. With overlap true the entry
    /// is removed whatever value is passed. An absent key changes nothing, but the display is still
    /// refreshed.
    /// </summary>
    public void DeleteAmountGold( string str, float value, bool overlap = false )
    {
        if ( overlap == false )
        {
            if ( _amountGold.ContainsKey( str ) == true )
            {
                _amountGold[str] -= value;

                if ( _amountGold[str] <= 0 )
                {
                    _amountGold.Remove( str );
                }
            }
        }
        else
        {
            if ( _amountGold.ContainsKey( str ) == true )
            {
                _amountGold.Remove( str );
            }
        }
        Singleton<UIManager>.Instance.ExportUI( "MyGold" ).GetComponent<CurrentGoldUI>().UpdateGold();
    }

    public int StartGame
    {
        get { return _startgame; }
        set
        {
            _startgame = value;
            // Written to PlayerPrefs at once. SavePlayerData also writes this key and
            // LoadPlayerData reads it back.
            PlayerPrefs.SetInt( "_startgame", _startgame );
        }
    }

    public int MyEnergy
    {
        get { return _myEnergy; }
        set { _myEnergy = value; }
    }

    public string MyEnergyChargeTime
    {
        get { return _myEnergyChargeTime; }
        set { _myEnergyChargeTime = value; }
    }

    public string LogoutTime
    {
        get { return _logoutTime; }
        set { _logoutTime = value; }
    }



    public int MyStatEleFire
    {
        get { return _myStatEleFire; }
        set { _myStatEleFire = value; }
    }

    public int MyStatEleWater
    {
        get { return _myStatEleWater; }
        set { _myStatEleWater = value; }
    }

    public int MyStatEleLeaf
    {
        get { return _myStatEleLeaf; }
        set { _myStatEleLeaf = value; }
    }

    public int MyStatEleLight
    {
        get { return _myStatEleLight; }
        set { _myStatEleLight = value; }
    }

    public int MyStatEleDark
    {
        get { return _myStatEleDark; }
        set { _myStatEleDark = value; }
    }

    public int MyStatEleNon
    {
        get { return _myStatEleNon; }
        set { _myStatEleNon = value; }
    }


    public int MyStatDmg
    {
        get { return _myStatDmg; }
        set { _myStatDmg = value; }
    }

    public int MyStatSpd
    {
        get { return _myStatSpd; }
        set { _myStatSpd = value; }
    }

    public int MyStatRange
    {
        get { return _myStatRange; }
        set { _myStatRange = value; }
    }

    public int MyStatCriPer
    {
        get { return _myStatCriPer; }
        set { _myStatCriPer = value; }
    }

    public int MyStatCriDmg
    {
        get { return _myStatCriDmg; }
        set { _myStatCriDmg = value; }
    }




    /// <summary>
    /// Caps gold at 10,000,000,000,000. The value is saved under "_myGold", the key SavePlayerData
    /// writes and LoadPlayerData reads.
    /// </summary>
    public ulong MyGold
    {
        get { return _myGold; }
        set
        {
            _myGold = value;
            if ( _myGold > 10000000000000 )
                _myGold = 10000000000000;
            // The F0 format writes plain digits with no decimal part, which ulong.Parse in
            // LoadPlayerData can read back.
            PlayerPrefs.SetString( "_myGold", _myGold.ToString( "F0" ) );
        }
    }

    /// <summary>
    /// Saved under "_myGem", the key SavePlayerData writes and LoadPlayerData reads.
    /// </summary>
    public int MyGem
    {
        get { return _myGem; }
        set
        {
            _myGem = value;
            PlayerPrefs.SetString( "_myGem", _myGem.ToString( "F0" ) );
        }
    }
    
    public int MyCurrentStageNumber
    {
        get { return _myCurrnetStageNumber; }
        set { _myCurrnetStageNumber = value; }
    }
    #endregion
    #region --- Save and load ---
    public void SaveStatus()
    {
        PlayerPrefs.DeleteKey( "MyStatus_Stat" );
        // Writes twelve values in this order: Dmg, Spd, Range, CriPer, CriDmg, PlusGold, PlusHp,
        // PlusEnergy, PlusRepeatCnt, GemDmg, GemCriDmg, PlusInventoryCnt. LoadStatus reads them
        // back by these indices.
        PlayerPrefs.SetString( "MyStatus_Stat",
            _myStatDmg.ToString() + "_" +
            _myStatSpd.ToString() + "_" +
            _myStatRange.ToString() + "_" +
            _myStatCriPer.ToString() + "_" +
            _myStatCriDmg.ToString() + "_" +
            _myPlusGold + "_" + _myPlusHp + "_" + _myPlusEnergy + "_" + _myPlusRepeatCnt + "_" + _myGemDmg + "_" + _myGemCriDmg + "_" + _myPlusInventoryCnt
            );

        PlayerPrefs.DeleteKey( "MyStatus_Ele" );
        PlayerPrefs.SetString( "MyStatus_Ele",
            _myStatEleFire.ToString() + "_" + _myStatEleWater.ToString() + "_" + _myStatEleLeaf.ToString() + "_"
            + _myStatEleLight.ToString() + "_" + _myStatEleDark.ToString() + "_" + _myStatEleNon.ToString()
            );
    }

    public void LoadStatus()
    {
        // Without a saved key the fields keep their current values. A stored string with fewer
        // than twelve pieces, or with a non-numeric piece, makes the indexing or int.Parse throw
        // part-way through.
        if ( PlayerPrefs.HasKey( "MyStatus_Stat" ) )
        {
            string[] str = PlayerPrefs.GetString( "MyStatus_Stat" ).Split( '_' );

            _myStatDmg = int.Parse( str[0] );
            _myStatSpd = int.Parse( str[1] );
            _myStatRange = int.Parse( str[2] );
            _myStatCriPer = int.Parse( str[3] );
            _myStatCriDmg = int.Parse( str[4] );
            _myPlusGold = int.Parse( str[5] );
            _myPlusHp = int.Parse( str[6] );
            _myPlusEnergy = int.Parse( str[7] );
            _myPlusRepeatCnt = int.Parse( str[8] );
            _myGemDmg = int.Parse( str[9] );
            _myGemCriDmg = int.Parse( str[10] );
            _myPlusInventoryCnt = int.Parse( str[11] );
        }

        if ( PlayerPrefs.HasKey( "MyStatus_Ele" ) )
        {
            string[] str = PlayerPrefs.GetString( "MyStatus_Ele" ).Split( '_' );

            _myStatEleFire = int.Parse( str[0] );
            _myStatEleWater = int.Parse( str[1] );
            _myStatEleLeaf = int.Parse( str[2] );
            _myStatEleLight = int.Parse( str[3] );
            _myStatEleDark = int.Parse( str[4] );
            _myStatEleNon = int.Parse( str[5] );
        }
    }

    /// <summary>
    /// Keys everything by the place's GameObject name. The main key holds
    /// "TowerNumber_EnchantCnt_ClassName_AwakenCnt", name+"Poten" holds the potential serials,
    /// name+"ItemSlot"+index holds each rune, and name+"ItemSlotCnt" holds the rune count.
    /// LoadTower reads the same keys.
    /// </summary>
    public void SaveTower( List<TowerPlace> tpList )
    {
        BaseTower tempTower = null;
        // The main key of every place is removed first, so a place that no longer has a tower has
        // no entry and LoadTower skips it.
        for ( int i = 0; i < tpList.Count; i++ )
        {
            PlayerPrefs.DeleteKey( tpList[i].name );
        }

        for ( int i = 0; i < tpList.Count; i++ )
        {
            if ( tpList[i].MyTower != null )
            {
                tempTower = tpList[i].MyTower.GetComponent< BaseTower >();
                string str = tempTower.TowerNumber.ToString() + "_" + tempTower.Ability.EnchantCnt.ToString() + "_" + tempTower.GetClassName() + "_"
                    + tempTower.Ability.AwakenCnt;
                PlayerPrefs.SetString( tpList[i].name, str );

                // poten
                str = string.Empty;
                // Each serial is followed by an underscore, so potentials 3 and 7 give "3_7_";
                // LoadTower depends on that trailing empty piece.
                for ( int j = 0; j < tempTower.Ability.GetPotenList().Count; j++ )
                {
                    str += tempTower.Ability.GetPotenList()[j].SerialNumber.ToString() + "_";
                }
                PlayerPrefs.SetString( tpList[i].name + "Poten", str );
                
                // item
                for ( int j = 0; j < tempTower.Ability.ItemList.Count; j++ )
                {
                    str = string.Empty;
                    // Stored as "SpriteName_EnchantCnt". LoadTower splits it and joins the first
                    // two pieces back together as the name.
                    str = tempTower.Ability.ItemList[j].SpriteName + "_" + tempTower.Ability.ItemList[j].EnchantCnt;
                    PlayerPrefs.SetString( tpList[i].name + "ItemSlot" + j, str );
                }
                PlayerPrefs.SetInt( tpList[i].name + "ItemSlotCnt", tempTower.Ability.ItemList.Count );
            }    
        }
    }

    public void LoadTower( List<TowerPlace> tpList )
    {
        for ( int i = 0; i < tpList.Count; i++ )
        {
            if ( PlayerPrefs.HasKey( tpList[i].name ) )
            {
                string[] str = PlayerPrefs.GetString( tpList[i].name ).Split( '_' );

                // A three-piece string is loaded with awaken count 0 and a four-piece string with
                // its stored count; any other piece count adds no tower.
                if ( str.Length == 3 )
                    Singleton<TowerManager>.Instance.AddTower( tpList[i].gameObject, int.Parse( str[0] ), int.Parse( str[1] ), str[2], 0 );
                else if ( str.Length == 4 )
                    Singleton<TowerManager>.Instance.AddTower( tpList[i].gameObject, int.Parse( str[0] ), int.Parse( str[1] ), str[2], int.Parse( str[3] ) );

                // Splitting "3_7_" gives "3", "7" and an empty piece, so the loop stops one short.
                // A missing key reads as an empty string, which splits into one empty piece and
                // runs no iterations.
                str = PlayerPrefs.GetString( tpList[i].name + "Poten" ).Split( '_' );
                for ( int j = 0; j < str.Length - 1; j++ )
                {
                    // Potentials and runes are attached to tpList[i].MyTower, which is read after
                    // the AddTower call above.
                    tpList[i].MyTower.GetComponent< BaseTower >().Ability.CreatePoten( int.Parse( str[j] ), false );
                }

                int itemSlotCnt = 0;
                if ( PlayerPrefs.HasKey( tpList[i].name + "ItemSlotCnt" ) )
                {
                    itemSlotCnt = PlayerPrefs.GetInt( tpList[i].name + "ItemSlotCnt" );
                }

                for ( int k = 0; k < itemSlotCnt; k++ )
                {
                    str = PlayerPrefs.GetString( tpList[i].name + "ItemSlot" + k ).Split( '_' );
                    tpList[i].MyTower.GetComponent< BaseTower >().Ability.CreateRune();
                    // The saved rune string splits into three pieces when the sprite name contains
                    // exactly one underscore: "X_1_2" becomes the name "X_1" with enchant count 2.
                    tpList[i].MyTower.GetComponent< BaseTower >().Ability.SetRune( str[0] + "_" + str[1], int.Parse( str[2] ), false );
                }
            }
        }
    }
    
    public void SaveMaterialInventory()
    {
        // Reads the item list from the "MaterialInventoryWindow" UI, so that UI must be available
        // through UIManager when saving.
        List<MaterialInventoryItem> tempList = Singleton<UIManager>.Instance.ExportUI( "MaterialInventoryWindow" ).GetComponent< MaterialInventoryWindow >().ItemList;

        // Each slot is written as "MatInvSlot"+index holding "SerialNumber_ItemCnt". Slots above
        // the new count are not deleted, but LoadMaterialInventory reads only up to the stored
        // count.
        PlayerPrefs.SetInt( "MaterialInventoryCnt", tempList.Count );
        for ( int i = 0; i < tempList.Count; i++ )
        {
            string str = tempList[i].Item.SerialNumber + "_" + tempList[i].Item.ItemCnt;
            PlayerPrefs.SetString( "MatInvSlot" + i.ToString(), str );
        }
    }

    public void LoadMaterialInventory()
    {
        int inventoryCnt = 0;
        if ( PlayerPrefs.HasKey( "MaterialInventoryCnt" ) == true )
        {
            inventoryCnt = PlayerPrefs.GetInt( "MaterialInventoryCnt" );
        }

        else
        {
            // Without a saved count nothing is loaded and the window keeps its current items.
            return;
        }

        List<MaterialInventoryItem> tempList = Singleton<UIManager>.Instance.ExportUI( "MaterialInventoryWindow" ).GetComponent< MaterialInventoryWindow >().ItemList;
        for ( int i = 0; i < inventoryCnt; i++ )
        {
            string[] str = PlayerPrefs.GetString( "MatInvSlot" + i.ToString() ).Split( '_' );

            MaterialItem materialItem;

            // Instantiates the prefab "MaterialItem/MaterialItem"+serial from Resources and gives
            // it to the window with the saved count. Because int.Parse runs before the path is
            // built, a stored "05" becomes 5.
            materialItem = ( Instantiate( Resources.Load( "MaterialItem/MaterialItem" + int.Parse( str[0] ) ) ) as GameObject ).GetComponent< MaterialItem >();

            Singleton<UIManager>.Instance.ExportUI( "MaterialInventoryWindow" ).GetComponent< MaterialInventoryWindow >().AddItem( materialItem, int.Parse( str[1] ), false );
        }
    }

    /// <summary>
    /// Uses the same tower string layout as SaveTower. The keys are "UnitInvSlot"+index,
    /// "UnitInvSlotPoten"+index, "UnitInvSlot"+index+"ItemSlot"+j and
    /// "UnitInvSlot"+index+"ItemSlotCnt".
    /// </summary>
    public void SaveUnitInventory()
    {
        List<UnitInventoryItem> tempList = Singleton<UIManager>.Instance.ExportUI( "UnitInventory" ).GetComponent< UnitInventory >().ItemList;

        PlayerPrefs.SetInt( "UnitInventoryCnt", tempList.Count );
        for ( int i = 0; i < tempList.Count; i++ )
        {
            string str = tempList[i].BaseObj.TowerNumber.ToString() + "_" + tempList[i].BaseObj.Ability.EnchantCnt.ToString() + "_"
                    + tempList[i].BaseObj.GetClassName() + "_" + tempList[i].BaseObj.Ability.AwakenCnt;
            PlayerPrefs.SetString( "UnitInvSlot" + i.ToString(), str );

            // poten
            str = string.Empty;
            for ( int j = 0; j < tempList[i].BaseObj.Ability.GetPotenList().Count; j++ )
            {
                str += tempList[i].BaseObj.Ability.GetPotenList()[j].SerialNumber.ToString() + "_";
            }

            // An empty potential list deletes the key instead of storing an empty string, so the
            // HasKey check in LoadUnitInventory skips that slot.
            if ( str != string.Empty )
            {
                PlayerPrefs.SetString( "UnitInvSlotPoten" + i.ToString(), str );
            }
            else
            {
                PlayerPrefs.DeleteKey( "UnitInvSlotPoten" + i.ToString() );
            }

            // item
            for ( int j = 0; j < tempList[i].BaseObj.Ability.ItemList.Count; j++ )
            {
                str = string.Empty;
                str += tempList[i].BaseObj.Ability.ItemList[j].SpriteName + "_" + tempList[i].BaseObj.Ability.ItemList[j].EnchantCnt;
                PlayerPrefs.SetString( "UnitInvSlot" + i + "ItemSlot" + j, str );
            }
            PlayerPrefs.SetInt( "UnitInvSlot" + i + "ItemSlotCnt", tempList[i].BaseObj.Ability.ItemList.Count );
        }    
    }

    public void LoadUnitInventory()
    {
        int inventoryCnt = 0;
        if ( PlayerPrefs.HasKey( "UnitInventoryCnt" ) == true )
        {
            // A missing count leaves 0 and the loop below runs no times.
            inventoryCnt = PlayerPrefs.GetInt( "UnitInventoryCnt" );
        }

        List<UnitInventoryItem> tempList = Singleton<UIManager>.Instance.ExportUI( "UnitInventory" ).GetComponent< UnitInventory >().ItemList;
        for ( int i = 0; i < inventoryCnt; i++ )
        {
            string[] str = PlayerPrefs.GetString( "UnitInvSlot" + i.ToString() ).Split( '_' );

            BaseTower baseTower = null;
            // baseTower is set only for a three- or four-piece string; the potential and rune
            // steps below use it.
            if ( str.Length == 3 )
                baseTower = Singleton<UIManager>.Instance.ExportUI( "UnitInventory" ).GetComponent< UnitInventory >().AddItem( int.Parse( str[0] ), int.Parse( str[1] ), str[2], 0 );
            else if ( str.Length == 4 )
                baseTower = Singleton<UIManager>.Instance.ExportUI( "UnitInventory" ).GetComponent< UnitInventory >().AddItem( int.Parse( str[0] ), int.Parse( str[1] ), str[2], int.Parse( str[3] ) );

            if ( PlayerPrefs.HasKey( "UnitInvSlotPoten" + i.ToString() ) == true )
            {
                str = PlayerPrefs.GetString( "UnitInvSlotPoten" + i.ToString() ).Split( '_' );
                for ( int j = 0; j < str.Length - 1; j++ )
                {
                    // Reads the same trailing-underscore format as tower potentials, but creates
                    // each potential with true where LoadTower passes false.
                    baseTower.Ability.CreatePoten( int.Parse( str[j] ), true );
                }
            }

            int itemSlotCnt = 0;
            if ( PlayerPrefs.HasKey( "UnitInvSlot" + i + "ItemSlotCnt" ) == true )
            {
                itemSlotCnt = PlayerPrefs.GetInt( "UnitInvSlot" + i + "ItemSlotCnt" );
            }
            for ( int k = 0; k < itemSlotCnt; k++ )
            {
                str = PlayerPrefs.GetString( "UnitInvSlot" + i + "ItemSlot" + k ).Split( '_' );
                baseTower.Ability.CreateRune();
                baseTower.Ability.SetRune( str[0] + "_" + str[1], int.Parse( str[2] ), true );
            }
        }
    }
    
    /// <summary>
    /// Runs on pause and on quit. Its last step, GameOption.SaveSetting, calls PlayerPrefs.Save.
    /// </summary>
    public void SavePlayerData()
    {
        // Gold and gem are written again even though their setters already save, so values
        // assigned directly to the fields, as LoadPlayerData and ResetData do, are persisted too.
        PlayerPrefs.SetString( "_myGold", _myGold.ToString( "F0" ) );
        PlayerPrefs.SetString( "_myGem", _myGem.ToString( "F0" ) );
        PlayerPrefs.SetInt( "_myCurrnetStageNumber", _myCurrnetStageNumber );
        // Stores TimeManager's current time, not the _logoutTime field.
        PlayerPrefs.SetString( "_logoutTime", Singleton<TimeManager>.Instance.Time.ToString() );
        PlayerPrefs.SetInt( "_startgame", _startgame );

        PlayerPrefs.SetInt( "_dayRaidCnt", _dayRaidCnt );
        PlayerPrefs.SetInt( "_dayGemCnt", _dayGemCnt );
        PlayerPrefs.SetInt( "_myDayAdCnt", _myDayAdCnt );

        // Tower place
        SaveTower( Singleton<TowerManager>.Instance.GetTPList() );
        SaveUnitInventory();
        SaveMaterialInventory();
        SaveStatus();

        Singleton<QuestManager>.Instance.SaveQuestInfo();

        // The remaining time from AdManager is saved as a string; LoadPlayerData does not read
        // this key.
        PlayerPrefs.SetString( "RewardedAdTime", Singleton<AdManager>.Instance.RemainTime.ToString() );

        Singleton<UIManager>.Instance.ExportUI( "Option Window" ).GetComponent< GameOption >().SaveSetting();
    }
    
    public void LoadPlayerData()
    {
        // Stats load first. Every scalar key that is missing leaves its field at its current
        // value, so for example _myDayAdCnt stays 25 on a first run.
        LoadStatus();

        if ( PlayerPrefs.HasKey( "_dayGemCnt" ) == true )
        {
            _dayGemCnt = PlayerPrefs.GetInt( "_dayGemCnt" );
        }
        if ( PlayerPrefs.HasKey( "_dayRaidCnt" ) == true )
        {
            _dayRaidCnt = PlayerPrefs.GetInt( "_dayRaidCnt" );
        }
        if ( PlayerPrefs.HasKey( "_myDayAdCnt" ) == true )
        {
            _myDayAdCnt = PlayerPrefs.GetInt( "_myDayAdCnt" );
        }
        if ( PlayerPrefs.HasKey( "_startgame" ) == true )
        {
            _startgame = PlayerPrefs.GetInt( "_startgame" );
        }


        if ( PlayerPrefs.HasKey( "_myGold" ) == true )
        {
            // Parsed without the 10,000,000,000,000 cap that the MyGold setter applies; a
            // non-numeric string makes ulong.Parse throw.
            _myGold = ulong.Parse( PlayerPrefs.GetString( "_myGold" ) );
            Singleton<UIManager>.Instance.ExportUI( "GoldUI" ).GetComponent< CurrentGoldUI >().UpdateGold();
        }
        
        if ( PlayerPrefs.HasKey( "_myGem" ) == true )
        {
            _myGem = int.Parse( PlayerPrefs.GetString( "_myGem" ) );
            Singleton<UIManager>.Instance.ExportUI( "GemUI" ).GetComponent< CurrentGemUI >().UpdateGem();
        }

        if ( PlayerPrefs.HasKey( "_logoutTime" ) == true )
        {
            _logoutTime = PlayerPrefs.GetString( "_logoutTime" );
        }

        if ( PlayerPrefs.HasKey( "_myCurrnetStageNumber" ) == true )
        {
            _myCurrnetStageNumber = PlayerPrefs.GetInt( "_myCurrnetStageNumber" );
        }

        // Towers and inventories are rebuilt only after the scalar fields, and StatusWindow is
        // refreshed last so it is built from the loaded stats.
        LoadTower( Singleton<TowerManager>.Instance.GetTPList() );
        LoadUnitInventory();
        LoadMaterialInventory();

        Singleton<QuestManager>.Instance.LoadQuestInfo();

        Singleton<UIManager>.Instance.ExportUI( "Option Window" ).GetComponent< GameOption >().LoadSetting();
        Singleton<UIManager>.Instance.ExportUI( "StatusWindow" ).GetComponent< StatusWindow >().UpdateStatusWindow();
    }
    // Save end

    public void ResetData()
    {
        // Clears the towers and inventories in the scene before DeleteAll, so the scene matches
        // the wiped save.
        Singleton<TowerManager>.Instance.ResetTower();
        Singleton<UIManager>.Instance.ExportUI( "UnitInventory" ).GetComponent< UnitInventory >().ClearItem();
        Singleton<UIManager>.Instance.ExportUI( "MaterialInventoryWindow" ).GetComponent< MaterialInventoryWindow >().ClearItem();

        // Removes every PlayerPrefs key; the lines below write back only the defaults shown.
        PlayerPrefs.DeleteAll();

        // The chained assignment sets both fields and count to 0.
        int count = _dayRaidCnt = _myDayAdCnt = 0;
        PlayerPrefs.SetInt( "_dayRaidCnt", count );
        PlayerPrefs.SetInt( "_myDayAdCnt", count );

        ulong gold = _myGold = 0;
        PlayerPrefs.SetString( "_myGold", gold.ToString() );
        int gem = _myGem = 0;
        PlayerPrefs.SetString( "_myGem", gem.ToString() );

        Singleton<UIManager>.Instance.ExportUI( "GoldUI" ).GetComponent< CurrentGoldUI >().UpdateGold();
        Singleton<UIManager>.Instance.ExportUI( "GemUI" ).GetComponent< CurrentGemUI >().UpdateGem();

        PlayerPrefs.SetString( "_logoutTime", _logoutTime = string.Empty );
        PlayerPrefs.SetInt( "_startgame", _startgame = 0 );
        // The stage number restarts at 4, not 0.
        PlayerPrefs.SetInt( "_myCurrnetStageNumber", _myCurrnetStageNumber = 4 );

        Singleton<QuestManager>.Instance.ClearQuestInfo();

        PlayerPrefs.SetString( "RewardedAdTime", string.Empty );
        // Twelve zeros, matching the twelve pieces LoadStatus reads; the element string below has
        // six.
        PlayerPrefs.SetString( "MyStatus_Stat", "0_0_0_0_0_0_0_0_0_0_0_0" );
        _myStatDmg = 0;
        _myStatSpd = 0;
        _myStatRange = 0;
        _myStatCriPer = 0;
        _myStatCriDmg = 0;
        _myPlusGold = 0;
        _myPlusHp = 0;
        _myPlusEnergy = 0;
        _myPlusRepeatCnt = 0;
        _myGemDmg = 0;
        _myGemCriDmg = 0;
        _myPlusInventoryCnt = 0;

        PlayerPrefs.SetString( "MyStatus_Ele", "0_0_0_0_0_0" );
        _myStatEleFire = 0;
        _myStatEleWater = 0;
        _myStatEleLeaf = 0;
        _myStatEleLight = 0;
        _myStatEleDark = 0;
        _myStatEleNon = 0;

        // Saved explicitly before Application.Quit, so the reset persists.
        PlayerPrefs.Save();
        Application.Quit();
    }

    /// <summary>
    /// Loads all saved data first, so the store window's text is built after the load.
    /// </summary>
    public void InitDataManager()
    {
        LoadPlayerData();
        Singleton<UIManager>.Instance.ExportUI( "StoreWindow" ).GetComponent< StoreWindow >().UpdateText();
    }

    #endregion

    /// <summary>
    /// Saves only when the app is paused; resuming does nothing.
    /// </summary>
    void OnApplicationPause( bool pause )
    {
        if ( pause == true )
        {
            SavePlayerData();
        }

        else
        {

        }
    }

    /// <summary>
    /// Also saves when the app quits.
    /// </summary>
    void OnApplicationQuit()
    {
        SavePlayerData();
    }
}
