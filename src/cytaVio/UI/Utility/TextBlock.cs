using cytaVio.UI;

namespace cytaVio.UI.Utility
{
public class TextBlock : FrameworkControl
{
	#region Class field and variable declarations
	public string Text;
	#endregion

	#region Program constructors and finalizers
	public TextBlock()
	{
		Text = string.Empty;
	}
	#endregion
}
}
