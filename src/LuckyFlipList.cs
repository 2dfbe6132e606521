using UnityEngine;

/// <summary>
/// Card-flip list holding a prefab reference; nothing uses it yet.
/// </summary>
public class LuckyFlipList : MonoBehaviour {

    [SerializeField] private GameObject m_Prefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
