/*
 * Asks the assigned SoulSpendMenu to open the chest whose index is set in the inspector.
 */
using UnityEngine;

public class ChestOpening : MonoBehaviour
{
	#region Public Functions

	public void OpenChest()
	{
		_menu.OpenChest(_chestIndex);
	}
	#endregion
	#region Private Variables

	[SerializeField]
	SoulSpendMenu _menu;

	[SerializeField]
	int _chestIndex;
	
	#endregion
}
