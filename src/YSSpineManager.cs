/*
 * Wraps Spine animation playback so that each call starts from a clean state on track 0.
 */
using Spine;

public class YSSpineManager
{
	public static bool PlayAnimation(SkeletonAnimation skeleton, string animationName, bool loop = true, AnimationState.CompleteDelegate endCallback = null, float startTime = 0)
	{
		// An animation name missing from the skeleton data returns false before the current
		// animation is touched.
		if (skeleton.skeletonDataAsset.GetSkeletonData(false).FindAnimation(animationName) == null)
		{
			return false;
		}

		skeleton.state.ClearTracks ();
		// Tracks are cleared and the setup pose restored so that no bone or slot values from the
		// previous animation remain.
		skeleton.skeleton.SetToSetupPose ();
		TrackEntry result =  skeleton.state.SetAnimation (0, animationName, loop);
        if (endCallback != null)
		{
			result.Complete += endCallback;
		}

        // GetCurrent(0) is the entry just set, so this starts the animation startTime seconds in.
        skeleton.state.GetCurrent(0).Time = startTime;
        return true;
	}

	public static void StopAnimation(SkeletonAnimation skeleton)
	{
		skeleton.state.ClearTracks ();
		skeleton.skeleton.SetToSetupPose ();
	}
}
