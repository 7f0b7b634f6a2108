/*
 * Places towers on a 2 by 5 grid of tower places, keeps a pool of tower objects and bottom-image
 * objects, and turns clicks on places, the map or the dead line into placing, selecting or
 * item-assigning actions. InitTowerManager must run before anything else, because it builds the
 * place list, the pools and the range circle that the other methods dereference. A click reaches
 * CheckPickingObj, which branches on the current mode; SETTING and ADDITEM are entered only from
 * IDLE and fall back to IDLE after the next click. Each placed tower and its place point at each
 * other through BaseTower.MyTowerPlace and TowerPlace.MyTower, and _settingTower holds the towers
 * now on the field. The selected tower is moved to layer 9 and back to layer 8 when it is
 * deselected.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

///<summary>
/// 타워의 배치, 애니메이션 상태 관리
/// </summary>
public class TowerManager : Singleton<TowerManager>
{
    #region Attribute
    /// <summary>
    /// IDLE handles ordinary clicks; SETTING waits for a place to receive a unit from the
    /// inventory; ADDITEM waits for an occupied place to open the item window.
    /// </summary>
    private enum TowerState { IDLE, SETTING,ADDITEM }

    private GameObject _tpCollection;
    private GameObject _twCollection;
    private GameObject _tbCollection;

    /// <summary>
    /// Holds the loaded place prefab during InitTowerPlace; ActiveRangeCircle later overwrites it
    /// with the place that was clicked.
    /// </summary>
    [SerializeField]
    private GameObject _towerplace;
    /// <summary>
    /// Null until InitTowerPlace runs; ActiveTowerPlace, ResetTower and TutorialSetting all index
    /// it.
    /// </summary>
    private List<TowerPlace> _towerplaceList;

    /// <summary>
    /// Every tower instance created so far, active or hidden; AddTower and ExportTower reuse a
    /// hidden entry whose TowerNumber matches before instantiating a new one, and removed towers
    /// stay here for reuse.
    /// </summary>
    private List<GameObject> _towerList = new List<GameObject>();
    /// <summary>
    /// Pools of bottom-image objects keyed by tower class name; DeleteTB only hides an entry and
    /// never removes it from its list.
    /// </summary>
    private Dictionary<string, List<GameObject>> _towerbtDic = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Towers now on the field, in the order they were added; removal searches by reference for the
    /// selected tower.
    /// </summary>
    [SerializeField]
    private List<GameObject> _settingTower = new List<GameObject>();
    /// <summary>
    /// Cached count that only GetTowerCnt refreshes; read it through that method.
    /// </summary>
    private int _currentTowerCnt;

    [SerializeField]
    private TowerState _currentState;

    private GameObject _rangeCircle;
    [SerializeField]
    private GameObject _selectedTower;

    #endregion


    #region Property
    /// <summary>
    /// Returns the live list rather than a copy, so callers that add or remove entries change the
    /// manager's field state.
    /// </summary>
    public List<GameObject> SettingTower
    {
        get { return _settingTower; }
    }

    public string GetTowerState()
    {
        return _currentState.ToString();
    }

    public GameObject SelectedTower
    {
        get { return _selectedTower; }
    }

    public List<TowerPlace> GetTPList()
    {
        return _towerplaceList;
    }
    #endregion


    #region MainMethod
    public int GetTowerCnt()
    {
        _currentTowerCnt = _settingTower.Count;
        return _currentTowerCnt;
    }

    //타워배치의 초기화 함수
    private void InitTowerPlace()
    {
        // Empty parent object that groups the places under this manager in the hierarchy.
        _tpCollection = new GameObject();
        _tpCollection.name = "TowerPlaceCollection";
        _tpCollection.transform.parent = gameObject.transform;

        _towerplaceList = new List<TowerPlace>();
        _towerplace = Resources.Load("Tower/TowerPlace") as GameObject;
        
        // The i loop runs 2 times and the j loop 5 times, so the grid has 10 places. Place (i, j)
        // sits at (i*4, 0, j*4); for example i = 1, j = 3 gives (4, 0, 12). List index is i*5 + j.
        for (var i = 0; i < 2; i++)//i,j는 2,5를 사용
        {
            for (var j = 0; j < 5; j++)
            {
                var _place = UnityEngine.Object.Instantiate(_towerplace);
                _place.transform.position = new Vector3(i*4,0,j*4);
                _towerplaceList.Add(_place.GetComponent<TowerPlace>());
            }
        }
        // Renames the places TowerPlace0 to TowerPlace9 in list order. DeleteTower uses these
        // names as PlayerPrefs key prefixes.
        for (var i = 0; i < _towerplaceList.Count; i++)
        {
            _towerplaceList[i].transform.parent = _tpCollection.transform;
            _towerplaceList[i].name = "TowerPlace" + i.ToString();
        }
    }

    private void InitTB()
    {
        _tbCollection = new GameObject();
        _tbCollection.name = "TowerBottomCollection";
        _tbCollection.transform.parent = gameObject.transform;

        // Four keys are created, but only the first three lists are filled below, so the
        // UniqueTower list stays empty. DeleteTB throws for a class name that is not one of these
        // keys.
        _towerbtDic.Add("NormalTower", new List<GameObject>());
        _towerbtDic.Add("MagicTower", new List<GameObject>());
        _towerbtDic.Add("RareTower", new List<GameObject>());
        _towerbtDic.Add("UniqueTower", new List<GameObject>());

        // Five hidden copies per class are parented under the bottom collection.
        for (int i = 0; i < 5; ++i)
        {
            GameObject obj = Instantiate(Resources.Load("Texture/Prefabs/TB-Normal")) as GameObject;
            obj.SetActive(false);
            obj.transform.parent = _tbCollection.transform;
            _towerbtDic["NormalTower"].Add(obj);
        }

        for (int i = 0; i < 5; ++i)
        {
            GameObject obj = Instantiate(Resources.Load("Texture/Prefabs/TB-Magic")) as GameObject;
            obj.SetActive(false);
            obj.transform.parent = _tbCollection.transform;
            _towerbtDic["MagicTower"].Add(obj);
        }

        for (int i = 0; i < 5; ++i)
        {
            GameObject obj = Instantiate(Resources.Load("Texture/Prefabs/TB-Rare")) as GameObject;
            obj.SetActive(false);
            obj.transform.parent = _tbCollection.transform;
            _towerbtDic["RareTower"].Add(obj);
        }
    }

    private void InitTower()
    {
        _twCollection = new GameObject();
        _twCollection.name = "TowerCollection";
        _twCollection.transform.parent = gameObject.transform;

		// Preloads Tower_0 through Tower_30, which is 31 instances. Each one is deactivated as a
		// tower and then hidden, so it can be picked up later as a free pool entry.
		for (int j = 0; j < 31; ++j)//0 - 30
		{ 
			string temp = "Tower/TowerPrefabs/Tower_" + j;
			GameObject obj = Instantiate(Resources.Load(temp)) as GameObject;
			_towerList.Add(obj);
			obj.transform.parent = _twCollection.transform;
            obj.GetComponent<BaseTower>().DeActiveTower();
            obj.SetActive(false);
		}


        // Registers the two beam particle prefabs with the effect pool under the NormalEffect
        // group.
        Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", "RareBeam", Resources.Load("Particle/Prefabs/RareBeam") as GameObject, 3);
        Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", "UniqueBeam", Resources.Load("Particle/Prefabs/UniqueBeam") as GameObject, 3);
    }

    //타워 관련 게임초기화.
    public void InitTowerManager()
    {
        InitTowerPlace();
        InitTower();
        InitTB();
        // Starts in IDLE and keeps the range circle hidden until a placed tower is clicked.
        _currentState = TowerState.IDLE;
        _rangeCircle = Instantiate(Resources.Load("Texture/Prefabs/RangeCircle")) as GameObject;
        _rangeCircle.transform.parent = gameObject.transform;
        _rangeCircle.SetActive(false);
    }

    //타워들의 색깔을 변경하고 설정가능한지를 표시한다.
    public void ActiveTowerPlace(bool isActive)
    {
        // Toggles the selection square only on empty places; squares on occupied places are left
        // as they are.
        for (var i = 0; i < _towerplaceList.Count; i++)
        {
            //현재 타워가 설치되어있지 않은 경우에만, 셋업을 가능하게 함.
            if (_towerplaceList[i].MyTower == null)
            {
                _towerplaceList[i].ActiveSelectSquare(isActive);
            }
        }
    }

    /// <summary>
    /// 레이인지 사이즈를 공격사거리로 연동해줍니다.
    /// </summary>
    public void UpdateRangeCircle()
    {
        // Needs _selectedTower to be set. The circle's x and y scale equal the range, so a range
        // of 3 gives (3, 3, 1).
        var atk_range = _selectedTower.GetComponent<BaseTower>().Ability.FixedAtkRange;

        _rangeCircle.transform.localScale = new Vector3((float)atk_range, (float)atk_range, 1);
    }

    //클릭시 사정거리 나타남.
    public void ActiveRangeCircle(GameObject tp)
    {
        // The clicked place must already hold a tower, or this chain of calls fails on a null
        // MyTower.
        var atk_range = tp.GetComponent<TowerPlace>().MyTower.GetComponent<BaseTower>().Ability.FixedAtkRange;
        _rangeCircle.SetActive(true);
        // Lifts the circle 0.3 units above the place so it sits over the ground.
        _rangeCircle.transform.position = tp.transform.position + Vector3.up * 0.3f;
        _rangeCircle.transform.localScale = new Vector3((float)atk_range, (float)atk_range, 1);
        
        var fsm = tp.GetComponent<TowerPlace>().MyTower.GetComponent<BaseFsm>();
        // Layer 9 marks the selected tower; DeActiveRangeCircle, or selecting another one, restores
        // it to layer 8.
        if (_selectedTower != null) _selectedTower.GetComponent<BaseFsm>().ChangeLayer(8);
        fsm.ChangeLayer(9);
        _selectedTower = tp.GetComponent<TowerPlace>().MyTower;
        // Replaces the prefab reference with the clicked place object.
        _towerplace = tp;
    }


    /// <summary>
    /// 레이인지를 숨기고 하단 상점을 닫습니다.
    /// </summary>
    public void DeActiveRangeCircle()
    {
        // Restores the old selection to layer 8 before the reference is cleared; after this,
        // nothing still holds the layer-9 tower.
        if (_selectedTower != null)
        {
            _selectedTower.GetComponent<BaseFsm>().ChangeLayer(8);
        }
        _rangeCircle.SetActive(false);
        _selectedTower = null;
    }

    /// <summary>
    /// 특정 유닛의 하단 이미지들을 초기화합니다.
    /// </summary>
    public void DeleteTB(GameObject tb, string tc)
    {
        // Compares by reference and hides every matching entry; tc must be one of the four
        // dictionary keys.
        for (var i = _towerbtDic[tc].Count -1; i >= 0; i--)
        {
            if (tb == _towerbtDic[tc][i])
            {
                _towerbtDic[tc][i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 랜덤으로 생성된 유닛을 유닛 인벤토리에 추가합니다.
    /// </summary>
    public void TransTeamToInven()
    {
        // Returns before any change when the unit inventory has no room, so the tower stays on the
        // field and stays selected.
        if (!UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().CompareInventoryCnt())
        {
            UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("유닛 인벤토리가 가득 찼습니다.");
            Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
            return;
        }

        // Hands the selected tower to the inventory before the cleanup below resets its data.
        // _selectedTower must be non-null here.
        UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(_selectedTower);


        // Scans backwards and stops after the first match. Cleanup order: remove potentials and
        // runes, unlink the place, deactivate, reset data, hide, then drop the tower from
        // _settingTower; the object stays in _towerList.
        for (var i = _settingTower.Count - 1; i >= 0; i--)
        {
            if (_settingTower[i] == _selectedTower)
            {
                var tpTower = _selectedTower.GetComponent<BaseTower>().MyTowerPlace;
                _selectedTower.GetComponent<BaseTower>().Ability.DeletePoten();
                _selectedTower.GetComponent<BaseTower>().Ability.DeleteRune();
                tpTower.GetComponent<TowerPlace>().MyTower = null;
                _selectedTower.GetComponent<BaseTower>().DeActiveTower();
                _selectedTower.GetComponent<BaseTower>().InitData();
                _selectedTower.SetActive(false);
                _settingTower.RemoveAt(i);
                break;
            }
        }

        // Clears the selection, then saves every place so the saved layout no longer includes the
        // removed tower.
        DeActiveRangeCircle();
        PlayerData.Instance.SaveTower(_towerplaceList);

        UIManager.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().DeActiveInfoWindow();
        UIManager.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().DeActiveInfoWindow();

        Singleton<SoundManager>.Instance.PlaySound("SummonUnit");
    }


    /// <summary>
    /// 공격력 높은 애들로 세팅하고 보스에 들어갈 때 사용합니다.
    /// </summary>
    public bool CompareSetRaidUnit()
    {
        // Only towers with TowerNumber 600 or above count for the raid check.
        var dpsList = new List<BaseTower>();

        for (var i = 0; i < _settingTower.Count; ++i)
        {
            if (_settingTower[i].GetComponent<BaseTower>().TowerNumber >= 600)
            {
                dpsList.Add(_settingTower[i].GetComponent<BaseTower>());
            }
        }

        // Compares every ordered pair of qualifying towers and returns true on the first duplicate
        // number. For example, numbers 600, 612 and 600 give true, while 600 and 612 give false.
        for (var i = 0; i < dpsList.Count; ++i)
        {
            for (var j = 0; j < dpsList.Count; ++j)
            {
                if (i == j) continue;

                if (dpsList[i].TowerNumber == dpsList[j].TowerNumber)
                {
                    Debug.Log(dpsList[i]);
                    Debug.Log(dpsList[j]);


                    return true;
                }
            }
        }

        return false;
    }
    
    /// <summary>
    /// Returns false only when tn is 600 or higher and a tower with that number is already on the
    /// field. Any tn below 600 always returns true.
    /// </summary>
    public bool CompareRaidUnit(int tn)
    {
        for (var i = 0; i < _settingTower.Count; ++i)
        {
            if (_settingTower[i].GetComponent<BaseTower>().TowerNumber == tn && tn >= 600)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Always instantiates a fresh clone without checking the pool, registers it in both lists,
    /// links it both ways with the place, then restores the class, enchant, awakening count, items
    /// and each potential by serial number from abil.
    /// </summary>
    public GameObject TransInvenToTeam(GameObject tp, int tn, int enchant, string tc, AbilityStat abil)
    {
        var temp = "Tower/TowerPrefabs/Tower_" + tn;
        var clone = Instantiate(Resources.Load(temp), tp.transform.position, tp.transform.rotation) as GameObject;
        // Turns the tower to face +X, whatever the place's rotation was at instantiation.
        clone.transform.rotation = Quaternion.LookRotation(Vector3.right);
        clone.GetComponent<BaseTower>().ActiveTower();
        _towerList.Add(clone);
        _settingTower.Add(clone);
        clone.transform.parent = _twCollection.transform;

        clone.GetComponent<BaseTower>().MyTowerPlace = tp;
        tp.GetComponent<TowerPlace>().MyTower = clone;
        clone.GetComponent<BaseTower>().SettingAbilty(tc, enchant, true, abil.AwakenCnt);
        clone.GetComponent<BaseTower>().Ability.SettingItem(abil);

        for (var i = 0; i < abil.GetPotenList().Count; ++i)
        {
            clone.GetComponent<BaseTower>().Ability.CreatePoten(abil.GetPotenList()[i].SerialNumber, false);
        }

        UIManager.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
        return clone;
    }

    /// <summary>
    /// 타워를 생성하는 함수.
    /// Pooling 을 한다.
    /// </summary>
    public void AddTower(GameObject tp, int tn, int enchant, string tc, int awakenCnt = 0)
    {
        // Reuses the first hidden pooled instance with the same tower number; the instance keeps
        // its existing parent. Only when none is free does the code below instantiate a new
        // prefab.
        for (var i = 0; i < _towerList.Count; i++)
        {
            if (_towerList[i].GetComponent<BaseTower>().TowerNumber == tn && _towerList[i].activeSelf == false)
            {
                _towerList[i].SetActive(true);
                _towerList[i].transform.position = tp.transform.position;
                _towerList[i].transform.rotation = Quaternion.LookRotation(Vector3.right);
                _towerList[i].GetComponent<BaseTower>().ActiveTower();
                _settingTower.Add(_towerList[i]);
                _towerList[i].GetComponent<BaseTower>().MyTowerPlace = tp;
                tp.GetComponent<TowerPlace>().MyTower = _towerList[i];
                // The enchant and awaken count come straight from the caller; awakenCnt defaults
                // to 0.
                _towerList[i].GetComponent<BaseTower>().SettingAbilty(tc, enchant, true, awakenCnt);
                return;
            }
        }

        var temp = "Tower/TowerPrefabs/Tower_" + tn;
        // Fallback when no free pool entry exists. The clone joins _towerList, so a later AddTower
        // with the same number can reuse it once it is hidden.
        var clone = Instantiate(Resources.Load(temp), tp.transform.position, tp.transform.rotation) as GameObject;
        clone.transform.rotation = Quaternion.LookRotation(Vector3.right);
        clone.GetComponent<BaseTower>().ActiveTower();
        _towerList.Add(clone);
        _settingTower.Add(clone);
        clone.transform.parent = _twCollection.transform;

        clone.GetComponent<BaseTower>().MyTowerPlace = tp;
        tp.GetComponent<TowerPlace>().MyTower = clone;
        clone.GetComponent<BaseTower>().SettingAbilty(tc , enchant, true, awakenCnt);
    }

    /// <summary>
    /// 랜덤으로 타워를 생성하는 함수.
    /// Pooling 을 한다.
    /// </summary>
    private GameObject ExportTower(GameObject tp, string tc)
    {
        // Resets to IDLE and hides the selection squares before spawning.
        _currentState = TowerState.IDLE;
        ActiveTowerPlace(false);
        var _randomNum = UnityEngine.Random.Range(0, 32);//0 - 31
        _randomNum = 32;
        for(var i = 0; i < _towerList.Count; i ++)
        {
            // Same pool-first lookup as AddTower, using _randomNum as the tower number and 0 for
            // enchant and awakening.
            if(_towerList[i].GetComponent<BaseTower>().TowerNumber == _randomNum && _towerList[i].activeSelf == false)
            {
                _towerList[i].SetActive(true);
                _towerList[i].transform.position = tp.transform.position;
                _towerList[i].transform.rotation = Quaternion.LookRotation(Vector3.right);
                _towerList[i].GetComponent<BaseTower>().ActiveTower();
                _settingTower.Add(_towerList[i]);
                _towerList[i].GetComponent<BaseTower>().MyTowerPlace = tp;
                _towerList[i].GetComponent<BaseTower>().SettingAbilty(tc, 0, true, 0);

                UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().PickUpTowerText(_towerList[i]);

                UIManager.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                return _towerList[i];
            }
        }

        var temp = "Tower/TowerPrefabs/Tower_" + _randomNum;
        var clone = Instantiate(Resources.Load(temp), tp.transform.position, tp.transform.rotation) as GameObject;
        clone.transform.rotation = Quaternion.LookRotation(Vector3.right);
        clone.GetComponent<BaseTower>().ActiveTower();
        _towerList.Add(clone);
        _settingTower.Add(clone);
        clone.transform.parent = _twCollection.transform;

        clone.GetComponent<BaseTower>().MyTowerPlace = tp;
        clone.GetComponent<BaseTower>().SettingAbilty(tc, 0, true, 0);

        Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().PickUpTowerText(clone);

        UIManager.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
        return clone;
    }

    /// <summary>
    /// 모든 타력을 초기화합니다.
    /// </summary>
    public void ResetTower()
    {
        // Clears the selection first, so the selected tower is returned to layer 8 before it is
        // hidden.
        DeActiveRangeCircle();

        //불러온 타워들 전부 제거
        for(var i = 0; i < _settingTower.Count; i++)
        {
            // Each field tower is deactivated and hidden but kept in _towerList for reuse.
            _settingTower[i].GetComponent<BaseTower>().DeActiveTower();
            _settingTower[i].SetActive(false);
        }
        _settingTower.Clear();

        //타워 플레이스 초기화
        for(var i = 0; i < _towerplaceList.Count; i++)
        {
            // Unlinks every place so all ten count as empty again for ActiveTowerPlace and
            // placement.
            _towerplaceList[i].MyTower = null;
        }
    }

    public void DeleteTower()
    {
        // Removes the selected tower without sending it to the inventory. For each potential index
        // j it deletes the PlayerPrefs key made of the place name, "Poten" and j, for example
        // TowerPlace3Poten0.
        for (var i = _settingTower.Count - 1; i >= 0; i--)
        {
            if (_settingTower[i] == _selectedTower)
            {
                var tpTower = _selectedTower.GetComponent<BaseTower>().MyTowerPlace;
                for(var j = 0; j < _selectedTower.GetComponent<BaseTower>().Ability.GetPotenList().Count; j ++)
                {
                    if (PlayerPrefs.HasKey(tpTower.GetComponent<TowerPlace>().name + "Poten" + j))
                    {
                        PlayerPrefs.DeleteKey(tpTower.GetComponent<TowerPlace>().name + "Poten" + j);
                    }
                }
                
                tpTower.GetComponent<TowerPlace>().MyTower = null;
                _selectedTower.GetComponent<BaseTower>().DeActiveTower();
                _selectedTower.GetComponent<BaseTower>().InitData();
                _selectedTower.SetActive(false);
                _settingTower.RemoveAt(i);

                // _selectedTower still points at the removed tower here, because the selection is
                // cleared only after the loop.
                UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().DeleteTower(_selectedTower);
                break;
            }
        }
        DeActiveRangeCircle();
    }

    /// <summary>
    /// 유닛 인벤토리에 있는 유닛을 팀에 추가합니다.
    /// </summary>
    public void AddTeam(GameObject tp)
    {
        // The unit inventory supplies the tower object for this place, and the place stores it as
        // its tower.
        tp.GetComponent<TowerPlace>().MyTower = UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().ExportItem(tp);

        // Saves the layout right after placement, then refreshes the DPS display.
        PlayerData.Instance.SaveTower(_towerplaceList);
        UIManager.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().UpdateDpsUI(false);

        Singleton<SoundManager>.Instance.PlaySound("SummonUnit");
    }

    public void SetItem()
    {
        // Ignored unless the manager is IDLE, so one mode cannot be entered on top of another.
        if(_currentState == TowerState.IDLE)
        {
            _currentState = TowerState.ADDITEM;
            ActiveTowerPlace(true);
        }
    }

    public void TowerSetting()
    {
        // Same guard as SetItem: SETTING is entered only from IDLE, and the empty places' squares
        // are shown.
        if (_currentState == TowerState.IDLE)
        {
            _currentState = TowerState.SETTING;
            ActiveTowerPlace(true);
        }
    }

    public void TutorialSetting(int number)
    {
        // Forces IDLE and hides the squares, then fills the place at index number (0 to 9) from
        // the inventory without the click checks.
        _currentState = TowerState.IDLE;
        ActiveTowerPlace(false);
        AddTeam(_towerplaceList[number].gameObject);
    }

    //보스를 잡고 있는 경우
    public void Defeat()
    {
        // Puts every field tower into its defeat animation state and sets NotAtk to true.
        for (int i = 0; i < SettingTower.Count; ++i)
        {
            SettingTower[i].GetComponent<BaseTower>().SetCurrentState("DEFEAT", "Defeat"); //상태 애니메이션
            SettingTower[i].GetComponent<BaseTower>().NotAtk = true; //데미지 X
        }
    }

    public void EndDefeat()
    {
        for (int i = 0; i < SettingTower.Count; ++i)
        {
            // Returns every field tower to IDLE with the DefeatEnd parameter and sets NotAtk back
            // to false, reversing Defeat.
            SettingTower[i].GetComponent<BaseTower>().SetCurrentState("IDLE", "DefeatEnd");
            SettingTower[i].GetComponent<BaseTower>().SetCurrentState("IDLE", "DefeatEnd");
            SettingTower[i].GetComponent<BaseTower>().NotAtk = false;

        }
    }

    /// <summary>
    /// 클릭시 처리!
    /// </summary>
    public void CheckPickingObj(GameObject obj)
    {
        // Ignores all clicks while a popup is open or the ReadyGo animation is running.
        if (UIManager.Instance.UsingPopUp || UIManager.Instance.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().CheckAnim) return;

        //1. 타워 플레이스 일 경우.
        if (obj.CompareTag("TowerPlace"))
        {
            // In SETTING, the mode resets to IDLE first. The unit is placed only if the place is
            // empty; clicking an occupied place just cancels the mode.
            if (_currentState == TowerState.SETTING)
            {
                _currentState = TowerState.IDLE;
                ActiveTowerPlace(false);

                if (obj.GetComponent<TowerPlace>().MyTower == null)
                {
                    AddTeam(obj);
                }
            }
            else if (_currentState == TowerState.ADDITEM)
            {
                // In ADDITEM, the mode resets to IDLE. An occupied place opens the item window
                // with its tower and the material selected in the material inventory; an empty
                // place just cancels.
                _currentState = TowerState.IDLE;
                ActiveTowerPlace(false);
                
                //타워가 있는 경우
                if (obj.GetComponent<TowerPlace>().MyTower != null)
                {
                    UIManager.Instance.ActivePopUp("SetItemWindow");
                    UIManager.Instance.ExportUI("SetItemWindow").GetComponent<SetItemWindow>().SetInfo(obj.GetComponent<TowerPlace>().MyTower.GetComponent<BaseTower>(), UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().SelectedItem);
                }
            }
            else if (_currentState == TowerState.IDLE)
            {
                // In IDLE, an empty place clears the selection and closes the tower info, while an
                // occupied place selects its tower and shows the info for it.
                if (obj.GetComponent<TowerPlace>().MyTower == null)
                {
                    DeActiveRangeCircle();
                    UIManager.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().DeActiveInfoWindow();
                }
                else
                {
                    ActiveRangeCircle(obj);
                    UIManager.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().ActiveInfoWindow(_selectedTower.GetComponent<BaseTower>());
                }

                // The item slot window closes on every IDLE click on a place.
                UIManager.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().DeActiveInfoWindow();
            }
        }
        else if (obj.CompareTag("Map") || obj.CompareTag("DeadLine"))
        {
            // Clicking the map or the dead line clears the selection, resets the popup flag,
            // closes both windows and cancels any pending mode. Objects with other tags are
            // ignored.
            DeActiveRangeCircle();
            UIManager.Instance.UsingPopUp = false;
            UIManager.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().DeActiveInfoWindow();
            UIManager.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().DeActiveInfoWindow();
            if (_currentState == TowerState.SETTING)
            {
                _currentState = TowerState.IDLE;
                ActiveTowerPlace(false);
            }
            else if(_currentState == TowerState.ADDITEM)
            {
                _currentState = TowerState.IDLE;
                ActiveTowerPlace(false);
            }
        }
    }

    public void Cheat()
    {

    }
    #endregion

    private void Update()
    {

    }
}
