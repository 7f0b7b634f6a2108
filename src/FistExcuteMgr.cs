/*
 * Scene bootstrap whose Awake initializes the effect pool, the tower manager and the buff manager
 * in that order.
 */
using UnityEngine;

public class FistExcuteMgr : MonoBehaviour
{
    void Awake()
    {
        // The order matters: BuffManager reads TowerManager's tower list and registers its effects
        // in the pool.
        Singleton<EffectPoolManager>.Instance.InitEffectManager();
        Singleton<TowerManager>.Instance.InitTowerManager();
        Singleton<BuffManager>.Instance.InitBuffManager();
    }

    void Start ()
    {
	
	}

    void Update ()
    {
	
	}
}
