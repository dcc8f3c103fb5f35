/*
 * The base of every cytaVio UI control: a tree of controls that Update walks from the top down,
 * laying out each child in its parent's box from the child's layout attributes (size, alignment
 * and positive margins per axis, where a size of zero fills the parent) and transform attributes
 * (translation and scale). Size and Position are the results; Position is the centre relative to
 * the parent's centre. Named message handlers are called by RaiseMessage, and the pointer
 * notifications set VisualizationState to "Hover" while the pointer is in.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cytaVio.UI
{
public delegate void FrameworkMessageHandler( FrameworkMessage message );

public enum Alignment
{
	Negative,
	Center,
	Positive
}

public enum Axis
{
	X = 0,
	Y = 1,
	Z = 2
}

public class LayoutAttributes
{
	// A zero on an axis fills the parent's box less the margin.
	public Vector3 Size = Vector3.zero;
	public Alignment[] Alignment = { UI.Alignment.Center, UI.Alignment.Center, UI.Alignment.Center };
	public Vector3 MarginsPositive = Vector3.zero;
}

public class TransformAttributes
{
	public Vector3 Translation = Vector3.zero;
	public Vector3 Scale = Vector3.one;
}

public class FrameworkControl
{
	#region Class field and variable declarations
	public LayoutAttributes LayoutAttributes = new LayoutAttributes();
	public TransformAttributes TransformAttributes = new TransformAttributes();
	public string VisualizationClass;
	public string VisualizationState;
	public bool Visible = true;
	#endregion

	#region Class element accessors
	// A top control takes its size and translation as they are set.
	public Vector3 Size
	{
		get
		{
			return _parent == null ? Vector3.Scale( LayoutAttributes.Size, TransformAttributes.Scale ) : _size;
		}
	}
	public Vector3 Position
	{
		get
		{
			return _parent == null ? TransformAttributes.Translation : _position;
		}
	}
	public IList<FrameworkControl> Children { get { return _children.AsReadOnly(); } }

	public FrameworkControl Parent
	{
		get
		{
			return _parent;
		}
		set
		{
			if ( _parent != null )
			{
				_parent._children.Remove( this );
			}
			_parent = value;
			if ( _parent != null )
			{
				_parent._children.Add( this );
			}
		}
	}
	#endregion

	#region Public program functions
	public void AddChild( FrameworkControl child )
	{
		child.Parent = this;
	}

	/// <summary>
	/// Lays out the children in this control's box, then updates each of them.
	/// </summary>
	public virtual void Update()
	{
		foreach ( FrameworkControl child in _children.ToArray() )
		{
			child.Layout( Size );
		}
		foreach ( FrameworkControl child in _children.ToArray() )
		{
			child.Update();
		}
	}

	public void AddMessageHandler( string messageName, FrameworkMessageHandler handler )
	{
		FrameworkMessageHandler handlers;
		_handlers.TryGetValue( messageName, out handlers );
		_handlers[messageName] = handlers + handler;
	}

	public void RemoveMessageHandler( string messageName, FrameworkMessageHandler handler )
	{
		FrameworkMessageHandler handlers;
		if ( _handlers.TryGetValue( messageName, out handlers ) )
		{
			_handlers[messageName] = handlers - handler;
		}
	}

	public void RaiseMessage( string messageName )
	{
		FrameworkMessageHandler handlers;
		if ( _handlers.TryGetValue( messageName, out handlers ) && handlers != null )
		{
			handlers( new FrameworkMessage( messageName, this ) );
		}
	}

	public virtual void NotifyPointerEntered( PointerMessage pointerMessage )
	{
		VisualizationState = "Hover";
	}

	public virtual void NotifyPointerExited( PointerMessage pointerMessage )
	{
		VisualizationState = null;
	}

	public virtual void NotifyPointerActivated( PointerMessage pointerMessage )
	{
	}

	public virtual void NotifyPointerDragged( PointerMessage pointerMessage )
	{
	}

	/// <summary>
	/// The visible controls under a point given relative to this control's centre: this one, then
	/// each child's, depth first. Overlapping siblings all take the point.
	/// </summary>
	public List<FrameworkControl> ControlsAt( Vector3 localPosition )
	{
		var under = new List<FrameworkControl>();
		if ( Visible && Contains( localPosition ) )
		{
			under.Add( this );
			foreach ( FrameworkControl child in _children )
			{
				under.AddRange( child.ControlsAt( localPosition - child.Position ) );
			}
		}
		return under;
	}

	/// <summary>
	/// This control's centre relative to the top control's centre.
	/// </summary>
	public Vector3 AbsolutePosition
	{
		get
		{
			return _parent == null ? Position : _parent.AbsolutePosition + Position;
		}
	}
	#endregion

	#region Class helper functions
	bool Contains( Vector3 localPosition )
	{
		for ( int i = 0; i < 2; ++i )
		{
			if ( Mathf.Abs( localPosition[i] ) > 0.5f * Size[i] )
			{
				return false;
			}
		}
		return true;
	}

	void Layout( Vector3 parentSize )
	{
		Vector3 size = Vector3.zero;
		Vector3 position = Vector3.zero;
		for ( int i = 0; i < 3; ++i )
		{
			float available = parentSize[i] - LayoutAttributes.MarginsPositive[i];
			size[i] = ( LayoutAttributes.Size[i] > 0.0f ? LayoutAttributes.Size[i] : available ) * TransformAttributes.Scale[i];
			switch ( LayoutAttributes.Alignment[i] )
			{
				case Alignment.Negative:
					position[i] = -0.5f * parentSize[i] + 0.5f * size[i];
					break;
				case Alignment.Positive:
					position[i] = 0.5f * parentSize[i] - LayoutAttributes.MarginsPositive[i] - 0.5f * size[i];
					break;
				default:
					position[i] = -0.5f * LayoutAttributes.MarginsPositive[i];
					break;
			}
			position[i] += TransformAttributes.Translation[i];
		}
		_size = size;
		_position = position;
	}
	#endregion

	#region Class fields and references
	FrameworkControl _parent;
	Vector3 _size;
	Vector3 _position;
	readonly List<FrameworkControl> _children = new List<FrameworkControl>();
	readonly Dictionary<string, FrameworkMessageHandler> _handlers = new Dictionary<string, FrameworkMessageHandler>();
	#endregion
}

public class FrameworkMessage
{
	public readonly string Name;
	public readonly FrameworkControl Source;

	public FrameworkMessage( string name, FrameworkControl source )
	{
		Name = name;
		Source = source;
	}
}

/// <summary>
/// A pointer notification: the pointer's position relative to the notified control's centre.
/// </summary>
public class PointerMessage : FrameworkMessage
{
	public readonly Vector3 PositionLocal;

	public PointerMessage( string name, FrameworkControl source, Vector3 positionLocal ) : base( name, source )
	{
		PositionLocal = positionLocal;
	}
}
}
