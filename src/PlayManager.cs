/*
 * Holds global play settings as a singleton. The chosen game speed is written straight to
 * Time.timeScale. A Moveable flag, together with an open pop-up, makes Update return early.
 * Killing a boss triggers a brief slow motion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayManager : Singleton<PlayManager> {

    enum CameraState
    {
        IDLE = 0,
        BOSS,
    }

    Camera _mainCamera;
    Vector3 _moveDir;
    Vector2 _currentPos;
    Vector2 _prevPos;

    CameraState _cameraState;

    float _gameSpeed = 1.0f;

    bool _moveable = true;

    public bool Moveable
    {
        get { return _moveable; }
        set { _moveable = value; }
    }

    public void KillBoss()
    {
        StartCoroutine("HalfTime");
    }

    IEnumerator HalfTime()
    {
        float temptime = 0.0f;

        // Time.deltaTime is scaled too, so the 1.0 second counted below lasts about 4 real seconds
        // at this 0.25 scale.
        Time.timeScale = 0.25f;
        while (true)
        {
            temptime += Time.deltaTime;
            if (temptime > 1.0f)
            {
                break;
            }
            yield return null;
        }
        // Restores the chosen game speed.
        Time.timeScale = _gameSpeed;
    }

    public float GameSpeed
    {
        get { return _gameSpeed; }
        set
        {
            _gameSpeed = value;
            Time.timeScale = _gameSpeed;
        }
    }

    public void InitPlayManager()
    {
        // Camera.main is looked up once here and kept in _mainCamera.
        _mainCamera = Camera.main;
        _cameraState = CameraState.IDLE;
    }

    void GetReward()
    {
        Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("ㅅㄱ");
    }

    void Update()
    {
        if (Singleton<UIManager>.Instance.UsingPopUp || _moveable == false)
        {
            return;
        }
    }
}
