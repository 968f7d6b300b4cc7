using System;

public class User{

    public String name;
	public int score;
	public int distance;
	public bool real;
	public User(String _name, int _score)
	{
		// Names are cut to 10 characters, as the name keyboard cuts them, so a saved name reads
		// back whole.
		if (_name.Length>10) _name=_name.Substring(0, 10);
		name=_name;
		score=_score;
		real=false;
		distance=0;
	}
}
