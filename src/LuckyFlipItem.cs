using UnityEngine;

/// <summary>
/// Card-flip item with no behavior yet; Start and Update are empty.
/// </summary>
public class LuckyFlipItem : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
