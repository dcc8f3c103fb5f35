/*
 * A clickable control built from a Model styled Button and a TextBlock label. Subscribers to
 * Activated are stored as handlers for the ButtonActivated message, which pointer activation
 * raises.
 */
using cytaVio.UI;

namespace cytaVio.UI.Utility
{
public class Button : FrameworkControl
{
	#region Class event declarations
	public event FrameworkMessageHandler Activated {
		add {
			this.AddMessageHandler( Button.MessageButtonActivated, value );
		}
		remove {
			this.RemoveMessageHandler( Button.MessageButtonActivated, value );
		}
	}
	#endregion

	#region Message name constants
	public const string MessageButtonActivated = "ButtonActivated";
	#endregion

	#region Class field and variable declarations
	public string Text;
	#endregion

	#region Program constructors and finalizers
	public Button()
	{
		Text = string.Empty;
		_buttonModel = new Model();
		_buttonModel.VisualizationClass = "Button";
		AddChild( _buttonModel );
		_labelTextBlock = new TextBlock();
		AddChild( _labelTextBlock );
	}
	#endregion

	#region Public program functions
	public override void Update()
	{
		base.Update();
		// Text is copied to the label on every update, so a changed Text appears after the next
		// Update.
		_labelTextBlock.Text = Text;
	}
	
	public override void NotifyPointerActivated( PointerMessage pointerMessage )
	{
		RaiseMessage( Button.MessageButtonActivated );
	}
	
	public override void NotifyPointerEntered( PointerMessage message )
	{
		base.NotifyPointerEntered( message );
		// Hover feedback goes to the child model, not to the button's own state.
		_buttonModel.VisualizationState = "Hover";
	}
	
	public override void NotifyPointerExited( PointerMessage message )
	{
		base.NotifyPointerExited( message );
		_buttonModel.VisualizationState = null;
	}
	#endregion

	#region Class fields and references
	Model _buttonModel;
	TextBlock _labelTextBlock;
	#endregion
}
}
