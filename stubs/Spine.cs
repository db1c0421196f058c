// Stand-in for the Spine runtime (Spine, Spine.Unity, SkeletonAnimation): nothing is drawn. A skeleton
// data holds the names of its skins and animations; the state keeps the skin and the animation set,
// and a non-looping animation completes after its duration and fires Complete.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
	public class Animation
	{
		public string Name;
		public float Duration = 1f;
	}

	public class SkeletonData
	{
		public List<string> Skins = new List<string>();
		public List<Animation> Animations = new List<Animation>();

		public SkeletonData(IEnumerable<string> skins, IEnumerable<string> animations)
		{
			Skins.AddRange(skins);
			Animations.AddRange(animations.Select(a => new Animation { Name = a }));
		}

		public Animation FindAnimation(string animationName) { return Animations.FirstOrDefault(a => a.Name == animationName); }
	}

	public class Skeleton
	{
		public string Skin;
		public void SetSkin(string skinName) { Skin = skinName; }
		public void SetToSetupPose() { }
	}

	public class TrackEntry
	{
		public Animation Animation;
		public bool Loop;
		public float Time;
		internal bool m_completed;
		public event AnimationState.CompleteDelegate Complete;

		internal void OnComplete(AnimationState state, int trackIndex)
		{
			if (Complete != null) Complete(state, trackIndex, 1);
		}
	}

	public class AnimationState
	{
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
		public event CompleteDelegate Complete;

		readonly SkeletonData m_data;
		TrackEntry m_track;

		public AnimationState(SkeletonData data) { m_data = data; }

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			m_track = new TrackEntry { Animation = m_data.FindAnimation(animationName) ?? new Animation { Name = animationName }, Loop = loop };
			return m_track;
		}

		public TrackEntry GetCurrent(int trackIndex) { return m_track; }
		public void ClearTracks() { m_track = null; }

		public void Update(float delta)
		{
			TrackEntry track = m_track;
			if (track == null) return;
			track.Time += delta;
			if (track.Loop || track.m_completed || track.Time < track.Animation.Duration) return;
			track.m_completed = true;
			track.OnComplete(this, 0);
			if (Complete != null) Complete(this, 0, 1);
		}
	}
}

namespace Spine.Unity
{
	[AttributeUsage(AttributeTargets.Field)] public class SpineAnimation : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SpineSlot : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SpineAttachment : Attribute { public SpineAttachment(string slotField = "") { } }
}

public class SkeletonDataAsset : UnityEngine.Object
{
	public Spine.SkeletonData skeletonData;
	public Spine.SkeletonData GetSkeletonData(bool quiet) { return skeletonData; }
}

public class SkeletonAnimation : UnityEngine.MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;
	[NonSerialized] Spine.AnimationState m_state;
	[NonSerialized] Spine.Skeleton m_skeleton;

	public Spine.AnimationState state
	{
		get { return m_state ?? (m_state = new Spine.AnimationState(skeletonDataAsset.GetSkeletonData(false))); }
	}

	public Spine.Skeleton skeleton { get { return m_skeleton ?? (m_skeleton = new Spine.Skeleton()); } }

	void Update() { state.Update(UnityEngine.Time.deltaTime); }
}
