/*
 * Each setter sizes a bar to the base width times the value, so 0.5 gives half width. The 0.001
 * floor keeps zero or negative values above zero width.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
	[SerializeField] private RectTransform _additionRect;
	[SerializeField] private RectTransform _healthRect;
	[SerializeField] private Vector2 _baseSize;

	public float HealthUnit
	{
		set
		{
			_healthRect.sizeDelta = new Vector2(Mathf.Max(0.001f, _baseSize.x * value), _baseSize.y);
		}
	}
	
	public float AdditionUnit
	{
		set
		{
			_additionRect.sizeDelta = new Vector2(Mathf.Max(0.001f, _baseSize.x * value), _baseSize.y);
		}
	}
}
