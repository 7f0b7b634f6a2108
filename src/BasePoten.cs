/*
 * Holds the data of a tower potential: the inspector-set serial number, sprite name, title,
 * explanation text and type, plus a runtime potential number. GetPotenType returns the enum name,
 * either "STAT" or "ATTACK". Awake is virtual and empty so that subclasses can extend it.
 */
using UnityEngine;

public class BasePoten : MonoBehaviour
{
    protected enum PotenType
    {
        STAT,
        ATTACK
    }

    [SerializeField]
    protected int _serialNumber;

    public int SerialNumber
    {
        get { return _serialNumber; }
        set {_serialNumber = value;}
    }

    protected int _potenNumber;

    public int PotenNumber
    {
        get { return _potenNumber; }
        set { _potenNumber = value; }
    }
    
    protected BaseTower _parent;

    [SerializeField]
    protected string _spritename;
    public string SpriteName
    {
        get { return _spritename; }
    }

    [SerializeField]
    protected string _titleStr;
    public string TitleStr
    {
        get { return _titleStr; }
    }

    [SerializeField]
    protected string _explanStr;
    public string explanStr
    {
        get { return _explanStr; }
    }

    [SerializeField]
    protected PotenType _potenType;
    public string GetPotenType()
    {
        return _potenType.ToString();
    }

    protected virtual void Awake()
    {
    }
}
