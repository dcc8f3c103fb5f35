/*
 * A framework control with no members of its own; Window uses it as a background.
 */
using cytaVio.UI;

namespace cytaVio.UI.Utility
{
public class Plane : FrameworkControl
{
	#region Program constructors and finalizers
	public Plane()
	{
	}
	#endregion
}
}
