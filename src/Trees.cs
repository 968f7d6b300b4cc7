/*
 * Spawns roadside trees at a rate set by density and scrolls them along with the road. Init
 * collects the child templates and deactivates them. Update adds deltaMove times 100 to
 * timeDensity. When timeDensity goes past density, it removes whole density steps and clones one
 * random template. The clone is placed to the left or right of the road at a random offset, and
 * its size changes with that offset. Each active child is then moved toward negative z and
 * destroyed once it passes minus startPoint.
 */
using UnityEngine;

public class Trees : MonoBehaviour {
	
	public float density=2f;
	public GameObject[] trees;
	float timeDensity;
	
	public void Init(){
		trees=new GameObject[transform.childCount];
		int n=0;
		foreach( Transform child in transform){
			trees[n]=child.gameObject;
			n++;
			child.gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.pause || !GameManager.play)return;
		// A density of zero would keep the subtraction loop below from ever ending, so it is
		// forced to 1.
		if (density==0)density=1;
		timeDensity+=GameManager.deltaMove *100;
		if (timeDensity>density){
			// The surplus is drained, so a frame spawns at most one tree; for example, density 2
			// and timeDensity 5.3 leave 1.3 and spawn one tree.
			while (timeDensity>density){
				timeDensity-=density;
			}
			int p=Random.Range(0,trees.Length);
			GameObject tree=(GameObject)(Instantiate(trees[p], transform.position, transform.rotation));
			tree.transform.parent=transform;
			
			float pos=Random.Range(0f,100f);
			
			// Either side is equally likely, at least 250 units from the center line.
			if (Random.Range(0,2)==0){
				tree.transform.Rotate(0,0.1f,0);
				tree.transform.localPosition=new Vector3(250+pos, 0, GameManager.startPoint);
			}
			else{
				tree.transform.Rotate(0,-0.1f,0);
				tree.transform.localPosition=new Vector3(-250-pos, 0, GameManager.startPoint);
			}
			
			// Width and height shift by the offset, while depth stays unchanged; with scale 1, pos
			// 80 gives minus 0.3 and a size of 1.3, and pos 0 gives 0.5.
			float scale=(50-pos)/100;
			tree.transform.localScale=new Vector3(tree.transform.localScale.x-scale,tree.transform.localScale.y-scale,tree.transform.localScale.z);
		}
		foreach( Transform child in transform){
			if (!child.gameObject.active)continue;
			child.Translate(0, 0, -GameManager.deltaMove*GameManager.startPoint*2);
			if (child.localPosition.z<-GameManager.startPoint){
				Destroy(child.gameObject);
			}
		}
		
	}
	
	public void Off(){
		foreach( Transform child in transform){
			if (!child.gameObject.active)continue;
			Destroy(child.gameObject,0.1f);
		}
	}
	
	public void On(){
		foreach( Transform child in transform){
			child.gameObject.SetActiveRecursively(false);
		}
	}
}
