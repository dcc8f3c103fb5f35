/*
 * Puts a Slider inside a Window and, when WaitsForApply is turned on, adds Apply and Cancel
 * buttons to that window. Apply makes the slider send its held move message, and Cancel raises
 * SliderDialogCloseRequested for subscribers of CloseRequested. Turning the flag off detaches both
 * buttons again, and the flag is mirrored onto the slider.
 */
using cytaVio.UI;
using UnityEngine;

namespace cytaVio.UI.Utility
{
public class SliderDialog : FrameworkControl
{
	#region Class event declarations
	public event FrameworkMessageHandler CloseRequested
	{
		add
		{
			this.AddMessageHandler( SliderDialog.MessageSliderDialogCloseRequested, value );
		}
		remove
		{
			this.RemoveMessageHandler( SliderDialog.MessageSliderDialogCloseRequested, value );
		}
	}

	#region Class field and variable declarations
	public Slider Slider;
	public Slider.OrientationMode Orientation = 
		Slider.OrientationMode.Vertical;
	public bool WaitsForApply
	{
		get
		{
			return _waitsForApply;
		}
		set
		{
			// Make sure the value actually changed.
			if ( value == _waitsForApply )
			{
				return;
			}
			
			// Apply change.
			if ( value == true )
			{
				// Create button(s).
				_applyButton = new Button();
				_applyButton.Parent = _window;
				_applyButton.VisualizationClass = "Apply";
				_applyButton.Text = "Apply";
				_applyButton.LayoutAttributes.Size = new Vector3( 50.0f, 50.0f, 1.0f );
				_applyButton.Activated += new FrameworkMessageHandler( this.OnApplyButtonActivated );
				_applyButton.LayoutAttributes.Alignment[(int)Axis.X] = Alignment.Positive;
				_applyButton.LayoutAttributes.Alignment[(int)Axis.Y] = Alignment.Negative;
				_cancelButton = new Button();
				_cancelButton.Parent = _window;
				_cancelButton.Text = "Cancel";
				_cancelButton.LayoutAttributes.Size = new Vector3( 20.0f, 20.0f, 1.0f );
				_cancelButton.LayoutAttributes.MarginsPositive[(int)Axis.X] = 5.0f;
				_cancelButton.LayoutAttributes.MarginsPositive[(int)Axis.Y] = 5.0f;
				_cancelButton.Activated += new FrameworkMessageHandler( this.OnCancelButtonActivated );
				_cancelButton.LayoutAttributes.Alignment[(int)Axis.X] = Alignment.Positive;
				_cancelButton.LayoutAttributes.Alignment[(int)Axis.Y] = Alignment.Positive;
			}
			else
			{
				_applyButton.Parent = null;
				_applyButton = null;
				_cancelButton.Parent = null;
				_cancelButton = null;
			}
			
			_waitsForApply = value;
			// Mirroring matters because with the flag off the slider raises its moves at once,
			// which would leave Apply nothing to flush.
			if ( Slider != null )
			{
				Slider.WaitsForApply = value;
			}
		}
	}
	public string Title
	{
		get
		{
			// The title lives on the inner window, which creates its title block only once the
			// title is non-empty.
			return _window.Title;
		}
		set
		{
			_window.Title = value;
		}
	}
	#endregion
	#endregion
	
	#region Message name constants
	public const string MessageSliderDialogCloseRequested = "SliderDialogCloseRequested";
	#endregion

	#region Program constructors and finalizers
	public SliderDialog()
	{
		_window = new Window();
		_window.Parent = this;
		_window.LayoutAttributes.Alignment[(int)Axis.Z] = Alignment.Positive;
		
		{
			Slider = new Slider();
			Slider.Parent = _window;
			// WaitsForApply is still false at this point, and its setter mirrors later changes;
			// Update copies later changes to the dialog's Orientation field.
			Slider.WaitsForApply = WaitsForApply;
			Slider.Orientation = Orientation;
		}
	}
	#endregion
	
	#region Public program functions
	public override void Update()
	{
		Slider.Orientation = Orientation;
		base.Update();
	}
	#endregion
	
	#region Class response callbacks
	void OnApplyButtonActivated( FrameworkMessage message )
	{
		Slider.FlushEvents();
	}
	
	void OnCancelButtonActivated( FrameworkMessage message )
	{
		// The dialog does not remove itself; closing is left to the CloseRequested subscribers.
		RaiseMessage(
			SliderDialog.MessageSliderDialogCloseRequested );
	}
	#endregion

	#region Class fields and references
	Window _window;
	Button _applyButton;
	Button _cancelButton;
	bool _waitsForApply;
	#endregion
}
}
