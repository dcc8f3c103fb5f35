/*
 * Declares members only, so every subclass must implement all six; the property setters are
 * protected, so only subclasses update hover state.
 */
using UnityEngine;

public abstract class ZSUIStylusInput : ZSUMonoBehavior
{
	public int SelectButton;
	
    public abstract Vector3 HoverPoint { get; protected set; }    
    public abstract GameObject HoverObject { get; protected set; }
    public abstract Vector3 Direction { get; protected set; }
    
    public abstract bool GetButton(int buttonId);
    public abstract bool GetButtonDown(int buttonId);
    public abstract bool GetButtonUp(int buttonId);
}
