/*
 * Fades a set of UI images in when the menu opens and out when it closes, wrapped around the base
 * Menu transitions. Open first sets alpha to zero and runs the base opening. It then raises alpha
 * at _fadeSpeed per second, or jumps straight to 1 when fading in is off. Close sets alpha to 1,
 * lowers it or jumps to 0, and only then runs the base closing.
 */
using UnityEngine;
using System.Collections;
using UI = UnityEngine.UI;

public class FadeMenu : Menu
{
	#region Public Functions

	public override IEnumerator Open(MenuController sender)
	{
		foreach (UI.Image image in _images)
		{
			Color target = image.color;
			target.a = 0f;
			image.color = target;
		}

		yield return base.Open(sender);

		if (_fadeIn)
		{
			float alpha = 0f;
			while (alpha < 1f)
			{
				// Min caps alpha at 1 so the loop ends. At a speed of 1 the fade takes about one
				// second.
				alpha = Mathf.Min(1f, alpha + Time.deltaTime * _fadeSpeed);
				yield return new WaitForEndOfFrame();

				foreach (UI.Image image in _images)
				{
					Color target = image.color;
					target.a = alpha;
					image.color = target;
				}
			}
		}
		else
		{
			foreach (UI.Image image in _images)
			{
				Color target = image.color;
				target.a = 1f;
				image.color = target;
			}
		}
	}

	public override IEnumerator Close(MenuController sender)
	{
		foreach (UI.Image image in _images)
		{
			Color target = image.color;
			target.a = 1f;
			image.color = target;
		}

		if (_fadeOut)
		{
			float alpha = 1f;
			while (alpha > 0f)
			{
				alpha = Mathf.Max(0f, alpha - Time.deltaTime * _fadeSpeed);
				yield return new WaitForEndOfFrame();

				foreach (UI.Image image in _images)
				{
					Color target = image.color;
					target.a = alpha;
					image.color = target;
				}
			}
		}
		else
		{
			foreach (UI.Image image in _images)
			{
				Color target = image.color;
				target.a = 0f;
				image.color = target;
			}
		}

		yield return base.Close(sender);
	}
	#endregion
	#region Private Variables

	[SerializeField]
	UI.Image[] _images;

	[SerializeField]
	bool _fadeIn = true;

	[SerializeField]
	bool _fadeOut = true;

	[SerializeField]
	float _fadeSpeed = 1f;

	#endregion
}
