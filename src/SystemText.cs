/*
 * Shows short messages by handing out labels from a pool of SystemTextLabel objects parented to
 * this object. Each new message pushes every visible label up 30 units before reusing the first
 * inactive one, so older messages stack above newer ones. When no label is free, a new copy of
 * _textobj is created and kept in the pool.
 */
using UnityEngine;
using System.Collections.Generic;
public class SystemText : BaseUI {

    private enum TextType
    {
        PICKTOWER,
        NOTICE
    }
    [SerializeField]
    GameObject _textobj;
    private List<GameObject> _uitextlist = new List<GameObject>();

    protected override void Awake()
    {
        base.Awake();
        // Five labels are created up front; the pool grows beyond that only in ExportText.
        InitList(5);
    }

    void Update()
    {

    }

    public void DeleteTower(GameObject obj)
    {
        // If the label reports a value above 30, every active label, now including the one just
        // handed out, moves up a further 30.
        if (ExportText().GetComponent<SystemTextLabel>().DeleteTowerText(obj.GetComponent<BaseTower>()) > 30)
        {
            for (int i = 0; i < _uitextlist.Count; i++)
            {
                if (_uitextlist[i].activeSelf)
                {
                    _uitextlist[i].transform.localPosition += (Vector3.up * 30);
                }
            }
        }
    }
    public void CustumText(string text)
    {
        ExportText().GetComponent<SystemTextLabel>().CustumText(text);
    }
    public void PickUpTowerText(GameObject obj)
    {
        if (ExportText().GetComponent<SystemTextLabel>().InitPickUpTowerText(obj.GetComponent<BaseTower>()) > 30)
        {
            for (int i = 0; i < _uitextlist.Count; i++)
            {
                if (_uitextlist[i].activeSelf)
                {
                    _uitextlist[i].transform.localPosition += (Vector3.up * 30);
                }
            }
        }
    }
    private GameObject ExportText()
    {
        for (int i = 0; i < _uitextlist.Count; i++)
        {
            if (_uitextlist[i].activeSelf)
            {
                _uitextlist[i].transform.localPosition += (Vector3.up * 30);
            }
        }
        for (int i = 0; i < _uitextlist.Count; i++)
        {
            if (_uitextlist[i].activeSelf == false)
            {
                _uitextlist[i].SetActive(true);
                return _uitextlist[i];
            }

        }
        // Growth path: the new copy is added to the pool, so it can be reused once it is inactive
        // again.
        GameObject newText = GameObject.Instantiate(_textobj);
        _uitextlist.Add(newText);
        newText.transform.parent = gameObject.transform;
        return newText;
    }
    private void InitList(int textCnt)
    {
        for (int i = 0; i < textCnt; i++)
        {
            _uitextlist.Add(GameObject.Instantiate(_textobj));
            _uitextlist[i].GetComponent<SystemTextLabel>().DeActiveLabel();
            _uitextlist[i].transform.parent = gameObject.transform;
        }
    }
}
