/*
 * Keeps a clock based on the Date header of an HTTP response and runs a once-per-day reset. Init
 * starts the download coroutine. On success it stores a base time that gives the current time once
 * realtimeSinceStartup is added, and it sets IsReady, after which Time uses that base instead of
 * the device clock. About once per second, FixedUpdate compares the last-seen day with today; on a
 * change it resets the daily counters, regenerates daily quests, saves and refreshes the store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : Singleton<TimeManager>
{
    public static bool IsReady { get; private set; }

    public GameObject failedwindow;
    public DateTime Time
    {
        get
        {
            if (!IsReady)
                return DateTime.Now;

            return _serverTime.AddSeconds(UnityEngine.Time.realtimeSinceStartup);
        }

    }

    private bool _init = false;
    float ticktime = 0;
    private bool gettime = false;

    private WWW _googlewww;
    private DateTime _serverTime;
    private DateTime _loginTime;
    private DateTime _logoutTime;

    private IEnumerator DownloadTimeRoutine()
    {

        _googlewww = new UnityEngine.WWW("http://www.google.com");
        yield return _googlewww;

        // A response that arrives after the clock is already set is ignored, so a repeated Init
        // does not overwrite the clock.
        if (IsReady)
            yield break;

        if (string.IsNullOrEmpty(_googlewww.error))
        {
            string timeStr = _googlewww.responseHeaders["DATE"];
            int lastIndex = timeStr.IndexOf("GMT") + 3;
            string realTimeStr = timeStr.Substring(0, lastIndex);

            DateTime serverTime = DateTime.Parse(realTimeStr).ToUniversalTime();
            // Suppose the header gave time T when realtimeSinceStartup was 2. Then _serverTime is
            // T plus nine hours minus 2 seconds, and at 10 seconds Time returns T plus nine hours
            // plus 8 seconds.
            _serverTime = serverTime.AddHours(9).AddSeconds(-UnityEngine.Time.realtimeSinceStartup);
            _loginTime = _serverTime.AddSeconds(UnityEngine.Time.realtimeSinceStartup);
            IsReady = true;
        }
        else
        {
            if (!_init)
            {
                failedwindow.SetActive(true);
            }
        }
    }
    public void Init(bool init = false)
    {
        StartCoroutine("DownloadTimeRoutine");
        // _init is assigned after StartCoroutine, yet the coroutine reads it only after the
        // request yields, so it sees this value.
        _init = init;

        if (init && PlayerPrefs.HasKey("_logoutTime"))
        {
            if (PlayerData.Instance.LogoutTime != string.Empty)
                _logoutTime = DateTime.Parse(PlayerData.Instance.LogoutTime);
        }
    }

    void Awake()
    {

    }

    private void FixedUpdate()
    {
		ticktime += UnityEngine.Time.deltaTime;

        if (ticktime >= 1f) //1초마다
        {
            ticktime = 0;

            if (IsReady && _init == true && UIManager.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>()._init == true)
            {
                // If no logout time was loaded, _logoutTime holds the default date, which differs
                // from today, so the reset fires on the first qualifying tick. Assigning Time
                // below makes it fire once per day change.
                if (_logoutTime.Date != Time.Date)
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("하루가 지났습니다.");

                    _logoutTime = Time;

                    //하루 레이드 횟수, 하루 젬 얻은 횟수초기화
                    PlayerData.Instance.MyDayRaidCnt = 0;
					PlayerData.Instance.MyDayGemCnt = 0;

                    //하루 퀘스트, 모험 퀘스트 생성
                    QuestManager.Instance.InitDayQuest();

                    //하루 지났을 때 저장하기
                    PlayerData.Instance.SavePlayerData();

					UIManager.Instance.ExportUI("StoreWindow").GetComponent<StoreWindow> ().UpdateText ();
                }
                else
                {
                    _loginTime = Time;
                }
            }
        }
    }
}
