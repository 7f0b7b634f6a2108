/*
 * Runs a tutorial episode as an ordered list of scenes, and InitEpisode must be called first to
 * store the list and look up the tutorial panel, the dialogue sprites, the TutorialCol object and
 * the main camera. Each StartEpisode call activates the next scene, freezes the touch camera at a
 * fixed position and advances the index. Once every scene has been shown, the next call runs
 * EndEpisode instead. EndEpisode hides the tutorial UI, re-enables the camera and increments the
 * manager's episode counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneEpisode : MonoBehaviour
{
    private List<TutorialScene> _sceneList = new List<TutorialScene>();

    /// <summary>
    /// Index of the next scene StartEpisode will activate; starts at 0 and only ever increases.
    /// </summary>
    private int _currentSceneIdx;
    private UIPanel _panel;
    private UISprite _bgSprite;
    private UISprite _selectSprite;
    private GameObject _tutorialCol;

    private GameObject _mainCamera;

    public void Awake()
    {
    }

    public void InitEpisode(List<TutorialScene> list)
    {
        _sceneList = list;
        // Objects are looked up by exact hierarchy name, so renaming one makes Find return null
        // and the GetComponent call throw.
        _panel = GameObject.Find("6. Panel - Tutorial").GetComponent<UIPanel>();
        _selectSprite = GameObject.Find("7. Panel - Dialogue").transform.Find("Sprite - Point").GetComponent<UISprite>();
        _bgSprite = GameObject.Find("7. Panel - Dialogue").transform.Find("Sprite - BG").GetComponent<UISprite>();
        _tutorialCol = GameObject.Find("7. Panel - Dialogue").transform.Find("TutorialCol").gameObject;        
        _mainCamera = Camera.main.gameObject;

        // Kept hidden until StartEpisode shows it for a scene.
        _tutorialCol.SetActive(false);
    }

    public void StopCamera()
    {
        _mainCamera.GetComponent<BitBenderGames.MobileTouchCamera>().enabled = false;
        _mainCamera.transform.position = new Vector3(20.0f, 22.0f, -5.0f);
    }

    public void StartEpisode()
    {
        if(_sceneList.Count > _currentSceneIdx)
        {
            // Dialogue Start
            Singleton<TutorialManager>.Instance.Tutorialing = true;

            // The WaveBoard tutorial flag is set only during episode 0; every later episode clears
            // it.
            if(Singleton<TutorialManager>.Instance.CurrentEp == 0)
            {
                Singleton<UIManager>.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().Tutorial = true;
            }
            else
            {
                Singleton<UIManager>.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().Tutorial = false;
            }

            // Tutorial Mode
            _tutorialCol.SetActive(true);            

            _sceneList[_currentSceneIdx].ActiveScene();



            // The index advances after activation, so with three scenes the fourth call (index 3,
            // Count 3) falls through to EndEpisode.
            _currentSceneIdx++;
            StopCamera();
        }
        else
        {
            EndEpisode();
        }
    }

    public void EndEpisode()
    {
        // Dialogue End
        Singleton<TutorialManager>.Instance.Tutorialing = false;
        Singleton<UIManager>.Instance.ExportUI("Dialogue2").SetActive(false);
        _panel.gameObject.SetActive(false);
        _bgSprite.gameObject.SetActive(false);
        _selectSprite.gameObject.SetActive(false);

        _tutorialCol.SetActive(false);

        _mainCamera.GetComponent<BitBenderGames.MobileTouchCamera>().enabled = true;

        // Advancing the counter here means the next StartEpisode's CurrentEp check sees the new
        // episode number.
        Singleton<TutorialManager>.Instance.CurrentEp++;
    }


    /// <summary>
    /// Activates the scene at sceneIdx once per frame for as long as the coroutine runs; sceneIdx
    /// stays 0.
    /// </summary>
    private IEnumerator EpisodeStart()
    {
        int sceneIdx = 0;

        while (true)
        {
            _sceneList[sceneIdx].ActiveScene();

            yield return null;
        }
    }
}
