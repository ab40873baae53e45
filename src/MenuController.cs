/*
 * Switches menus by name: a load closes every open menu in list order, waiting on each close
 * coroutine, then opens the one whose object name matches. CURRENT points to the last instance
 * awoken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuController : MonoBehaviour
{
	public static MenuController CURRENT;
	
	[SerializeField] private List<Menu> _menus;
	[SerializeField] private string _defaultMenuName;
		
	private Menu _currentMenu;
	
	private bool _loading;
	
	void Awake()
	{
		CURRENT = this;
		
		if (_defaultMenuName != string.Empty)
		{
			LoadMenu(_defaultMenuName);
		}
	}
	
	public void LoadMenu(string name)
	{
		// Requests are ignored while a load runs or while the last opened menu is not open, so
		// transitions never overlap.
		if (_loading || (_currentMenu != null && !_currentMenu.IsOpen))
		{
			return;
		}

		_loading = true;
		StartCoroutine(Load(name));
	}
	
	private IEnumerator Load(string name)
	{
		Menu target = null;
		
		foreach (Menu m in _menus)
		{	
			if (m.IsOpen)
			{
				yield return m.Close(this);
			}
			
			if (m.name == name)
			{
				target = m;
			}
		
		}
		
		if (target != null)
		{
			_currentMenu = target;
			yield return target.Open(this);
		}
		
		_loading = false;
	}
}
