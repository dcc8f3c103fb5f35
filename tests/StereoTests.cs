/*
 * The stereo camera rig and the animated core settings in the samples scene.
 */
using UnityEngine;
using Xunit;

public class StereoTests
{
	[Fact]
	public void EyeCamerasTakeTheirOffsetsAndOffAxisProjectionsEachFrame()
	{
		// Each test builds its own Play on the samples scene, in its own temporary data folder.
		var play = new Play("samples");
		// One 0.02 s step lets the rig update once, so the eye cameras hold this frame's offsets
		// and projections.
		play.Type("wait 0.02");
		Camera parent = Play.Get<Camera>("Main Camera"), left = Play.Get<Camera>("LeftCamera");
		Matrix4x4 p = parent.projectionMatrix, l = left.projectionMatrix;
		// eye 0.03 to the left of a head at 0: offset (0.012, 0, 0.2), zmin 0.6, far 1000 - 0.2
		Assert.True(Vector3.Distance(new Vector3(0.012f, 0, 0.2f), left.transform.localPosition) < 1E-6f);
		// This is the off-axis shift: column 2 moves by the eye's 0.012 x offset, times p[0,0],
		// over the 0.8 the core returns from GetFarClip, as checked below.
		Assert.Equal(p[0, 2] - p[0, 0] * 0.012f / 0.8f, l[0, 2], 5);
		// 0.75 is 0.6 / 0.8, the eye's near clip over that same 0.8, so both the x and y focal
		// terms shrink by it.
		Assert.Equal(p[0, 0] * 0.75f, l[0, 0], 5);
		Assert.Equal(p[1, 1] * 0.75f, l[1, 1], 5);
		// These are the usual perspective depth terms -(f+n)/(f-n) and -2fn/(f-n), with n = 0.6
		// and f = 999.8.
		Assert.Equal(-(999.8f + 0.6f) / (999.8f - 0.6f), l[2, 2], 5);
		Assert.Equal(-(2 * 999.8f * 0.6f) / (999.8f - 0.6f), l[2, 3], 3);
		Assert.Equal(0.6f, left.nearClipPlane, 5);
		Assert.Equal(999.8f, left.farClipPlane, 3);
		Assert.Equal(0.8f, Play.Get<ZSCore>("ZSCore").GetFarClip(), 5);
		Assert.True(Vector3.Distance(new Vector3(-0.012f, 0, 0.2f), Play.Find("RightCamera").transform.localPosition) < 1E-6f);

		play.Type("set ZSCore ZSCore headPosition 0,0,0.5\nset ZSCore ZSCore worldScale 2\nwait 0.02");
		// the clip distances move with the head and are scaled by the world scale
		Assert.Equal(2 * (0.8f + 0.5f - 0.2f), left.nearClipPlane, 4);
		// The eye offset scales too: x = 2 * 0.03 * 1.3 / 2.5 = 0.0312, and z = 2 * 0.2 = 0.4.
		Assert.True(Vector3.Distance(2 * new Vector3(0.03f * 1.3f / 2.5f, 0, 0.2f), left.transform.localPosition) < 1E-5f);
	}

	[Fact]
	public void SwappedEyesTradePlacesAndOnlyLeftAndRightRaisePluginEvents()
	{
		var play = new Play("samples");
		play.Type("set ZSCore ZSCore eyesSwapped true\nwait 0.02");
		// Events are cleared after the frame that applied the swap, so the next step's list shows
		// a single frame's calls.
		GL.IssuedPluginEvents.Clear();
		play.Type("wait 0.02");
		// Left and right each raise one event per frame, 0 then 1; with the eyes swapped, the left
		// camera sits at the right eye's -0.012.
		Assert.Equal(new[] { 0, 1 }, GL.IssuedPluginEvents);
		Assert.True(Vector3.Distance(new Vector3(-0.012f, 0, 0.2f), Play.Find("LeftCamera").transform.localPosition) < 1E-6f);
		Assert.True(Vector3.Distance(new Vector3(0.012f, 0, 0.2f), Play.Find("RightCamera").transform.localPosition) < 1E-6f);
		// Switching the left camera to Center puts it on the head at x 0 and leaves only event 1.
		play.Type("set LeftCamera ZSCustomCamera m_eye Center\nwait 0.02");
		GL.IssuedPluginEvents.Clear();
		play.Type("wait 0.02");
		Assert.Equal(new[] { 1 }, GL.IssuedPluginEvents);
		Assert.True(Vector3.Distance(new Vector3(0, 0, 0.2f), Play.Find("LeftCamera").transform.localPosition) < 1E-6f);
	}

	[Fact]
	public void AChangedAnimatedSettingReachesTheCoreAndUnchangedOnesAreNotWritten()
	{
		var play = new Play("samples");
		var core = Play.Get<ZSCore>("ZSCore");
		// stereoLevel is set on the core directly and WorldScale through the animation target.
		// After the frame both hold, so the target wrote WorldScale without overwriting the stereo
		// level.
		play.Type("set ZSCore ZSCore stereoLevel 0.5\nset CoreAnimation ZSCoreAnimationTarget WorldScale 3\nwait 0.02");
		Assert.Equal(3f, core.GetWorldScale());
		Assert.Equal(0.5f, core.GetStereoLevel());
		// The core's world scale is changed directly to 4. The target still holds 3 but, being
		// unchanged, does not write it back, and a later FieldOfViewScale change also leaves 4 in
		// place.
		play.Type("set ZSCore ZSCore worldScale 4\nwait 0.02");
		Assert.Equal(4f, core.GetWorldScale());
		play.Type("set CoreAnimation ZSCoreAnimationTarget FieldOfViewScale 1.5\nwait 0.02");
		Assert.Equal(1.5f, core.GetFieldOfViewScale());
		Assert.Equal(4f, core.GetWorldScale());
	}
}
