/*
 * Plain settings a Label reads: text, anchor, alignment, fill and stroke colors, and stroke width.
 */
using UnityEngine;

public class LabelSet : MonoBehaviour 
{
	public string text;
	public TextAnchor anchor;
	public TextAlignment align;
	public Color color;
	public float stroke;
	public Color colorStroke;
}
