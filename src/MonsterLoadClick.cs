/*
 * Forwards a click on this object to TowerManager's picking check.
 */
using UnityEngine;

public class MonsterLoadClick : MonoBehaviour {
    private void OnClick() {
        Singleton<TowerManager>.Instance.CheckPickingObj(gameObject);
    }
}
