/*
 * Draws outlined text with child TextMeshes: Text Mesh 0 is the fill, and Text Mesh 1 to 8, when
 * present, are offset copies forming the outline. Callers set text, anchor, align, colors and
 * stroke, then call Init, which copies these into the meshes, places the outline copies and colors
 * them. Update does nothing before Init and afterwards only keeps the mesh text in step with the
 * text field.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextStroke : MonoBehaviour {
	
	/// <summary>
	/// Init reads all these inputs, and only text is read again later, by Update.
	/// </summary>
	public string text;
	public TextAnchor anchor;
	public TextAlignment align;
	public Color color;
	public float stroke;
	public Color colorStroke;
	
	TextMesh textMesh0;
	TextMesh textMesh1;
	TextMesh textMesh2;
	TextMesh textMesh3;
	TextMesh textMesh4;
	TextMesh textMesh5;
	TextMesh textMesh6;
	TextMesh textMesh7;
	TextMesh textMesh8;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// No meshes exist before Init has run, so nothing is updated.
		if (textMesh0==null) return;
		
		if (text!=textMesh0.text)
		{
			textMesh0.text=text;
			// The outline copies are updated only if Init found them.
			if (textMesh1!=null)
			{
				textMesh1.text=text;
				textMesh2.text=text;
				textMesh3.text=text;
				textMesh4.text=text;
				textMesh5.text=text;
				textMesh6.text=text;
				textMesh7.text=text;
				textMesh8.text=text;
			}
		}
	}
	
	public void Init()
	{
		// The grandparent's scale is set to 1 while the meshes are set up and is restored to its
		// saved value at the end.
		Vector3 standScale=transform.parent.parent.localScale;
		transform.parent.parent.localScale=new Vector3(1.0f, 1.0f, 1.0f);
		textMesh0=(TextMesh) transform.FindChild("Text Mesh 0").GetComponent("TextMesh");
		{
			// The presence of Text Mesh 1 is taken to mean all eight outline meshes exist.
			if (transform.FindChild("Text Mesh 1")!=null)
			{
			textMesh1=(TextMesh) transform.FindChild("Text Mesh 1").GetComponent("TextMesh");
			textMesh2=(TextMesh) transform.FindChild("Text Mesh 2").GetComponent("TextMesh");
			textMesh3=(TextMesh) transform.FindChild("Text Mesh 3").GetComponent("TextMesh");
			textMesh4=(TextMesh) transform.FindChild("Text Mesh 4").GetComponent("TextMesh");
			textMesh5=(TextMesh) transform.FindChild("Text Mesh 5").GetComponent("TextMesh");
			textMesh6=(TextMesh) transform.FindChild("Text Mesh 6").GetComponent("TextMesh");
			textMesh7=(TextMesh) transform.FindChild("Text Mesh 7").GetComponent("TextMesh");
			textMesh8=(TextMesh) transform.FindChild("Text Mesh 8").GetComponent("TextMesh");
			}
		}
		
		textMesh0.anchor=anchor;
		if (textMesh1!=null)
		{
		textMesh1.anchor=anchor;
		textMesh2.anchor=anchor;
		textMesh3.anchor=anchor;
		textMesh4.anchor=anchor;
		textMesh5.anchor=anchor;
		textMesh6.anchor=anchor;
		textMesh7.anchor=anchor;
		textMesh8.anchor=anchor;
		}
		
		textMesh0.alignment=align;
		if (textMesh1!=null)
		{
		textMesh1.alignment=align;	
		textMesh2.alignment=align;	
		textMesh3.alignment=align;	
		textMesh4.alignment=align;	
		textMesh5.alignment=align;	
		textMesh6.alignment=align;	
		textMesh7.alignment=align;	
		textMesh8.alignment=align;	
		}
		
		// Each outline copy sits 0.1*stroke away in one of eight directions at z 0.01; e.g. stroke
		// 2 puts Text Mesh 1 at (-0.2, 0.2).
		float s=0.1f;
		if (textMesh1!=null)
		{
		textMesh1.transform.localPosition=new Vector3(-s*stroke, s*stroke, 0.01f);
		textMesh2.transform.localPosition=new Vector3(s*stroke, s*stroke, 0.01f);
		textMesh3.transform.localPosition=new Vector3(-s*stroke, -s*stroke, 0.01f);
		textMesh4.transform.localPosition=new Vector3(s*stroke, -s*stroke, 0.01f);
		textMesh5.transform.localPosition=new Vector3(-s*stroke, 0.0f*stroke, 0.01f);
		textMesh6.transform.localPosition=new Vector3(s*stroke, 0.0f*stroke, 0.01f);
		textMesh7.transform.localPosition=new Vector3(0.0f*stroke, -s*stroke, 0.01f);
		textMesh8.transform.localPosition=new Vector3(0.0f*stroke, s*stroke, 0.01f);
		}
		
		// Reading renderer.material gives each mesh its own material instance in Unity, so each
		// color affects that mesh alone.
		textMesh0.renderer.material.SetColor("_Color", color);
		if (textMesh1!=null)
		{
		textMesh1.renderer.material.SetColor("_Color", colorStroke);
		textMesh2.renderer.material.SetColor("_Color", colorStroke);
		textMesh3.renderer.material.SetColor("_Color", colorStroke);
		textMesh4.renderer.material.SetColor("_Color", colorStroke);
		textMesh5.renderer.material.SetColor("_Color", colorStroke);
		textMesh6.renderer.material.SetColor("_Color", colorStroke);
		textMesh7.renderer.material.SetColor("_Color", colorStroke);
		textMesh8.renderer.material.SetColor("_Color", colorStroke);
		}
		transform.parent.parent.localScale=standScale;
		
		// With stroke 0 all eight copies would sit on the fill's x and y, so their objects are
		// destroyed.
		if (stroke==0)
		{
			if (textMesh1!=null)
			{
			Destroy(textMesh1.gameObject);
			Destroy(textMesh2.gameObject);
			Destroy(textMesh3.gameObject);
			Destroy(textMesh4.gameObject);
			Destroy(textMesh5.gameObject);
			Destroy(textMesh6.gameObject);
			Destroy(textMesh7.gameObject);
			Destroy(textMesh8.gameObject);
			}
		}
	}
	/// <summary>
	/// Recolors only the fill; the outline keeps the colorStroke that Init set.
	/// </summary>
	public void SetColor()
	{
		textMesh0.renderer.material.SetColor("_Color", color);
	}
}
