/*
 * Starts the "menu" music track through AudioController when the menu scene starts.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	public AudioSource MusicSrc;
	private string BackMusic = "menu";
	private void Start()
	{
		AudioController.PlayMusic(BackMusic, null);
	}

	private void Update()
	{

	}
}
