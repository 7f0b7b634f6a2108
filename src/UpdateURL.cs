/*
 * Opens the store page through Application.OpenURL when clicked, from a coroutine started by name.
 */
using UnityEngine;
using System.Collections;

public class UpdateURL : MonoBehaviour
{
    void OnClick()
    {
        StartCoroutine("OpenURL");
    }

    private IEnumerator OpenURL()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.towergame");
        yield return null;
    }

}
