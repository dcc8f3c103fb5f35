/*
 * The stylus and UI components, typed through the example's samples scene; then the rules of the
 * controls underneath.
 */
using System.Collections.Generic;
using System.Linq;
using cytaVio.Common;
using cytaVio.UI;
using cytaVio.UI.Utility;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the stylus and UI components through the "samples" scene, using typed commands such as
/// press, release, aim, move, wait, set and click. It also exercises Window, ReadOnlyList, Slider
/// and SliderDialog directly, calling Update and the Notify methods by hand.
/// </summary>
public class ComponentTests
{
	[Fact]
	public void SimpleStylusReadsButtonsWandAndLaser()
	{
		// Each scene test starts a new Play on "samples". Play.Get and Play.Find reach objects by
		// the names the scene gives them.
		var play = new Play("samples");
		var stylus = Play.Get<ZSUSimpleStylus>("SimpleStylus");
		// A press followed by one 0.02 s step reads as both down and held. The next step clears
		// "down" but keeps "held". A release reads as "up" for one step only, and after that every
		// query for that button is false.
		play.Type("press 3\nwait 0.02");
		Assert.True(stylus.GetButtonDown(3) && stylus.GetButton(3));
		play.Type("wait 0.02");
		Assert.False(stylus.GetButtonDown(3));
		Assert.True(stylus.GetButton(3));
		play.Type("release 3\nwait 0.02");
		Assert.True(stylus.GetButtonUp(3));
		play.Type("wait 0.02");
		Assert.False(stylus.GetButtonUp(3) || stylus.GetButton(3));

		// Aiming at ButtonProxy makes it the hover object, with the hit point's z between 0.9 and
		// 1. Aiming where nothing is hit leaves HoverObject null and puts HoverPoint at positive
		// infinity, so a caller must test HoverObject before trusting the point.
		play.Type("aim ButtonProxy\nwait 0.02");
		Assert.Same(Play.Find("ButtonProxy"), stylus.HoverObject);
		Assert.InRange(stylus.HoverPoint.z, 0.9f, 1f);
		play.Type("aim 0 1 0\nwait 0.02");
		Assert.Null(stylus.HoverObject);
		Assert.Equal(float.PositiveInfinity, stylus.HoverPoint.y);

		// In Wand mode the hover point sits a fixed 0.15 along the aim direction. With the stylus
		// at the origin aimed at (0, 0, 1), that gives (0, 0, 0.15).
		play.Type("set SimpleStylus ZSUSimpleStylus StylusMode Wand\nmove 0 0 0\naim 0 0 1\nwait 0.02");
		Assert.Equal(new Vector3(0, 0, 0.15f), stylus.HoverPoint);
		Assert.Equal(Vector3.forward, stylus.Direction);
	}

	[Fact]
	public void DraggingTheSelectorSliderShowsTheConfigurationAtItsTick()
	{
		var play = new Play("samples");
		// Only the first configuration starts active. Dragging the selector's slider to the second
		// tick shows only configuration 1.
		GameObject[] configurations = Play.Get<ZSUConfigurationSelector>("ConfigurationSelector").Configurations;
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(configurations, c => c.activeSelf));
		play.Type("aim -0.2 0 1\npress 0\nwait 0.1\nrelease 0\nwait 0.02");
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(configurations, c => c.activeSelf));
		// With IsCumulative set, dragging higher reaches the last tick, and every configuration up
		// to and including it is shown.
		play.Type("set ConfigurationSelector ZSUConfigurationSelector IsCumulative true\naim -0.2 0.14 1\npress 0\nwait 0.1\nrelease 0\nwait 0.02");
		Assert.Equal(new[] { true, true, true }, System.Array.ConvertAll(configurations, c => c.activeSelf));
		var dialog = (SliderDialog)Play.Get<ZSUFrameworkControlProxy>("ConfigurationSelector").FrameworkControl;
		// With three configurations the slider's value reaches 2/3 when the last one is shown.
		Assert.Equal(2f / 3f, dialog.Slider.Value);
	}

	[Fact]
	public void TheApplySelectorHoldsADragUntilApplyIsClicked()
	{
		// The ApplySelector holds a drag, so after the drag only its first configuration is still
		// active. Activating Apply is what switches to the second.
		var play = new Play("samples");
		GameObject[] configurations = Play.Get<ZSUConfigurationSelector>("ApplySelector").Configurations;
		play.Type("aim -0.35 0.14 1\npress 0\nwait 0.1\nrelease 0\nwait 0.02");
		Assert.Equal(new[] { true, false }, System.Array.ConvertAll(configurations, c => c.activeSelf));
		// Apply, at the dialog's lower right
		play.Type("aim -0.325 -0.125 0.9\npress 0\nwait 0.02\nrelease 0\nwait 0.02");
		Assert.Equal(new[] { false, true }, System.Array.ConvertAll(configurations, c => c.activeSelf));
	}

	[Fact]
	public void ToolTipShowsWhileTheButtonIsHoveredAndAPressActivatesIt()
	{
		// The tooltip is hidden until the button has been hovered for a short time; it shows after
		// a 0.04 s wait. A click raises the button's Activated event exactly once, and aiming away
		// for 0.04 s hides the tip again.
		var play = new Play("samples");
		var button = (Button)Play.Get<ZSUFrameworkControlProxy>("ButtonProxy").FrameworkControl;
		FrameworkControl tip = Play.Get<ZSUFrameworkControlProxy>("ToolTip").FrameworkControl;
		int activated = 0;
		button.Activated += m => activated++;
		play.Type("wait 0.02");
		Assert.False(tip.Visible);
		play.Type("aim ButtonProxy\nwait 0.04");
		Assert.True(tip.Visible);
		play.Type("click ButtonProxy");
		Assert.Equal(1, activated);
		play.Type("aim 0 1 0\nwait 0.04");
		Assert.False(tip.Visible);
	}

	[Fact]
	public void WindowMakesTitleAndContentBlocksOnceSetAndItsBackgroundShowsHover()
	{
		// With no title set, one update leaves a single child. Setting Title adds a TextBlock at
		// index 1 holding that text.
		var window = new Window();
		window.LayoutAttributes.Size = new Vector3(100, 200, 1);
		window.Update();
		Assert.Single(window.Children);
		window.Title = "Title";
		window.Update();
		var title = Assert.IsType<TextBlock>(window.Children[1]);
		Assert.Equal("Title", title.Text);
		window.NotifyPointerEntered(new PointerMessage("PointerEntered", window, Vector3.zero));
		window.Content = "Content";
		window.Update();
		// Two updates are needed, as the dialog test notes: a block is made on one update and laid
		// out on the next. The content block then takes 100 by 150 of the window's 100 by 200,
		// leaving 50 of the height to the rest.
		window.Update();
		Assert.Equal(4, window.Children.Count);
		Assert.Equal("Content", ((TextBlock)window.Children[2]).Text);
		Assert.Equal(new Vector3(100, 150, 1), window.Children[2].Size);
		FrameworkControl background = window.Children[3];
		Assert.Null(background.VisualizationState);
		window.NotifyPointerEntered(new PointerMessage("PointerEntered", window, Vector3.zero));
		Assert.Equal("Hover", background.VisualizationState);
		window.NotifyPointerExited(new PointerMessage("PointerExited", window, Vector3.zero));
		Assert.Null(background.VisualizationState);
	}

	[Fact]
	public void ReadOnlyListReadsThroughToItsSourceOrACopy()
	{
		// With false, the list reads through to the live source, so later edits to the source
		// show. With true, it keeps the values the source had at construction (1, 2, 3).
		var source = new List<int> { 1, 2, 3 };
		var through = new ReadOnlyList<int>(source, false);
		var copy = new ReadOnlyList<int>(source, true);
		source[0] = 9;
		source.Add(4);
		Assert.Equal(new[] { 9, 2, 3, 4 }, through);
		Assert.Equal(new[] { 1, 2, 3 }, copy);
		Assert.Equal(3, through.IndexOf(4));
		Assert.True(through.Contains(9) && !copy.Contains(9));
		// CopyTo writes starting at index 2, so the first two slots of the 5-long array stay 0.
		var array = new int[5];
		copy.CopyTo(array, 2);
		Assert.Equal(new[] { 0, 0, 1, 2, 3 }, array);
		Assert.Equal(3, copy[2]);
	}

	[Fact]
	public void SliderSnapsADragDownToTheTickAtOrBelowIt()
	{
		// The slider is vertical and 100 high, centred on 0. A drag at y = 10 maps to (10 + 50) /
		// 100 = 0.6, which snaps down to the 0.5 tick. A drag at y = 49 gives 0.99, which snaps
		// down to 0.75.
		var slider = new Slider();
		slider.LayoutAttributes.Size = new Vector3(10, 100, 1);
		slider.Ticks = new[] { 0f, 0.25f, 0.5f, 0.75f };
		slider.Update();
		slider.NotifyPointerDragged(new PointerMessage("PointerDragged", slider, new Vector3(0, 10, 0)));
		Assert.Equal(0.5f, slider.Value);
		slider.NotifyPointerDragged(new PointerMessage("PointerDragged", slider, new Vector3(0, 49, 0)));
		Assert.Equal(0.75f, slider.Value);
		slider.SnapsToTicks = false;
		// With snapping off, the same y = 10 keeps the raw 0.6.
		slider.NotifyPointerDragged(new PointerMessage("PointerDragged", slider, new Vector3(0, 10, 0)));
		Assert.Equal(0.6f, slider.Value, 4);
		// past either end the value sticks to that end
		slider.NotifyPointerDragged(new PointerMessage("PointerDragged", slider, new Vector3(0, 80, 0)));
		Assert.Equal(1f, slider.Value);
		slider.NotifyPointerDragged(new PointerMessage("PointerDragged", slider, new Vector3(0, -80, 0)));
		Assert.Equal(0f, slider.Value);

		// a horizontal handle spans one tick along the track and sits on the tick of its value
		var across = new Slider { Orientation = Slider.OrientationMode.Horizontal };
		// Four ticks on a track 100 wide make the handle 25 wide. A drag at x = 10 gives 0.6,
		// which snaps to 0.5, and after an Update the handle's x matches that of child 4.
		across.LayoutAttributes.Size = new Vector3(100, 10, 1);
		across.Ticks = new[] { 0f, 0.25f, 0.5f, 0.75f };
		across.Update();
		across.NotifyPointerDragged(new PointerMessage("PointerDragged", across, new Vector3(10, 0, 0)));
		across.Update();
		Assert.Equal(new Vector3(25, 10, 1), across.Children[0].Size);
		Assert.Equal(across.Children[4].Position.x, across.Children[0].Position.x);
	}

	[Fact]
	public void ADialogThatWaitsForApplyHoldsMovesUntilApplyAndCancelAsksToClose()
	{
		// The dialog is 300 high, so its lower edge is at y = -150; the Apply point at (40, -140)
		// lies just above it.
		var dialog = new SliderDialog();
		dialog.LayoutAttributes.Size = new Vector3(100, 300, 1);
		dialog.WaitsForApply = true;
		dialog.Title = "Titled";
		int moved = 0, closing = 0;
		dialog.Slider.Moved += m => moved++;
		dialog.CloseRequested += m => closing++;
		// the title block is made on the first update and laid out on the next
		dialog.Update();
		dialog.Update();
		dialog.Slider.NotifyPointerDragged(new PointerMessage("PointerDragged", dialog.Slider, new Vector3(0, 0, 0)));
		dialog.Slider.NotifyPointerDragged(new PointerMessage("PointerDragged", dialog.Slider, new Vector3(0, 100, 0)));
		// With WaitsForApply set, the two drags raise no Moved event.
		Assert.Equal(0, moved);
		// the Apply button sits at the bottom right; the Cancel button at the top right, under the title
		Button apply = dialog.ControlsAt(new Vector3(40, -140, 0)).OfType<Button>().Single();
		// Activating Apply twice gives one Moved: a second Apply with no new drag in between
		// raises nothing further.
		apply.NotifyPointerActivated(null);
		apply.NotifyPointerActivated(null);
		Assert.Equal(1, moved);
		// ControlsAt returns every control under the point. The slider is among them, so the test
		// picks out the single Button there (Cancel), and activating it raises CloseRequested
		// once.
		List<FrameworkControl> top = dialog.ControlsAt(new Vector3(35, 135, 0));
		Assert.Contains(dialog.Slider, top);
		top.OfType<Button>().Single().NotifyPointerActivated(null);
		Assert.Equal(1, closing);
	}
}
