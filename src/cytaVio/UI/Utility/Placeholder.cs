/*
 * Adds nothing to FrameworkControl; its constructor leaves every inherited default unchanged.
 */
using cytaVio.UI;

namespace cytaVio.UI.Utility
{
// Does nothing; for use as a layout placeholder for nested controls
public class Placeholder : FrameworkControl
{
	#region Program constructors and finalizers
	public Placeholder()
	{
	}
	#endregion
}
}
