/*
 * Plain settings a Button reads from its parent: label text, fill and stroke colors, stroke width
 * and the event name to dispatch.
 */
using UnityEngine;

public class ButtonSet : MonoBehaviour 
{
	public string text;
	public Color color;
	public float stroke;
	public Color colorStroke;
	public string buttonEvent;
}
