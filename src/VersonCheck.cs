/*
 * On Awake, downloads the store page and waits for it frame by frame. It then takes three
 * characters after the first space following "softwareVersion" and logs only when they equal a
 * fixed string.
 */
using UnityEngine;
using System.Collections;

public class VersonCheck : MonoBehaviour
{
    private IEnumerator CheckStoreVersion()
    {
        WWW www = new WWW("https://play.google.com/store/apps/details?id=com.example.towergame&hl=ko");
        while (!www.isDone)
        {
            yield return null;
        }

        int index = www.text.IndexOf("softwareVersion");

        // The bounds check keeps Substring(index, 30) inside the page text; a missing marker or a
        // short page ends the coroutine silently.
        if (index < 0 || index + 30 > www.text.Length)
        {
            yield break;
        }

        string versionText = www.text.Substring(index, 30);

        int spaceIndex = versionText.IndexOf(" ");
        string playStoreVersion = versionText.Substring(spaceIndex + 1, 3);

        if (playStoreVersion == "1.7")
        {
            Debug.Log("version check !!");
        }


    }

    void Awake()
    {
        StartCoroutine("CheckStoreVersion");
    }
}
