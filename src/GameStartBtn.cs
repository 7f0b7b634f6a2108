/*
 * Start-screen button that lets play begin only after a store version check. Awake hides the
 * failure and update windows, hands the failure window to TimeManager, subscribes to the Google
 * Play connection result and starts the check coroutine. The check either enables start and
 * connects, or shows the update window. A click loads MainScene once start is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameStartBtn : MonoBehaviour {
    private UILabel _text;

    private bool start;
    private bool btn;

    private GameObject _failedWindow;
    private GameObject _updateWindow;


	// Use this for initialization
	void Awake () 
    {
        _text = transform.Find("Label - Start").GetComponent<UILabel>();
        _failedWindow = GameObject.Find("FailedWindow");
        _updateWindow = GameObject.Find("UpdateWindow");
        _failedWindow.SetActive(false);
        _updateWindow.SetActive(false);
        _text.text = "게임 시작";
        // Paired with the removal in OnDestroy, so the static event does not keep calling a
        // destroyed button.
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        StartCoroutine("VersonCheck");
        Singleton<TimeManager>.Instance.failedwindow = _failedWindow;
        Singleton<TimeManager>.Instance.Init(false);
	}

    void OnDestroy()
    {
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
    }

    /// <summary>
    /// Appends ~ to the label on a successful connection and ! on failure.
    /// </summary>
    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            _text.text += "~";
        }
        else
        {
            _text.text += "!";
        }
    }

    void OnClick()
    {
        // btn latches after the first valid click, so the scene load is requested only once.
        if (start && !btn)
        {
            btn = true;
            SceneManager.LoadScene("MainScene");
        }
    }

	// Update is called once per frame
	void Update () 
    {
        
	}

    IEnumerator VersonCheck()
    {
        WWW www = new WWW("https://play.google.com/store/apps/details?id=com.company.nongboosuk");

        // Yields one frame at a time until the download finishes.
        while (!www.isDone) 
        {
            yield return null;
        }

        // If the page has the marker, the three characters after the first space in the 30
        // characters from it are taken as the store version.
        int index = www.text.IndexOf("softwareVersion");

        if(index != -1)
        {
            string versionText = www.text.Substring(index,30);
            int spaceIndex = versionText.IndexOf(" ");
            string playStoreVersion = versionText.Substring(spaceIndex + 1, 3);

            // A match enables start and connects. Anything else shows the update window and leaves
            // start false, so clicks do nothing.
            if(playStoreVersion == "2.0")
            {
                start = true;
                _text.text += "!";
                SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
            }
            else
            {
                _updateWindow.SetActive(true);
            }

        }
        else
        {
            // Without the marker the version check is skipped and start is allowed.
            start = true;
            SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
        }
    }
}
