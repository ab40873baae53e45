/*
 * Slides each group from StartPos to IdlePos after activating on open, and from IdlePos to ExitPos
 * before deactivating on close. Progress grows by elapsed time times speed, so at speed 1 a slide
 * lasts about a second. MenuController waits for the slide to finish by yielding on these
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class SlideMenu : Menu
{
	[SerializeField] private SlideGroup[] _slides;
	
	private float _slideSpeed = 1f;
	
	public override IEnumerator Open(MenuController sender)
	{
		
		foreach (SlideGroup slide in _slides)
		{
			// Snapping to the start before activation keeps the first shown frame from using the
			// old exit position.
			slide.Object.anchoredPosition = slide.StartPos;
		}
		
		yield return base.Open(sender);
		
		float slidePercentage = 0;
		
		while (slidePercentage < 1)
		{
			yield return new WaitForEndOfFrame();
			
			slidePercentage = Mathf.Min(1, slidePercentage + Time.deltaTime * _slideSpeed);
			
			foreach (SlideGroup slide in _slides)
			{
				slide.Object.anchoredPosition = Vector2.Lerp(slide.StartPos, slide.IdlePos, slidePercentage);
			}
		}
	}
	
	public override IEnumerator Close(MenuController sender)
	{
		foreach (SlideGroup slide in _slides)
		{
			slide.Object.anchoredPosition = slide.IdlePos;
		}
		
		float slidePercentage = 0;
		
		while (slidePercentage < 1)
		{
			yield return new WaitForEndOfFrame();
			
			slidePercentage = Mathf.Min(1, slidePercentage + Time.deltaTime * _slideSpeed);
			
			foreach (SlideGroup slide in _slides)
			{
				slide.Object.anchoredPosition = Vector2.Lerp(slide.IdlePos, slide.ExitPos, slidePercentage);
			}
		}
		
		yield return base.Close(sender);
	}
}

[System.Serializable]
public class SlideGroup
{
	public RectTransform Object;
	public Vector2 StartPos;
	public Vector2 IdlePos;
	public Vector2 ExitPos;
}
