/*
 * On the first start in the process, the static flag shows Loading and then Intro after three
 * seconds; later scene loads open Start directly.
 */
using UnityEngine;

public class MainMenuSelector : MonoBehaviour
{
	private MenuController _menu;
	
	private static bool FIRST_RUN = true;
	
	void Start()
	{
		_menu = GetComponent<MenuController>();
		
		if (FIRST_RUN)
		{
			_menu.LoadMenu("Loading"); 
			Invoke("Intro", 3);
			FIRST_RUN = false;
		}
		else
		{
			_menu.LoadMenu("Start");
		}
	}
	
	void Intro()
	{
		_menu.LoadMenu("Intro"); 
	}
}
