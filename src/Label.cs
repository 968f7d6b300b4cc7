/*
 * Copies text, layout and colors from the parent LabelSet into a TextStroke at start. Each frame
 * it then mirrors text changes and re-tints the fill when the set's color changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Label : MonoBehaviour {
	
	public Transform labelBG;
	public TextStroke labelText;
	
	LabelSet labelSet;
	void Start () 
	{
		labelSet=(LabelSet)transform.parent.GetComponent("LabelSet");
		labelText.text=labelSet.text;
		labelText.anchor=labelSet.anchor;
		labelText.align=labelSet.align;
		labelText.color=labelSet.color;
		labelText.stroke=labelSet.stroke;
		labelText.colorStroke=labelSet.colorStroke;
		labelText.Init();
	}
	void Update () 
	{
		if (labelText.text!=labelSet.text) labelText.text=labelSet.text;
		
		if (labelText.color!=labelSet.color)
		{
			labelText.color=labelSet.color;
			// SetColor recolors only the fill mesh, so the stroke keeps the color Init gave it.
			labelText.SetColor();
		}
	}
}
