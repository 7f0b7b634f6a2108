/*
 * Trigger waypoint that sends monsters on to the next sibling waypoint, or zeroes their HP at
 * waypoint 10.
 */
using UnityEngine;

// 몬스터의 길을 파훼...할수있도록 하는 컴포넌트

public class DestPoint : MonoBehaviour {

	private GameObject _parent;
	[SerializeField]
	private int _myNumber;

	private void OnTriggerEnter(Collider other) {
		// Waypoints below the monster's CurrentDestNumber are ignored. Waypoint 3, for example,
		// moves the monster on to the parent's child at index 4.
		if(other.CompareTag("Monster") == true && other.GetComponent<BaseMonster>().CurrentDestNumber <= _myNumber) {
			
			if(_myNumber == 10) {
				other.GetComponent<BaseMonster>().Ability.zeroHP();
			} else {
				other.GetComponent<BaseMonster>().CurrentDestNumber = _myNumber + 1;
				other.GetComponent<BaseMonster>().NavAgent.destination = _parent.transform.GetChild(_myNumber + 1).transform.position;
			}
		}
	}
	
	private void Awake() {
		_parent = transform.parent.gameObject;
	}
}
