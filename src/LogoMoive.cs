/*
 * Loads the GameStart scene as soon as this object starts.
 */
using UnityEngine;

public class LogoMoive : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		this.GoDownloadView_android ();
	}

	private void GoDownloadView_android()
	{
        Application.LoadLevel("GameStart");
	}
}	
