/*
 * Chains a skill hit from a tower across nearby monsters, one hop per interval. InitChainSkill
 * stores the tower and first target, places the object at the tower's attack point, and calls
 * SetList to fill _monList with the hop order before it starts the ActiveChain coroutine.
 * ActiveChain advances _currentChainCnt over time, and SetDamage uses that count as an index into
 * _monList, so the list must be built before the coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChainSkill : BaseSkill {

	private enum ChainType {
		Lightning = 0,
		Arrow = 1,
	}
	
	[SerializeField] private ChainType _type;		// 체인 스킬 타입
	
	[SerializeField] private int _maxChainCnt;		// 최대 체인 개수
	private int _currentChainCnt;				// 현재 체인 개수
	[SerializeField] private float _chainItv;		// 체인 간격(체인 스킬이 넘어가는 시간)
	
	private GameObject _parent;
	
	/// <summary>
	/// Hop order: entry 0 is the first target, and each later entry is the nearest remaining
	/// monster to the one before it.
	/// </summary>
	private List<BaseFsm> _monList = new List<BaseFsm>();			// 체인 했던 몬스터를 기억할 리스트
	
	void OnEnable() {
		OnEnableChild();
	}
	
	void OnDisable() {
		OnDisableChild();
		
		// Puts the object back at the origin until InitChainSkill places it again.
		transform.position = Vector3.zero;
	}
	
	// 체인 스킬 작동
	private IEnumerator ActiveChain() {
		
		// 흘러가는 시간을 체크할 변수
		float _tickTime = 0f;
		
		// 체인 카운팅
		_currentChainCnt = 0;

		// The first hit fires on the same frame the chain starts, and each later hit waits
		// _chainItv. Example: with _chainItv 0.2 and _maxChainCnt 3, indices 0, 1 and 2 fire at
		// about 0s, 0.2s and 0.4s. The call at index 3, near 0.6s, finds no list entry, and then
		// the loop ends.
		SetDamage();

		// 무한 루프
		while(true) {

			_tickTime += Time.deltaTime;

			// 만약 체인 스킬이 흘러가는 시간이 체인 간격시간보다 커지면
			if(_tickTime > _chainItv) {
				_tickTime = 0;
				
				// 체인 수만큼 쌓아두고
				_currentChainCnt ++;

				// 날림
				SetDamage ();

				if(_currentChainCnt == _maxChainCnt)
					break;
			}
			
			yield return null;
		}
		
		// 체인 스킬 종료
		gameObject.SetActive(false);
	}
	
	public void SetDamage() {
		if(_currentChainCnt < _monList.Count) {
			GameObject eff1 = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", _eff.name);
			
			switch(_type) {
			case ChainType.Lightning:
				// The first hop starts at the tower's attack point, and later hops start from the
				// previous monster's position.
				if(_currentChainCnt == 0) {
					eff1.GetComponent<LightningSkill>().InitLightningSkill(_parent, _monList[_currentChainCnt].gameObject, _parent.GetComponent<BaseTower>().GetAP(), _parent.GetComponent<BaseTower>().SkillPer, string.Empty);
				} else {
					eff1.GetComponent<LightningSkill>().InitLightningSkill(_parent, _monList[_currentChainCnt].gameObject, _monList[_currentChainCnt - 1].transform.position, _parent.GetComponent<BaseTower>().SkillPer, string.Empty);
				}
				break;
				
			case ChainType.Arrow:
				break;
			}
		}
	}
	
	protected override void Awake () {
		base.Awake ();
	}
	protected override void Update () {
		base.Update ();
	}
	
	public void SetList() {
		_monList.Clear ();
		_monList.Add (_attackTarget.GetComponent<BaseFsm> ());
		List<BaseFsm> _nearMonList = new List<BaseFsm> ();
		Singleton<MonsterManager>.Instance.GetLiveMonsters (_nearMonList);

		// Each pass drops monsters already in the chain from the candidates and sorts the rest by
		// flat distance to the last one chained. It then appends the nearest, and it stops once
		// _monList holds _maxChainCnt or no candidates remain.
		while (true) {
			if(_nearMonList.Count < 1){
				break;
			}
			// 이미 있는 몬스터가 있으면 안들어옴
			for(int j = _nearMonList.Count - 1; j >= 0; j--) {
				for(int i = 0; i < _monList.Count; i++) {
					if(_monList[i] == _nearMonList[j]) {
						_nearMonList.RemoveAt(j);
						break;
					}
				}
			}

			// 버블 정렬
			for(int i = 0; i < _nearMonList.Count; i++) {
				for(int j = 0; j < _nearMonList.Count - 1; j ++) {
					Vector3 monPos =_monList[_monList.Count - 1].transform.position;
					Vector3 near1 = _nearMonList[j].transform.position;
					Vector3 near2 = _nearMonList[j+1].transform.position;
					monPos.y = 0; near1.y = 0; near2.y = 0;
					float dist1 = Vector3.Distance(monPos, near1);
					float dist2 = Vector3.Distance(monPos, near2);

					if(dist1 > dist2) {
						BaseFsm temp = _nearMonList[j];
						_nearMonList[j] = _nearMonList[j+1];
						_nearMonList[j+1] = temp;
					}
				}
			}
			
			if (_nearMonList.Count > 0) {
				_monList.Add(_nearMonList[0]);
			}

			if(_monList.Count == _maxChainCnt || (_monList.Count == _nearMonList.Count && Singleton<MonsterManager>.Instance.MonsterList.Count < _maxChainCnt)) {
				break;
			}
		}
	}
	
	public void InitChainSkill(GameObject par, GameObject tar) {
		_parent = par;
		_attackTarget = tar;
		transform.position = _parent.GetComponent<BaseTower>().GetAP ();

		SetList ();
		Singleton<SoundManager>.Instance.PlaySound (_sfx);
		StartCoroutine ("ActiveChain");
	}
	
}
