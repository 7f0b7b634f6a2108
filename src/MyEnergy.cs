/*
 * Shows and regenerates the player's energy: one point every _itvTime minutes, up to 30 plus
 * PlayerData's bonus. The CurrentEnergy setter caps the value and refreshes the label.
 * ChargeMyEnergyFunc picks a recharge loop: ChargeMyEnergy1 if a logout time exists, which first
 * credits offline time through LateChargeTime, otherwise ChargeMyEnergy2 with a fresh timer. Both
 * loops advance _nextTime, redraw the countdown and exit at the cap. _timecor marks a running loop
 * so that RemainTime can report the countdown.
 */
using System;
using System.Collections;
using UnityEngine;
/*********************AP 정보를 표시해주는 코드입니다.******************/

public class MyEnergy : BaseUI
{
	private bool _timecor;
	private UILabel _energyValue;
	private UILabel timeLabel;

	// 나의 현재 에너지
	[SerializeField]
	private int _currentEnergy;

	public int CurrentEnergy
	{
		set
		{
			this._currentEnergy = value;
			// Caps the value at 30 plus the bonus. With a bonus of 5, setting 40 stores 35.
			if(this._currentEnergy > this._maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy)
			{
				this._currentEnergy = this._maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy;
			}
			this.UpdateMyEnergy();
		}
		get
		{
			return this._currentEnergy;
		}
	}

	public void MinusEnergy(int amount)
	{
		// A recharge loop runs only below the cap and exits on reaching it. So a new one starts
		// only when spending from a full bar.
		if(this._currentEnergy == this._maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy)
		{
			this._currentEnergy -= amount;
			StartCoroutine("ChargeMyEnergy2");
		}
		else
		{
			this._currentEnergy -= amount;
		}

		this.UpdateMyEnergy();
	}

	// 나의 최대 에너지
	private int _maxEnergy;
	public int MaxEnergy
	{
		get
		{
			return this._maxEnergy;
		}
	}

	// 에너지 보급 간격 (분)
	private int _itvTime = 3;

	private System.DateTime _nextTime;
	private System.DateTime _remainTime;
	public System.DateTime RemainTime
	{
		set
		{
			_remainTime = value;
		}
		get
		{
			if(this._timecor)
			{
				// Keeps today's date and hour but puts the remaining minutes and seconds in the
				// minute and second fields. With 2:15 left, these are 2 and 15.
				_remainTime = new DateTime(Singleton<TimeManager>.Instance.Time.Year, Singleton<TimeManager>.Instance.Time.Month, Singleton<TimeManager>.Instance.Time.Day
						, Singleton<TimeManager>.Instance.Time.Hour, (_nextTime - Singleton<TimeManager>.Instance.Time).Minutes, (_nextTime - Singleton<TimeManager>.Instance.Time).Seconds);
			}
			else
			{
				_remainTime = Singleton<TimeManager>.Instance.Time;
			}
			return _remainTime;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		Singleton<UIManager>.Instance.AddUI(this.gameObject, "MyEnergy");
		this._energyValue = base.transform.Find("Label - Value").GetComponent<UILabel>();
		this.timeLabel = base.transform.Find("Label - Time").GetComponent<UILabel>();
		// MaxEnergy reads this value, and UpdateMyEnergy sets it to 30 again on every refresh.
		this._maxEnergy = 30;
		this.UpdateMyEnergy();
	}

	// 시간 Label 변경
	public void UpdateTimeLabel()
	{
		timeLabel.enabled = true;
		string remModTimeMinute = (_nextTime - Singleton<TimeManager>.Instance.Time).Minutes.ToString();
		string remModTimeSecond = (_nextTime - Singleton<TimeManager>.Instance.Time).Seconds.ToString();
		// Pads single-digit seconds, so 2 minutes 7 seconds shows as "2 : 07".
		if((_nextTime - Singleton<TimeManager>.Instance.Time).Seconds < 10)
		{
			remModTimeSecond = "0" + remModTimeSecond;
		}

		timeLabel.text = remModTimeMinute + " : " + remModTimeSecond;
	}

	public void UpdateMyEnergy()
	{
		this._maxEnergy = 30;
		_energyValue.text = System.Convert.ToString(_currentEnergy) + " / " + (_maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy).ToString();
	}

	public void LateChargeTime()
	{
		System.DateTime startTime = System.DateTime.Parse(Singleton<PlayerData>.Instance.MyEnergyChargeTime);
		System.DateTime endTime = System.DateTime.Parse(Singleton<PlayerData>.Instance.LogoutTime);
		System.TimeSpan ts = (Singleton<TimeManager>.Instance.Time - endTime);
		// Awards one point per 180 seconds of offline time, the same span as _itvTime's 3 minutes.
		// For example, 1000 seconds offline gives 5.55, which truncates to 5 points.
		double totaltime = ts.TotalSeconds / 180d;
		CurrentEnergy += (int)totaltime;

		if(_currentEnergy > _maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy)
		{
			CurrentEnergy = _maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy;
		}

		// Takes the minutes and seconds of the saved charge time, in seconds, and subtracts the
		// leftover offline seconds. With a saved 2:00 (120) and 1000 seconds offline (remainder
		// 100), the next point comes in 20 seconds.
		totaltime = ((startTime.Minute * 60) + (startTime.Second)) - (ts.TotalSeconds % 180d);
		// A result above one interval earns another point, and only the excess modulo 180 seconds
		// becomes the wait.
		if(totaltime > 180d)
		{
			CurrentEnergy += 1;

			if(_currentEnergy > _maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy)
			{
				CurrentEnergy = _maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy;
			}

			this._nextTime = Singleton<TimeManager>.Instance.Time.AddSeconds(totaltime % 180d);
		}
		else
		{
			this._nextTime = Singleton<TimeManager>.Instance.Time.AddSeconds(totaltime);
		}
	}

	public void ChargeMyEnergyFunc()
	{
		if(Singleton<PlayerData>.Instance.LogoutTime == string.Empty)
		{
			StartCoroutine("ChargeMyEnergy2");
		}
		else
		{
			StartCoroutine("ChargeMyEnergy1");
		}
	}

	// 에너지 업데이트
	private IEnumerator ChargeMyEnergy1()
	{
		timeLabel.enabled = true;
		this._timecor = true;
		LateChargeTime();

		// 풀에너지에서 다시 감소하면 타이머 날림.
		while(true)
		{
			if(_currentEnergy < _maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy)
			{
				UpdateTimeLabel();
				// Advances from the previous _nextTime rather than from now, so the schedule does
				// not drift when frames arrive late.
				if(this._nextTime < Singleton<TimeManager>.Instance.Time)
				{
					CurrentEnergy++;
					if(_currentEnergy >= _maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy)
					{
						this._nextTime = this._nextTime.AddMinutes(this._itvTime);
					}
					else
					{
						this._nextTime = this._nextTime.AddMinutes(this._itvTime);
					}
				}
			}
			else
			{
				timeLabel.enabled = false;
				// At the cap the timer is hidden and _nextTime is reset. Spending energy later
				// needs MinusEnergy to start a new loop.
				this._nextTime = Singleton<TimeManager>.Instance.Time;
				break;
			}
		yield return null;
		}
	this._timecor = false;
	}

	private IEnumerator ChargeMyEnergy2()
	{
		timeLabel.enabled = true;
		this._timecor = true;
		// Unlike ChargeMyEnergy1, this loop grants no offline credit and waits a full interval
		// from now.
		this._nextTime = Singleton<TimeManager>.Instance.Time.AddMinutes(this._itvTime);

		// 풀에너지에서 다시 감소하면 타이머 날림.
		while(true)
		{
			if(_currentEnergy < _maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy)
			{
				UpdateTimeLabel();
				if(this._nextTime < Singleton<TimeManager>.Instance.Time)
				{
					CurrentEnergy++;
					if(_currentEnergy >= _maxEnergy + Singleton<PlayerData>.Instance.MyPlusEnergy)
					{
						this._nextTime = this._nextTime.AddMinutes(this._itvTime);
					}
					else
					{
						this._nextTime = this._nextTime.AddMinutes(this._itvTime);
					}
				}
			}
			else
			{
				timeLabel.enabled = false;
				this._nextTime = Singleton<TimeManager>.Instance.Time;
				break;
			}
			yield return null;
		}
		this._timecor = false;
	}
}
