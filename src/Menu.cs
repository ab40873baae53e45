/*
 * Base menu whose open and close only toggle the object and flag; the coroutine form lets
 * subclasses animate while MenuController yields on them.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour
{
	private bool _isOpen;

	public virtual IEnumerator Open(MenuController sender)
	{
		_isOpen = true;
		gameObject.SetActive(true);
		yield break;
	}
	
	public virtual IEnumerator Close(MenuController sender)
	{
		_isOpen = false;
		gameObject.SetActive(false);
		yield break;
	}

	public bool IsOpen
	{
		get
		{
			return _isOpen;
		}
	}
}
