/*
 * A framed window whose title and content text blocks are created lazily in Update, the first time
 * Title or Content is non-empty. After that, the blocks are refreshed from those strings on every
 * update. The content block comes with a background plane, and that plane is what shows the Hover
 * state when the pointer enters.
 */
using cytaVio.UI;
using UnityEngine;

namespace cytaVio.UI.Utility
{
public class Window : FrameworkControl
{
	#region Class field and variable declarations
	public string Title;
	public string Content;
	public bool IsCloseable;
	#endregion

	#region Program constructors and finalizers
	public Window()
	{
		Title = string.Empty;
		Content = string.Empty;
		_frameModel = new Model();
		_frameModel.VisualizationClass = "Frame";
		AddChild( _frameModel );
	}
	#endregion

	#region Public program functions
	public override void Update()
	{
		base.Update();

		// If one of the window's textual attributes were added or changed, update the children.
		if ( ( _titleTextBlock == null ) && ( !string.IsNullOrEmpty( Title ) ) )
		{
			_titleTextBlock = new TextBlock();
			// Anchor the block to the top so that the block is flush with the window height, rather than extending out.
			_titleTextBlock.LayoutAttributes.Alignment[(int)Axis.Y] = Alignment.Positive;
			_titleTextBlock.LayoutAttributes.Size.y = 50.0f;
			AddChild( _titleTextBlock );
		}
		if ( ( _contentTextBlock == null ) && ( !string.IsNullOrEmpty( Content ) ) )
		{
			_contentTextBlock = new TextBlock();
			// Offset the content region by the title's reported height.
			_contentTextBlock.LayoutAttributes.MarginsPositive.y = 50.0f;
			AddChild( _contentTextBlock );
			
			// Give the content block a background.
			_backgroundPlane = new Plane();
			_backgroundPlane.VisualizationClass = "Background";
			AddChild( _backgroundPlane );
		}
		
		if ( _titleTextBlock != null )
		{
			_titleTextBlock.Text = this.Title;
		}
		if ( _contentTextBlock != null )
		{
			_contentTextBlock.Text = this.Content;
		}
	}
	
	public override void NotifyPointerEntered( PointerMessage pointerMessage )
	{
		// Without content there is no background plane, so the window shows no hover feedback.
		if ( _backgroundPlane != null )
		{
			_backgroundPlane.VisualizationState = "Hover";
		}
	}
	
	public override void NotifyPointerExited( PointerMessage pointerMessage )
	{
		if ( _backgroundPlane != null )
		{
			_backgroundPlane.VisualizationState = null;
		}
	}
	#endregion

	#region Class field and variable declarations
	Model _frameModel;
	Plane _backgroundPlane;
	Placeholder _contentPlaceholder;
	TextBlock _contentTextBlock;
	TextBlock _titleTextBlock;
	#endregion
}
}
