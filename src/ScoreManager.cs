/*
 * Keeps the soul count on a static instance set in Awake. Every assignment to Souls raises
 * Changed, even when the value does not change.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	#region Unitys Functions
	
	void Awake()
	{
		CURRENT = this;
	}
	
	#endregion
	#region Public Variables

	public int Souls {
		get {
			return _souls;
		}
		set {
			_souls = value;
			if (Changed != null)
				Changed(this);
		}
	}


	public static ScoreManager CURRENT;
	#endregion
 
	#region Events
	public event ScoreManagerEvent Changed;

	public delegate void ScoreManagerEvent(ScoreManager sender);
	#endregion
	#region Private Variables

	[SerializeField]
	int _souls;

	#endregion
}
