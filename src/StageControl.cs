/*
 * Moves background layers up and down as the focus target rises or falls from a baseline. Layers
 * with higher indexes move more, which gives a parallax effect.
 */
using UnityEngine;

/// <summary>
/// 根据角色的位置推动不同的舞台层次
/// </summary>
public class StageControl : MonoBehaviour {
    public Transform _focusTarget;

    public Transform[] _Layers;

    private Vector3[] _layerOriginPositions;

    public float _BaseLine;

    public int _StartLayerIndex;    //开始推动的层次，用于阻隔平台地板的移动

    public float _OffsetStep = 0.1f;
    public float _LayerStep = 0.2f;
    // Use this for initialization
    void Start () {
        if (null == _focusTarget && null != HeroActor.ActiveHero)
        {
            _focusTarget = HeroActor.ActiveHero.transform;
            _BaseLine = _focusTarget.transform.position.y;
        }

        _layerOriginPositions = new Vector3[_Layers.Length];
        for (int i = 0; i < _Layers.Length; i++)
        {
            _layerOriginPositions[i] = _Layers[i].position;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // The offset is _OffsetStep × dy × (1 + _LayerStep × i). With the defaults, a target 2
        // units above the baseline gives dy = -2, so layer 3 moves 0.1 × -2 × 1.6 = -0.32.
        float dy = _BaseLine - _focusTarget.transform.position.y;

        // Layers before _StartLayerIndex keep their positions.
        for (int i = _StartLayerIndex; i < _Layers.Length;i++ )
        {
            Transform layer = _Layers[i];
            layer.position = _layerOriginPositions[i] + Vector3.up * _OffsetStep * dy * (1 + _LayerStep * i);
        }
    }
}//end of class
