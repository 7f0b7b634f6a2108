/*
 * Holds one tutorial step, parsed from strings, and applies it to shared tutorial UI objects when
 * ActiveScene runs. InitTutorialScene caches the panel and sprites by name. ActiveScene either
 * shows a plain dialogue with the background sprite or moves the clipping panel and point sprite
 * onto a target area and hands the click value to TutorialClick.
 */
using UnityEngine;
using System;

public class TutorialScene : MonoBehaviour {
    private SceneType _type;
    private ArrowType _arrType;
    private Vector3 _uiTargetPos;
    private Vector3 _dialoguePos;
    private Vector3 _boxSize;
    private string _dialogueText;
    

    private GameObject _dialogueObj;
    private UIPanel _panel;
    private UISprite _bgSprite;
    private UISprite _selectSprite;
    private string _clickValue;

    void Awake() {
    }

    /// <summary>
    /// SceneType and ArrowType must spell an enum member exactly, since this Enum.Parse overload is
    /// case-sensitive and throws ArgumentException otherwise.
    /// </summary>
    public void InitTutorialScene(string SceneType, string ArrowType, string DialogueText, Vector3 DiaPos = default(Vector3), Vector3 SelectPos = default(Vector3), Vector3 BoxSize = default(Vector3), string clickValue = "") {
        _panel = GameObject.Find("6. Panel - Tutorial").GetComponent<UIPanel>();
        _selectSprite = GameObject.Find("7. Panel - Dialogue").transform.Find("Sprite - Point").GetComponent<UISprite>();
        _bgSprite = GameObject.Find("7. Panel - Dialogue").transform.Find("Sprite - BG").GetComponent<UISprite>();
        _type = (TutorialScene.SceneType)Enum.Parse(typeof(TutorialScene.SceneType), SceneType);
        _arrType = (TutorialScene.ArrowType)Enum.Parse(typeof(TutorialScene.ArrowType), ArrowType);
        
        // default(Vector3) is (0,0,0), so a dialogue at the origin cannot be requested; omitting
        // DiaPos places it at (-335,-182,0).
        if (DiaPos == default(Vector3)) {
            _dialoguePos = new Vector3(-335, -182, 0);
        }
        else {
            _dialoguePos = DiaPos;
        }
        _dialogueText = DialogueText;
        _uiTargetPos = SelectPos;
        _boxSize = BoxSize;
        _clickValue = clickValue;
        _dialogueObj = Singleton<UIManager>.Instance.ExportUI("Dialogue2");
    }

    public void ActiveScene() {
        switch (_type) {
            case SceneType.Dialogue: {
                _dialogueObj.SetActive(true);
                _dialogueObj.transform.localPosition = _dialoguePos;                
                _panel.gameObject.SetActive(false);
                _bgSprite.gameObject.SetActive(true);
                _selectSprite.gameObject.SetActive(false);
                _dialogueObj.GetComponent<DialogueUI>().StartSpeach(_dialogueText, _arrType.ToString(), true);
            }
            break;
            case SceneType.Btn: {
                _dialogueObj.SetActive(true);
                _dialogueObj.transform.localPosition = _dialoguePos;                
                _panel.gameObject.SetActive(true);
                _panel.transform.localPosition = _uiTargetPos;
                // NGUI clipRange holds centre x, centre y, width and height: a 110 by 100 box
                // gives (0,0,110,100), a window of that size centred on the panel's new position.
                _panel.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, _boxSize.x, _boxSize.y);
                _bgSprite.gameObject.SetActive(false);
                _selectSprite.gameObject.SetActive(true);
                _selectSprite.GetComponent<TutorialClick>().InitSize(_boxSize, _uiTargetPos, _clickValue);
                _dialogueObj.GetComponent<DialogueUI>().StartSpeach(_dialogueText, _arrType.ToString(), false);
            }
            break;
        }   
    }

    /// <summary>
    /// Member names are the strings InitTutorialScene accepts.
    /// </summary>
    private enum SceneType {
        Dialogue = 0,
        Btn,
    }

    private enum ArrowType {
        Non = 0,
        Right,
        Left,
        Up,
        Down,
    }
}
