/*
 * The stylus tools in the samples scene: measuring, the pip camera with its flight, and snapping.
 */
using UnityEngine;
using Xunit;

public class ToolTests
{
	static string Aim(Vector3 at) { return "aim " + at.x + " " + at.y + " " + at.z; }

	[Fact]
	public void LinearMeasureFollowsAPressAndClearsOnRelease()
	{
		var play = new Play("samples");
		var tool = Play.Get<ZSMeasureTool>("LinearMeasure");
		var selector = Play.Get<ZSStylusSelector>("StylusSelector");
		// The first widget is the one the measurement drives; it must show while button 2 is held
		// and hide on release.
		GameObject widget = tool._widgets[0].gameObject;
		// Button 2 starts a linear measurement at the stylus selector's hover point; aiming
		// elsewhere then moves only the end point.
		play.Type("aim -0.02 -0.25 1\npress 2\nwait 0.02");
		Vector3 start = tool._measurement._startPoint;
		Assert.Equal(selector.HoverPoint, start);
		Assert.True(widget.activeSelf);
		Assert.Same(tool._measurement, widget.GetComponent<ZSMeasureWidget>()._measurement);
		play.Type("aim 0.03 -0.24 1\nwait 0.04");
		Assert.Equal(start, tool._measurement._startPoint);
		Assert.Equal(selector.HoverPoint, tool._measurement._endPoint);
		Assert.True(Vector3.Distance(start, tool._measurement._endPoint) > 0.03f);
		// Release clears both points back to Vector3.zero as well as hiding the widget.
		play.Type("release 2\nwait 0.02");
		Assert.False(widget.activeSelf);
		Assert.Equal(Vector3.zero, tool._measurement._startPoint);
		Assert.Equal(Vector3.zero, tool._measurement._endPoint);
	}

	[Fact]
	public void AngularMeasureKeepsItsCornerAndAClickMovesIt()
	{
		var play = new Play("samples");
		var tool = Play.Get<ZSMeasureTool>("AngularMeasure");
		var m = tool._measurement;
		// A press and release with button 3 only places the corner: the start stays zero, yet the
		// widget stays shown.
		play.Type("aim -0.02 -0.25 1\npress 3\nwait 0.02\nrelease 3\nwait 0.02");
		Vector3 corner = m._cornerPoint;
		Assert.NotEqual(Vector3.zero, corner);
		Assert.Equal(Vector3.zero, m._startPoint);
		Assert.True(tool._widgets[0].gameObject.activeSelf);
		// A second press drags out the arms from the kept corner; the start and end differ after
		// the aim moves from y -0.22 to -0.28.
		play.Type("aim 0.03 -0.22 1\npress 3\nwait 0.02\naim 0.03 -0.28 1\nwait 0.02");
		Assert.NotEqual(Vector3.zero, m._startPoint);
		Assert.NotEqual(m._startPoint, m._endPoint);
		play.Type("release 3\nwait 0.02");
		Assert.Equal(corner, m._cornerPoint);
		Assert.Equal(Vector3.zero, m._startPoint);
		// A press and release without moving the aim places a new corner at the current hover
		// point.
		play.Type("aim 0.02 -0.26 1\npress 3\nwait 0.02\nrelease 3\nwait 0.02");
		Assert.NotEqual(corner, m._cornerPoint);
		Assert.Equal(Play.Get<ZSStylusSelector>("StylusSelector").HoverPoint, m._cornerPoint);
	}

	[Fact]
	public void FacetSnappingHoldsTheEndOnTheNearestCornerOfTheObjectInFocus()
	{
		var play = new Play("samples");
		var tool = Play.Get<ZSMeasureTool>("LinearMeasure");
		// Facet snapping is switched on through the field itself. The end point then holds at the
		// corner (0.05, -0.2, 0.95) rather than at the aimed (0.04, -0.21, 1), which shows the
		// snap.
		tool._useFacetSnapping = true;
		play.Type("aim 0.04 -0.21 1\npress 2\nwait 0.02\nwait 0.02");
		Assert.Equal(new Vector3(0.05f, -0.2f, 0.95f), tool._measurement._endPoint);
		play.Type("release 2\nwait 0.02\naim 0.04 -0.21 1\nwait 0.02");
		// Once released, the snapped hover point at the same aim is no longer that corner.
		Assert.NotEqual(new Vector3(0.05f, -0.2f, 0.95f), tool.SnappedHoverPoint);
	}

	[Fact]
	public void PipCameraShowsItsCanopyPicksItsMaterialAndFliesAlongTheSpline()
	{
		var play = new Play("samples");
		var pip = Play.Get<PipCamera>("PipCamera");
		// The canopy shows only while the stylus aims at the pip camera, and hides when the aim
		// leaves.
		GameObject canopy = pip.Canopy;
		Assert.False(canopy.activeSelf);
		play.Type("aim PipCamera\nwait 0.02");
		Assert.True(canopy.activeSelf);
		play.Type("aim 0 1 0\nwait 0.02");
		Assert.False(canopy.activeSelf);
		// Clicking selects the body (Selected) and L adds the lit state (LitAndSelected);
		// selecting another object and pressing L again leaves it Plain.
		play.Type("click PipCamera");
		Assert.Equal("Selected", pip.BodyRenderer.material.name);
		play.Type("key L");
		Assert.Equal("LitAndSelected", pip.BodyRenderer.material.name);
		play.Type("click MeasureBlock\nkey L");
		Assert.Equal("Plain", pip.BodyRenderer.material.name);

		// drag it onto knot 2 and let go: it flies to knots 2, 3 and 4 in turn, 1 / 0.2 / 3 s each
		Vector3 knot = Play.Find("Spline/Knot2").transform.position, delta = knot - pip.transform.position;
		// The move shifts the held camera by delta, so it is dropped on knot 2 and sits within
		// 0.01 of it after release.
		play.Type("aim PipCamera\npress 1\nwait 0.04\nmove " + delta.x + " " + delta.y + " " + delta.z + "\nwait 0.04\nrelease 1\nwait 0.02");
		Assert.True(Vector3.Distance(knot, pip.transform.position) < 0.01f);
		// After 3.35 s it is near knot 3, and after 1.7 s more it is on knot 4.
		play.Type("wait 3.35");
		Vector3 knot3 = Play.Find("Spline/Knot3").transform.position;
		Assert.True(Vector3.Distance(knot3, pip.transform.position) < 0.02f);
		play.Type("wait 1.7");
		Assert.True(Vector3.Distance(Play.Find("Spline/Knot4").transform.position, pip.transform.position) < 0.001f);

		// a new drag stops a flight
		play.Type("move 0 0 0\naim PipCamera\npress 1\nwait 0.04\nmove " + (-delta.x) + " " + (-delta.y) + " " + (-delta.z) + "\nwait 0.04\nrelease 1\nwait 0.1\naim PipCamera\npress 1\nwait 0.04");
		// A press during the flight that follows the return drag holds the camera: its position is
		// unchanged a second later.
		Vector3 held = pip.transform.position;
		play.Type("wait 1");
		Assert.Equal(held, pip.transform.position);
	}

	[Fact]
	public void AFlightRunsFromTheKnotNearestTheDropToTheLast()
	{
		var play = new Play("samples");
		var pip = Play.Get<PipCamera>("PipCamera");
		Vector3 knot = Play.Find("Spline/Knot4").transform.position;
		// Sending OnZSDragToolEnd directly acts as a drop without a drag; the camera starts 0.05
		// off knot 4.
		pip.transform.position = knot + new Vector3(0.05f, 0, 0);
		pip.SendMessage("OnZSDragToolEnd");
		// the last knot alone: 1 / 0.2 / 1 = 5 s to reach it
		play.Type("wait 2.5");
		// Halfway through the 5 s it has covered half of the 0.05, so it is at knot + 0.025 at 2.5
		// s and on the knot itself after 5.1 s.
		Assert.True(Vector3.Distance(knot + new Vector3(0.025f, 0, 0), pip.transform.position) < 0.002f);
		play.Type("wait 2.6");
		Assert.True(Vector3.Distance(knot, pip.transform.position) < 0.001f);
		// Dropped 0.2 off knot 4, it does not move at all in the second that follows.
		pip.transform.position = knot + new Vector3(0.2f, 0, 0);
		pip.SendMessage("OnZSDragToolEnd");
		play.Type("wait 1");
		Assert.Equal(knot + new Vector3(0.2f, 0, 0), pip.transform.position);
	}

	[Fact]
	public void FixedSnapLandsItsPointOnTheMateFacingIt()
	{
		var play = new Play("samples");
		GameObject block = Play.Find("FixedSnapBlock"), point = Play.Find("FixedSnapBlock/FixedSnapPoint"), mate = Play.Find("FixedMate");
		// The drag aims the snap point 0.02 past the mate in x, so landing within 1E-4 of the mate
		// shows the snap pulled it in.
		Vector3 delta = mate.transform.position - point.transform.position + new Vector3(0.02f, 0, 0);
		// the block's upper rim, by its snap point
		play.Type("aim -0.5 -0.23 1.2\npress 1\nwait 0.04\nmove " + delta.x + " " + delta.y + " " + delta.z + "\nwait 0.06\nrelease 1\nwait 0.04");
		// After release the point sits on the mate with its up axis opposite the mate's, and its
		// snapObject is null.
		Assert.True(Vector3.Distance(mate.transform.position, point.transform.position) < 1E-4f);
		Assert.True(Vector3.Distance(-mate.transform.up, point.transform.up) < 1E-4f);
		Assert.Null(point.GetComponent<FixedSnap>().snapObject);
	}

	[Fact]
	public void CoplanarSnapLiesFlatOnTheMatePlaneAndSlidesInIt()
	{
		var play = new Play("samples");
		GameObject block = Play.Find("CoplanarSnapBlock"), face = Play.Find("CoplanarSnapBlock/CoplanarSnapPoint"), floor = Play.Find("CoplanarMate");
		// Dragging the block down toward the mate plane puts the face at y -0.6 with its up axis
		// pointing down, while still held.
		play.Type("aim CoplanarSnapBlock\npress 1\nwait 0.04\nmove 0 -0.25 -1.1\nwait 0.06");
		Assert.Equal(-0.6f, face.transform.position.y, 4);
		Assert.True(Vector3.Distance(Vector3.down, face.transform.up) < 1E-4f);
		float x = block.transform.position.x;
		// Moving 0.1 in x slides the block by 0.1 while the face stays on the plane at -0.6.
		play.Type("move 0.1 -0.25 -1.1\nwait 0.06\nrelease 1\nwait 0.04");
		Assert.Equal(-0.6f, face.transform.position.y, 4);
		Assert.Equal(x + 0.1f, block.transform.position.x, 3);
		// Setting this snap's mateObject to FixedMate is refused: the command's output begins with
		// "error: ".
		Assert.StartsWith("error: ", play.Type("set CoplanarSnapPoint CoplanarSnap mateObject FixedMate"));
	}
}
