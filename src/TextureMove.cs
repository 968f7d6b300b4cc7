using UnityEngine;

public class TextureMove : MonoBehaviour {
	
	public int direct;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.pause || !GameManager.play)return;
		
		float sx=renderer.material.mainTextureScale.x;
		// The step is scaled by the texture tiling so the apparent speed stays the same at any
		// scale.
		float x=renderer.material.mainTextureOffset.x+(direct*GameManager.deltaMove)*sx;
		// Keeps the offset within about -1 to 1 to avoid float drift; one whole offset looks the
		// same.
		if (x>1)x--;
		if (x<-1)x++;
		Vector2 v=new Vector2(x,renderer.material.mainTextureOffset.y);
		renderer.material.SetTextureOffset ("_MainTex", v);
	}
}
