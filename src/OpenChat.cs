/*
 * Opens one of two external web pages, chosen by the serialized _type, through Application.OpenURL
 * when the object is clicked. It runs in a coroutine that finishes after one frame.
 */
using UnityEngine;
using System.Collections;

public class OpenChat : MonoBehaviour {

    enum useType
    {
        OpenChat = 0,
        Cafe,
    }

    [SerializeField]
    useType _type;

	void OnClick()
    {
        StartCoroutine("OpenURL");
    }

    IEnumerator OpenURL()
    {
        switch (_type)
        {
            case useType.OpenChat:
                Application.OpenURL("https://chat.example/o/room");
                break;
            case useType.Cafe:
                Application.OpenURL("http://community.example/cafe");
                break;
        }
        yield return null;
    }
}
