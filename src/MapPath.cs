/*
 * Places two flags on a map, one at the stored user's distance and one at the car's current
 * distance. Each distance picks the first level whose checkpoint is not below it. The share of
 * that level covered then maps to a point along the level's chain of cubes named Cube 1, Cube 2
 * and so on, whose x scales give their lengths.
 */
using UnityEngine;

public class MapPath : MonoBehaviour 
{
	public Level[] levels;
	
	public Transform[] mapPath;
	int indexLevel;
	public Transform flagPoint;
	public Transform flag;
	public Transform flagPointEnd;
	public Transform flagEnd;
		
	public Car car;
	
	public void CalcPosition()
	{
		SetFlag(GameObject.Find("Game").GetComponent<DataLoader>().curUser.distance, flagPointEnd, flagEnd);
		SetFlag(car.distance, flagPoint, flag);
	}
	void SetFlag(float distance, Transform flagPoint, Transform flag)
	{
		Transform mapPath=null;
		float checkPoint0=0;
		for (int i=0; i<levels.Length; i++)
		{
			// The first level with checkPoint >= distance wins; checkPoint0 keeps the previous
			// level's checkpoint, or 0 for the first level.
			if (levels[i].checkPoint>=distance)
			{
				indexLevel=i;
				mapPath=this.mapPath[i];
				break;
			}
			checkPoint0=levels[i].checkPoint;
		}
		// A distance past every checkpoint counts as the last level's checkpoint, the end of the
		// last path.
		if (mapPath==null)
		{
			indexLevel=levels.Length-1;
			mapPath=this.mapPath[this.mapPath.Length-1];
			checkPoint0=levels[indexLevel].startPoint;
			distance=levels[indexLevel].checkPoint;
		}
		
		float length=0.0f;
		foreach (Transform trf in mapPath)
		{
			length+=trf.localScale.x;
		}


		// Example: previous checkpoint 100, this one 300, distance 200 and cubes totalling 40 give
		// l = 100*40/200 = 20.
		float l=(distance-checkPoint0)*length/(levels[indexLevel].checkPoint-checkPoint0);
		float curLength=0;
		for (int i=1; i<=mapPath.childCount; i++)
		{
			Transform trf=mapPath.FindChild("Cube "+i.ToString());
			float preLength=curLength;
			curLength+=trf.localScale.x;
			// Cubes are summed in name order until the total reaches l; the flag then moves from
			// that cube's center by half its length minus how far l reaches into it, e.g. length
			// 10 reached 3 into gives +2.
			if (curLength>=l)
			{
				flagPoint.position=trf.position;
				flagPoint.rotation=trf.rotation;
				flagPoint.Translate(trf.localScale.x/2-(l-preLength), 0, -2);
				flag.position=flagPoint.position;
				break;
			}
		}
	}
}
