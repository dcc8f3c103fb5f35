/*
 * A slider with a handle model, a track model and optional tick models. Update derives the track
 * end points from the control size and lays out the handle and ticks. A drag projects the pointer
 * onto that track, turns the result into a fraction, can snap it to a tick, and then moves the
 * handle. Each move is announced at once, or held until FlushEvents when WaitsForApply is set.
 */
using cytaVio.UI;
using UnityEngine;

namespace cytaVio.UI.Utility
{
public class Slider : FrameworkControl
{
	#region Class event declarations
	public event FrameworkMessageHandler Moved {
		add {
			this.AddMessageHandler( Slider.MessageSliderMoved, value );
		}
		remove {
			this.RemoveMessageHandler( Slider.MessageSliderMoved, value );
		}
	}
	#endregion

	#region Message name constants
	public const string MessageSliderMoved = "SliderMoved";
	#endregion

	#region Enumerations
	public enum OrientationMode
	{
		Horizontal,
		Vertical
	}
	#endregion

	#region Class field and variable declarations
	public float Value { get; set; }
	public bool WaitsForApply;
	public bool SnapsToTicks = true;
	public Slider.OrientationMode Orientation = Slider.OrientationMode.Vertical;
	#endregion

	#region Program constructors and finalizers
	public Slider()
	{
		_handleModel = new Model();
		_handleModel.VisualizationClass = "Handle";
		
		// Align the handle at its negative or lower bounds, for either orientation,
		// to easily express the slide track's fulcrum, as well as the handle model's relative height.
		_handleModel.LayoutAttributes.Alignment[0] = Alignment.Negative;
		_handleModel.LayoutAttributes.Alignment[1] = Alignment.Negative;
		AddChild( _handleModel );
		
		_trackModel = new Model();
		_trackModel.VisualizationClass = "Track";
		AddChild( _trackModel );
	}
	#endregion

	#region Public program functions
	public override void Update()
	{
		// The track's current orientation serves as a slide track.
		Vector3 orientation = (Orientation == OrientationMode.Vertical ? Vector3.up : Vector3.right);
		// The track runs through the control's centre along its orientation axis; for a vertical
		// slider with Size (10, 100, 1) the end is (0, 50, 0) and the start is (0, -50, 0).
		_trackEnd = 0.5f * Size;
		_trackEnd = Vector3.Scale( _trackEnd, orientation );
		_trackStart = -_trackEnd;

		// If the handle is controlled by ticks then the handle height should be the number of ticks,
		// otherwise it should be the control's height along the track.
		float handleHeight = ( _ticks != null ? _ticks.Length : Vector3.Dot( Size, orientation ) );
		_handleModel.LayoutAttributes.Size = ( Orientation == OrientationMode.Vertical ) ?
			new Vector3( Size.x, Size.y / handleHeight, Size.z ) :
			new Vector3( Size.x / handleHeight, Size.y, Size.z );
		
		// Lay out any tick marks.
		if ( _tickModels != null )
		{
			for ( int i = 0; i < _tickModels.Length; ++i )
			{
				// The tick is placed at the index offset to the control's height.
				Model tickModel = _tickModels[i];
				
				// Align the tick marks from the negative bound.
				for ( int j = 0; j < 3; ++j )
				{
					tickModel.LayoutAttributes.Alignment[j] = Alignment.Negative;
				}
				
				// Record the size on the movement axis, based on track height.
				tickModel.LayoutAttributes.Size = ( Orientation == OrientationMode.Vertical ) ?
					new Vector3( Size.x, Size.y / handleHeight, tickModel.LayoutAttributes.Size.z ) :
					new Vector3( Size.x / handleHeight, Size.y, tickModel.LayoutAttributes.Size.z );
				
				// Record the position on the movement axis, based on the track's height.
				tickModel.TransformAttributes.Translation = ( Orientation == OrientationMode.Vertical ) ?
					new Vector3( 0.0f, i * Size.y / handleHeight, 0.0f ) :
					new Vector3( i * Size.x / handleHeight, 0.0f, 0.0f );
			}
		}

		// Do the standard update.
		base.Update();
	}

	public override void NotifyPointerDragged( PointerMessage pointerMessage )
	{
		// Get the closest position on the track.
		Vector3 trackDirection = ( _trackEnd - _trackStart );
		Vector3 valuePosition = Vector3.Project( pointerMessage.PositionLocal - _trackStart, trackDirection );
		
		// Update the value based on the current position of the handle relative to the track length;
		// a position before the track's start gives 0 and one past its end gives 1.
		float value = Mathf.Clamp01( Vector3.Dot( valuePosition, trackDirection ) / trackDirection.sqrMagnitude );
		if ( SnapsToTicks && _ticks != null )
		{
			// Sets the value of the slider to the closest tick value below or equal to the current value 
			float roundedValue = 0.0f;
      		// Keeps the last tick in array order that does not exceed the value, which for
      		// ascending ticks is the largest such tick; with ticks 0, 0.25, 0.5, 0.75 and 1, a
      		// value of 0.6 becomes 0.5, and a value below every tick becomes 0.
      		foreach (float tick in Ticks)
			{
				if (value >= tick)
				{
					roundedValue = tick;
				}
			}
			value = roundedValue;
		}
		Value = value;
		
		// Project only to the track axis.
		Vector3 newHandlePosition = ( Value * trackDirection );
		if ( !Mathf.Approximately(
				Vector3.Distance( _trackStart + newHandlePosition, _handleModel.Position ),
				0.0f ) )  // Note: dragging a value beyond the bounds of the track is the same as sticking to an end, so the handle doesn't need to be re-positioned.
		{
			// If there are discreet values, the handle must move to the nearest one.
			_handleModel.TransformAttributes.Translation = newHandlePosition;

			// If updates are instantaneous, notify listeners and do the necessary update work here.
			if ( WaitsForApply )
			{
				// The move is only recorded here; a later FlushEvents announces it once, however
				// many drags happened in between.
				_isDirty = true;
			}
			else
			{
				RaiseMessage( Slider.MessageSliderMoved );
			}
		}
	}
	
	/// <summary>
	/// Raises at most one SliderMoved message for any number of held drags, then clears the flag so
	/// that a second call raises nothing.
	/// </summary>
	public void FlushEvents()
	{
		if ( _isDirty )
		{
			RaiseMessage( Slider.MessageSliderMoved );
			_isDirty = false;
		}
	}
	#endregion


	#region Class fields and variables
	Vector3 _trackStart;
	Vector3 _trackEnd;
	Model _handleModel;
	Model _trackModel;
	bool _isDirty;
	float[] _ticks;
	Model[] _tickModels;
	
    public float[] Ticks
	{
		get
		{
			return _ticks;
		}
		set
		{
			// The array must not be null, because its Length is read at once; each call replaces the
			// Tick models of the last call with one new child per entry.
			if ( _tickModels != null )
			{
				foreach ( Model oldTickModel in _tickModels )
				{
					oldTickModel.Parent = null;
				}
			}
			_ticks = value;
			_tickModels = new Model[_ticks.Length];
			for ( int i = 0; i < _ticks.Length; ++i )
			{
				Model tickModel = new Model();
				tickModel.VisualizationClass = "Tick";
				AddChild( tickModel );
				_tickModels[i] = tickModel;
				
				// Make the tick mark slightly more shallow on the up axis than the handle.
				tickModel.TransformAttributes.Scale[2] *= 0.8f;
			}
		}
	}
	#endregion
}
}
