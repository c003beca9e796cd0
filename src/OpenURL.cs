/*
 * Opens the configured URL in the system browser when Action is called.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {

	public string URL = "http://www.example-studio.example/";

	public void Action () 
	{
		Application.OpenURL(URL);
	}
}
