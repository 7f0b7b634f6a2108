/*
 * Empty MonoBehaviour whose Awake, Start and Update do nothing.
 */
using UnityEngine;

public class BaseUIManager : MonoBehaviour
{

    void Awake()
    {

    }

    void Start()
    {
    }

    void Update()
    {
    }
}
