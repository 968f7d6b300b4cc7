/*
 * Builds a clickable button from its parent ButtonSet's text and colors and keeps the label text
 * in step each frame. When a mouse-up ray hits one of the button's children, it dispatches the
 * set's event name.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Button : MonoBehaviour {
	
	public Transform buttonBG;
	public TextStroke buttonText;
	
	ButtonSet buttonSet;
	void Start () 
	{
		buttonSet=(ButtonSet)transform.parent.GetComponent("ButtonSet");
		buttonText.text=buttonSet.text;
		buttonText.color=buttonSet.color;
		buttonText.stroke=buttonSet.stroke;
		buttonText.colorStroke=buttonSet.colorStroke;
		buttonText.Init();
		
		EventDispatcher.MouseUp_AddEvent+=MouseUpEvent;
	}
	void Update () 
	{
		if (buttonText.text!=buttonSet.text) buttonText.text=buttonSet.text;
	}
	void MouseUpEvent(Transform hit)
	{
		// The hit transform is a child of the button, so only hits whose parent is this object
		// count.
		if (hit.parent.gameObject!=gameObject) return;
		EventDispatcher.Button_Event(buttonSet.buttonEvent);
	}
}
