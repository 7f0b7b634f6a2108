/*
 * Shows a raid monster's health as a fill bar and a label written in Korean 억 (10^8) and 만 (10^4)
 * units, and runs a one-minute raid countdown. RenewalHp re-reads the monster's ability from
 * _target on every call, so it must be called again whenever health changes. StartRaidTime runs
 * the timer as a coroutine, which Unity starts only on an active object, and Awake leaves this one
 * inactive.
 */
using UnityEngine;
using System.Collections;

public class RaidHpBar : BaseUI {
    private UISprite _hpbarSprite;
    private UILabel _hpLabel, _timeLabel;

    private AbilityStat _targetAbil;

    protected override void Awake() {
        base.Awake();
        _hpbarSprite = transform.Find("Sprite - Bar").GetComponent<UISprite>();
        _hpLabel = transform.Find("Label - Hp").GetComponent<UILabel>();
        _timeLabel = transform.Find("Time").Find("Label - Time").GetComponent<UILabel>();
        gameObject.SetActive(false);
    }

    public void RenewalHp() {
        _targetAbil = _target.GetComponent<BaseMonster>().Ability;

        string big, small;
        string tempmaxstr = string.Empty;
        string tempcurstr = string.Empty;
        // At or above 10^8, big is the whole 억 and small the whole 만 of the remainder: 250,000,000
        // gives "2억5000만", and an exact 300,000,000 gives "3억".
        if(_targetAbil.MaxHp >= 100000000) {
            big = Mathf.Floor((float)(_targetAbil.MaxHp / 100000000)).ToString();
            small = Mathf.Floor((float)((_targetAbil.MaxHp % 100000000) * 0.0001)).ToString();
            if(((_targetAbil.MaxHp % 100000000) == 0))
                tempmaxstr = big + "억";
            else
                tempmaxstr = big + "억" + small + "만";
        }
        else if(_targetAbil.MaxHp < 100000000) {
            // Below 10^8: 1,234,567 gives "123만4567", 50,000 gives "5만" because a zero remainder
            // is blanked, and 9,500 gives just "9500".
            big = Mathf.Floor((float)(_targetAbil.MaxHp / 10000)).ToString();
            small = Mathf.Floor((float)(_targetAbil.MaxHp % 10000)).ToString();
            small = small == "0" ? string.Empty : small;
            tempmaxstr = (_targetAbil.MaxHp >= 10000) ? big + "만" + small : small;
        }

        if(_targetAbil.CurrentHp >= 100000000) {
            big = Mathf.Floor((float)(_targetAbil.CurrentHp / 100000000)).ToString();
            small = Mathf.Floor((float)((_targetAbil.CurrentHp % 100000000) * 0.0001)).ToString();
            if(((_targetAbil.CurrentHp % 100000000) == 0))
                tempcurstr = big + "억";
            else
                tempcurstr = big + "억" + small + "만";
        }
        else if(_targetAbil.CurrentHp < 100000000) {
            big = Mathf.Floor((float)(_targetAbil.CurrentHp / 10000)).ToString();
            small = Mathf.Floor((float)(_targetAbil.CurrentHp % 10000)).ToString();
            small = small == "0" ? string.Empty : small;
            tempcurstr = (_targetAbil.CurrentHp >= 10000) ? big + "만" + small : small;
        }
        // Negative current HP is shown as "0", while the bar fill below still uses the unclamped
        // ratio.
        if(_targetAbil.CurrentHp < 0)
            tempcurstr = "0";
        _hpbarSprite.fillAmount = (float)(_targetAbil.CurrentHp / _targetAbil.MaxHp);
        _hpLabel.text = "HP " + tempcurstr + " / " + tempmaxstr;
    }

    public void StartRaidTime() {
        StartCoroutine("RaidTime");
    }

    /// <summary>
    /// Counts down 60 seconds by frame time, and the (int) cast truncates, so 9.7 seconds shows as
    /// "0 : 09". At zero it deals 500 damage through the PlayerHp on the "MyHP" UI and ends.
    /// Because it is started by name, StopCoroutine("RaidTime") can end it early.
    /// </summary>
    private IEnumerator RaidTime() {
        float tempTime = 60f;

        while(true) {
            tempTime -= Time.deltaTime;
            if(tempTime < 10)
                _timeLabel.text = "0 : 0" + ((int)tempTime).ToString();
            else
                _timeLabel.text = "0 : " + ((int)tempTime).ToString();

            if(tempTime <= 0) {
                Singleton<UIManager>.Instance.ExportUI("MyHP").GetComponent<PlayerHp>().SetDamage(500);
                break;
            }
            yield return null;
        }
    }
}
