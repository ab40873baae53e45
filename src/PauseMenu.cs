/*
 * Sets the pause flag and freezes Time.timeScale on open, and clears both on close, before handing
 * over to the base Menu.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : Menu
{
	#region Public Functions
	
	public override IEnumerator Open(MenuController sender)
	{
		GameManager.CURRENT.IsPaused = true;
		Time.timeScale = 0f;
		
		return base.Open(sender);
	}
	
	public override IEnumerator Close(MenuController sender)
	{
		GameManager.CURRENT.IsPaused = false;
		Time.timeScale = 1f;
		
		return base.Close(sender);
	}
	
	
	
	#endregion
}
