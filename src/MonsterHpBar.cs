/*
 * Shows a monster's health as a fill bar and a label written in Korean number units. Update keeps
 * the bar placed at the monster's height every frame, and RenewalHp reads the monster's Ability to
 * refresh both the bar and the text.
 */
using UnityEngine;
public class MonsterHpBar : BaseUI {
    private UILabel _label;
    private UISprite _bar;
    private AbilityStat _targetAbil;
    protected override void Awake() {
        base.Awake();
        _label = transform.Find("Label - Number").GetComponent<UILabel>();
        _bar = transform.Find("Sprite - HpBar").GetComponent<UISprite>();
    }

    private void Update() {
        TransPos(Vector3.up * _target.GetComponent<BaseMonster>().GetHeight());
    }

    public void RenewalHp() {
        _targetAbil = _target.GetComponent<BaseMonster>().Ability;
        string firstH, secondH;
        string maxH = string.Empty;
        string curH = string.Empty;
        // At or above 100,000,000 the value splits into 억 and 만 parts: 123456789 gives 1 and
        // floor(23456789 × 0.0001) = 2345, shown as 1억2345만; an exact multiple drops the 만 part.
        if(_targetAbil.MaxHp >= 100000000) {
            firstH = Mathf.Floor((float)(_targetAbil.MaxHp / 100000000)).ToString();
            secondH = Mathf.Floor((float)((_targetAbil.MaxHp % 100000000) * 0.0001)).ToString();
            maxH = _targetAbil.MaxHp % 100000000 == 0 ? firstH + "억" : firstH + "억" + secondH + "만";
        }
        else if(_targetAbil.MaxHp < 100000000) {
            // Below that, 15000 gives 1만5000 and 20000 gives 2만 because a zero remainder becomes
            // empty; values under 10000 show only the remainder, so 0 would show as an empty
            // string.
            firstH = Mathf.Floor((float)(_targetAbil.MaxHp / 10000)).ToString();
            secondH = Mathf.Floor((float)(_targetAbil.MaxHp % 10000)).ToString();
            secondH = secondH == "0" ? string.Empty : secondH;
            maxH = _targetAbil.MaxHp >= 10000 ? firstH + "만" + secondH : secondH;
        }

        if(_targetAbil.CurrentHp >= 100000000) {
            firstH = Mathf.Floor((float)(_targetAbil.CurrentHp / 100000000)).ToString();
            secondH = Mathf.Floor((float)((_targetAbil.CurrentHp % 100000000) * 0.0001)).ToString();
            curH = _targetAbil.CurrentHp % 100000000 == 0 ? firstH + "억" : firstH + "억" + secondH + "만";
        }
        else if(_targetAbil.CurrentHp < 100000000) {
            firstH = Mathf.Floor((float)(_targetAbil.CurrentHp / 10000)).ToString();
            secondH = Mathf.Floor((float)(_targetAbil.CurrentHp % 10000)).ToString();
            secondH = secondH == "0" ? string.Empty : secondH;
            curH = _targetAbil.CurrentHp >= 10000 ? firstH + "만" + secondH : secondH;
        }
        // Covers zero, which the branch above renders empty, and negative values.
        if(_targetAbil.CurrentHp <= 0) {
            curH = "0";
        }
        _bar.fillAmount = (float)(_targetAbil.CurrentHp / _targetAbil.MaxHp);
        _label.text = "HP " + curH + " / " + maxH;
    }
}
