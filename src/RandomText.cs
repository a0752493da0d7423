using UnityEngine;

/// <summary>
/// 随机显示一个文本，用于UI
/// </summary>
public class RandomText : MonoBehaviour
{	
	public string[] _Texts;

	// Use this for initialization
	void Start ()
	{
		this.GetComponent<TextMesh>().text = _Texts[Random.Range(0, _Texts.Length)];
	}
}
