using UnityEngine;

public class FistExcuteMgr : MonoBehaviour
{
    /// <summary>
    /// The order matters: BuffManager must run after TowerManager, since it reads SettingTower, and
    /// after EffectPoolManager, since it registers effects.
    /// </summary>
    void Awake()
    {
        Singleton<TowerManager>.Instance.AwakeTowerManager();
        Singleton<WaveManager>.Instance.AwakeWaveManager();
        Singleton<StageManager>.Instance.AwakeStageManager();
        Singleton<PoolObjectManager>.Instance.AwakePoolObject();
        Singleton<EffectPoolManager>.Instance.AwakeEffectPool();
        Singleton<BuffManager>.Instance.InitBuffManager();
    }

    void Start ()
    {
	
	}

    void Update ()
    {
	
	}
}
