/*
 * Shows ScoreManager's soul count in a text. It listens for changes only while enabled and
 * refreshes on enable, so the count is current before any change.
 */
using UnityEngine;

public class SoulsIndicator : MonoBehaviour
{
	[SerializeField] private ScoreManager _score;
	[SerializeField] private UnityEngine.UI.Text _indicator;
	
	void OnEnable()
	{
		_score.Changed += Score_Changed;
		Score_Changed(_score);
	}
	
	void OnDisable()
	{
		_score.Changed -= Score_Changed;
	}
	
	void Score_Changed(ScoreManager sender)
	{
		_indicator.text = sender.Souls.ToString();
	}
}
