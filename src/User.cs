using System;

public class User{

    public String name;
	public int score;
	public int distance;
	public bool real;
	public User(String _name, int _score)
	{
		// Names are cut to 8 characters for the results table.
		if (_name.Length>8) _name=_name.Substring(0, 8);
		name=_name;
		score=_score;
		real=false;
		distance=0;
	}
}
