/*
 * Shows the stage, wave and mode in a board that registers itself with UIManager as "WaveBoard"
 * and starts hidden. ActiveBoard shows it with a mode string. NextWaveTime and NextSpeedTime start
 * 5 s and 2.5 s countdowns that ask MonsterManager to start the next wave and then redraw the
 * board. WaveTick exposes the remaining countdown.
 */
using UnityEngine;
using System.Collections;

public class WaveBoard : BaseUI
{
    private UILabel _stageCnt;
    private UILabel _wavecntlabel;
    private UILabel _waveTimelabel;
    private UILabel _modeLabel;
    private GameObject _skipBtn;
    private bool _nextBoss;

    private float _waveTick = 0f;
    private bool _tutorial;

    public bool Tutorial
    {
        set { _tutorial = value; }
        get { return _tutorial; }
    }

    public float WaveTick
    {
        set { _waveTick = value; }
        get { return _waveTick; }
    }

    public bool NextBoss
    {
        set { _nextBoss = value; }
        get { return _nextBoss; }
    }

    protected override void Awake()
    {
        base.Awake();
        _stageCnt = transform.Find("Stage").Find("Label - StageCnt").GetComponent<UILabel>();
        _wavecntlabel = transform.Find("Label - RepeatCnt").GetComponent<UILabel>();
        _modeLabel = transform.Find("Difficult").Find("Label - Mode").GetComponent<UILabel>();

        // Registration comes before hiding, so other code such as WaveSkipBtn can look the board
        // up by name.
        Singleton<UIManager>.Instance.AddUI(gameObject, "WaveBoard");

        gameObject.SetActive(false);
    }

    public void DeActiveBoard()
    {

        gameObject.SetActive(false);
    }

    public void ActiveBoard(string str)
    {
        gameObject.SetActive(true);
        UpdateBoard(str);
    }

    private void UpdateBoard(string str)
    {
        // Texts come from MonsterManager at call time, e.g. wave 3 of 10 shows " Wave < 3 / 10 >".
        _stageCnt.text = "STAGE " + Singleton<MonsterManager>.Instance.CurrentStage;
        _wavecntlabel.text = " Wave < " + Singleton<MonsterManager>.Instance.CurrentWave.ToString() + " / " + Singleton<MonsterManager>.Instance.MaxWave.ToString()+" >";
        _modeLabel.text = str;
    }

    public void NextWaveTime()
    {
        StartCoroutine("WaveTime");
    }

    public void NextSpeedTime()
    {
        StartCoroutine("SpeedWaveTime");
    }

    /// <summary>
    /// Counts down from 2.5 s with scaled Time.deltaTime. Below zero it starts a "SpeedRewave" wave
    /// and redraws, passing the current mode text back so the mode label keeps its value.
    /// StartCoroutine fails on an inactive object, so the board must be active when this starts.
    /// </summary>
    private IEnumerator SpeedWaveTime()
    {
        _waveTick = 2.5f;
    
        while(true)
        {
            
                _waveTick -= Time.deltaTime;

                if (_waveTick < 0f)
                {
                    Singleton<MonsterManager>.Instance.StartWave("SpeedRewave");

                    UpdateBoard(_modeLabel.text);
                    break;
                }
            
            yield return null;
        }
    }


    private IEnumerator WaveTime()
    {
        // Same countdown from 5 s for a "Rewave". Both coroutines write the shared _waveTick, so
        // if both run at once each shortens the other's timer.
        _waveTick = 5f;

        while(true)
        {
                _waveTick -= Time.deltaTime;
            
                if(_waveTick<0f)
                {
                    Singleton<MonsterManager>.Instance.StartWave("Rewave");
                   
                    UpdateBoard(_modeLabel.text);
                    break;
                }

                yield return null;
        }
    }


}
