/*
 * Base for screen-space UI that follows a world object. Awake finds the main camera and the "UI
 * Camera" under "UI Root". TransPos maps the target's position through both cameras onto the UI
 * plane.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour
{
    protected Camera _worldCamera;
    protected Camera _guiCamera;
    protected GameObject _target;

    public void SetTarget(GameObject tar)
    {
        _target = tar;
    }

    protected virtual void Awake()
    {
        _worldCamera = Camera.main;
        // GameObject.Find returns null when "UI Root" is missing, so this line needs that
        // hierarchy in the scene.
        _guiCamera = GameObject.Find("UI Root").transform.Find("UI Camera").gameObject.GetComponent<Camera>();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void TransPos(Vector3 pos)
    {
        if (_target != null)
        {
            // pos is a world-space offset added before projection, for example Vector3.up to float
            // above the target; z is then zeroed to keep the element on the UI plane.
            Vector3 position = _worldCamera.WorldToScreenPoint(_target.transform.position + pos);
            position = _guiCamera.ScreenToWorldPoint(position);
            position.z = 0;

            transform.position = position;
        }
    }
}
