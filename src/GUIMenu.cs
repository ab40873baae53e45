/*
 * Opens the in-game overlay. On the first open only, it shows a countdown, then unpauses the game
 * and starts the next wave. Closing pauses the game again.
 */
using UnityEngine;
using System.Collections;
using UI = UnityEngine.UI;

public class GUIMenu : Menu
{
	#region Public Functions

	public override IEnumerator Open(MenuController sender)
	{
		yield return base.Open(sender);

		if (_firstWave)
		{
			_firstWave = false;
			// Four one-second steps: "Get ready...", then 3, 2 and 1, worked out as 4 - i.
			for (int i = 0; i < 4; i++)
			{
				switch(i)
				{
				case 0:
					_centerIndictor.text = "Get ready...";
					break;
				default:
					_centerIndictor.text = (4 - i).ToString();
					break;
				}
			
				yield return new WaitForSeconds(1f);
			}

			_centerIndictor.text = string.Empty;
		}

		GameManager.CURRENT.IsPaused = false;
		GameManager.CURRENT.EnemySpawn.NextWave();
	}

	

	public override IEnumerator Close(MenuController sender)
	{
		GameManager.CURRENT.IsPaused = true;
		
		yield return base.Close(sender);
	}
	#endregion
	#region Private Variables

	[SerializeField]
	UI.Text _centerIndictor;

	bool _firstWave = true;
	
	#endregion
}
