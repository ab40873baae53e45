/*
 * Show fades a text and a logo in at 2 alpha per second, holds them for a second, then fades them
 * out. The flag keeps repeat calls from starting a second fade meanwhile. Deactivating the object
 * stops the coroutine, so OnDisable resets both alphas, the logo rotation and the flag, letting a
 * later Show run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LANVENORButton : MonoBehaviour
{
	[SerializeField] private Text _text;
	[SerializeField] private Image _logo;
	
	private bool _fading;
	
	void OnDisable()
	{
		Color color = _text.color;
		color.a = 0;
		_text.color = color;
		
		color = _logo.color;
		color.a = 0;
		_logo.color = color;
		
		_logo.transform.eulerAngles = Vector3.zero;
		_fading = false;
	}
	
	public void Show()
	{
		if (_fading) return;
		
		_fading = true;
		
		StartCoroutine(Fade());
	}
	
	private IEnumerator Fade()
	{
		Color textColor = _text.color;
		Color logoColor = _logo.color;
		
		// The fade-in stops once either alpha reaches 1; from zero that takes about half a second.
		while (textColor.a < 1 && logoColor.a < 1)
		{
			yield return new WaitForEndOfFrame();
			
			textColor.a = Mathf.Max(0, Mathf.Min(1, textColor.a + Time.deltaTime * 2));
			_text.color = textColor;
			
			logoColor.a = Mathf.Max(0, Mathf.Min(1, logoColor.a + Time.deltaTime * 2));
			_logo.color = logoColor;
		}
		
		yield return new WaitForSeconds(1f);
		
		while (textColor.a > 0)
		{
			yield return new WaitForEndOfFrame();
			
			textColor.a = Mathf.Max(0, Mathf.Min(1, textColor.a - Time.deltaTime * 2));
			_text.color = textColor;
			
			logoColor.a = Mathf.Max(0, Mathf.Min(1, logoColor.a - Time.deltaTime * 2));
			_logo.color = logoColor;
		}
		
		_fading = false;
	}
}
