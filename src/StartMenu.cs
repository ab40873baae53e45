/*
 * Loads the scene at build index 1 when StartGame is called.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{
	public void StartGame()
	{
		Application.LoadLevel(1);
	}
}
