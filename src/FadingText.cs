/*
 * After a delay, pulses a Text's alpha between 0 and 1 forever, moving one unit per second.
 */
using UnityEngine;
using System.Collections;
using UI = UnityEngine.UI;

public class FadingText : MonoBehaviour
{
	#region Unitys Functions
	void Start()
	{
		StartCoroutine(Fade());
	}
	#endregion
	#region Private Functions
	IEnumerator Fade()
	{
		yield return new WaitForSeconds(_delay);

		Color color = _text.color;
		float velo = 1f;
		while (true)
		{
			// Reverses direction at either bound, and the clamp below keeps alpha inside 0..1.
			if (((velo > 0f) && (color.a >= 1f)) ||
				((velo < 0f) && (color.a <= 0f)))
				velo = -velo;

			color.a = Mathf.Max(0f, Mathf.Min(1f, color.a + Time.deltaTime * velo));
			
			_text.color = color;
			
			
			yield return new WaitForEndOfFrame();
		}
	}
	#endregion
	#region Private Variables

	[SerializeField]
	UI.Text _text;

	[SerializeField]
	float _delay = 2f;
	
	#endregion
}
