/*
 * Builds the high-score table from DataLoader's users, sorting that shared array in place by
 * descending score. Four columns are filled line by line: the current user's row appears only in
 * the highlighted pair, and the other pair gets a blank line to stay aligned.
 */
using UnityEngine;

public class WindowHighScore : MonoBehaviour 
{
	public LabelSet usersText;
	public LabelSet scoreText;
	public LabelSet curUserText;
	public LabelSet curScoreText;
	public MapPath 	mapPath;
	
	public void UpdateList()
	{
		User[] users 	= GameObject.Find("Game").GetComponent<DataLoader>().users;
		User curUser 	= GameObject.Find("Game").GetComponent<DataLoader>().curUser;
		//BubbleSort
		for(int i=0; i<users.Length-1; i++)
		{
			for(int j=0; j<users.Length-1; j++)
			{
				User u1 = users[j];
				User u2 = users[j+1];
				if((u1 == null) || (u2 == null))
					continue;
				if(u1.score < u2.score)
				{
					users[j] 	= u2;
					users[j+1] 	= u1;
				}
			}
		}
		
		usersText.text = string.Empty;
		scoreText.text = string.Empty;
		curUserText.text = string.Empty;
		curScoreText.text = string.Empty;
		for(int i=0; i<users.Length; i++)
		{
			User user = users[i];
			if(user == null)
				continue;
			// Every row adds one line to all four texts, leaving the pair that does not show it
			// blank.
			if(user != curUser)
			{
				usersText.text += user.name + "\n";
				scoreText.text += user.score + "\n";
				curUserText.text += "\n";
				curScoreText.text += "\n";
			}
			else
			{
				usersText.text += "\n";
				scoreText.text += "\n";
				curUserText.text += curUser.name + "\n";
				curScoreText.text += curUser.score + "\n";
			}
		}
	}
}
