using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 타워 놓는곳에 들어가는 스크립트
/// 타워의 노드 땅을 관리
/// </summary>
public class TowerPlace : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _tbarry;                                //타워박스

    private List<GameObject> _tbarryList;

    [SerializeField]
    private GameObject _myTower;                                 //나의 타워
    private GameObject _selectSquare;                           //나의 Selec Square

    #region Property
    public GameObject MyTower
    {
        get { return _myTower; }
        set { _myTower = value; }
    }
    #endregion
    //선택 표시를 켜거나 끈다.
    public void ActiveSelectSquare(bool isActive)
    {
        _selectSquare.SetActive(isActive);
    }

    /// <summary>
    /// Forwards NGUI taps on this slot to TowerManager.
    /// </summary>
    private void OnClick()
    {
        TowerManager.Instance.CheckPickingObj(gameObject);
    }

    private void Awake()
    {
        // The first child must be the selection square; it starts hidden until ActiveSelectSquare
        // turns it on.
        _selectSquare = transform.GetChild(0).gameObject;
        _selectSquare.SetActive(false);
    }
}
