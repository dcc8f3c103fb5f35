/*
 * A framework control that carries an orientation, identity by default, and is used as a styled
 * child.
 */
using cytaVio.UI;
using UnityEngine;

namespace cytaVio.UI.Utility
{
public class Model : FrameworkControl
{
	#region Class field and variable declarations
	public Quaternion ModelOrientation;
	#endregion

	#region Program constructors and finalizers
	public Model()
	{
		ModelOrientation = Quaternion.identity;
	}
	#endregion
}
}
