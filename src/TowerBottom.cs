using UnityEngine;

public class TowerBottom : MonoBehaviour {

    private Material _myMtrl;
    [SerializeField]
    private Color _oricolor;
    private BreathState _state;
    private enum BreathState
    {
        Up,
        Down
    }

	// Use this for initialization
	void Start () {
        _myMtrl = GetComponent<Renderer>().material;
        // The serialized colour is overwritten at start by the material's _TintColor, so the value
        // set in the Inspector is replaced.
        _oricolor = _myMtrl.GetColor("_TintColor");
        _state = BreathState.Up;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
