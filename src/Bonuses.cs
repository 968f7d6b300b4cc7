/*
 * Spawns at most one bonus at a time from this object's children, which Init gathers as templates
 * and deactivates. After every third random spawn a Water bonus is forced. Off removes spawned
 * clones and On hides every child.
 */
using UnityEngine;

public class Bonuses : MonoBehaviour 
{
	public Bonus[] bonuses;
	int	indexBonus;
	public GameObject curBonus;
	public void Init()
	{
		indexBonus = 3;
		bonuses = new Bonus[transform.childCount];
		int n = 0;
		foreach(Transform bonus in transform)
		{
			bonuses[n] = bonus.GetComponent<Bonus>();
			n++;
			bonus.gameObject.SetActiveRecursively(false);
		}
	}
	void Update () 
	{
		if((GameManager.pause)||(!GameManager.play))
			return;
		// A destroyed clone compares equal to null in Unity, which frees the slot for the next
		// spawn.
		if(curBonus != null)
			return;
		if(GameManager.car.parking)
			return;
		Bonus bonus = null;
		if(indexBonus <= 0)
		{
			indexBonus = 3;
			foreach(Bonus b in bonuses)
			{
				if(b.bonusTypes == BonusTypes.Water)
				{
					curBonus = b.Add();
					return;
				}
			}
		}
		else
			 bonus = bonuses[Random.Range(0, bonuses.Length)];
		if(bonus == null)
			return;
		// Insects are not spawned while nitro lasts.
		if((bonus.bonusTypes == BonusTypes.Insects)&&(GameManager.car.timeNitro > 0))
			return;
		curBonus = bonus.Respawn();
		if(curBonus != null)
			indexBonus--;
	}
	public void Off()			
	{
		foreach(Transform bonusObject in transform)
		{
			if(bonusObject.gameObject.active)
				Destroy(bonusObject.gameObject, 0.1f);
		}
	}
	public void On()			
	{
		foreach(Transform bonusObject in transform) 
		{
			bonusObject.gameObject.SetActiveRecursively(false);
		}
		
	}
}
