// Stand-in for the Spine runtime, not Spine itself: a skeleton's colour and the animation each
// track plays, with no drawing.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Skeleton
	{
		UnityEngine.Color _color = UnityEngine.Color.white;

		public UnityEngine.Color GetColor() { return _color; }
		public void SetColor(UnityEngine.Color color) { _color = color; }
	}

	public class AnimationState
	{
		internal Dictionary<int, string> tracks = new Dictionary<int, string>();

		public void SetAnimation(int trackIndex, string animationName, bool loop) { tracks[trackIndex] = animationName; }
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public float timeScale = 1f;
		public bool loop;

		public Skeleton Skeleton { get; } = new Skeleton();
		public AnimationState state { get; } = new AnimationState();

		public string AnimationName
		{
			get { string name; return state.tracks.TryGetValue(0, out name) ? name : null; }
			set { state.SetAnimation(0, value, loop); }
		}
	}
}
