/*
 * Keeps static volume settings and applies them to sound effects and to one current music track.
 * Play registers looping effects in a fixed table so that later volume changes and pausing reach
 * them. PlayMusic swaps the current track for a named child of the Music object. Pausing mutes by
 * setting volume to zero without stopping playback. Unpausing restores the volumes through the
 * setters.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	/// <summary>
	/// The table has 30 slots; once every slot is filled, AddSound drops further looping sounds
	/// without any notice.
	/// </summary>
	static GameObject[] sounds=new GameObject[30];
	
	public static float soundVolume;
	public static float musicVolume;

	public static GameObject curMusic;
	
	public static void Play(GameObject obj){
		if (obj.audio==null)return;
		obj.audio.volume=soundVolume;
		obj.audio.Play();
		if (obj.audio.loop)AddSound(obj);
	}
	
	public static void PlayMusic(string name){
		GameObject music=GameObject.Find("Music").transform.FindChild(name).gameObject;
		if (curMusic!=null)curMusic.audio.Stop();
		curMusic=music;
		curMusic.audio.volume=musicVolume;
		curMusic.audio.Play();
	}
	
	public static void SetSoundVolume(float v){
		soundVolume=v;
		for (int n=0;n<sounds.Length;n++){
			if (sounds[n]==null)continue;
			sounds[n].audio.volume=soundVolume;
		}
	}
	
	public static void SetMusicVolume(float v){
		musicVolume=v;
		if (curMusic!=null)
		curMusic.audio.volume=musicVolume;
	}
	
	private static void AddSound(GameObject obj){
		// An object already in the table is not added again, so replaying a loop never takes a
		// second slot.
		if (System.Array.IndexOf(sounds, obj)>=0)return;
		for (int n=0;n<sounds.Length;n++){
			if (sounds[n]==null)
			{
				sounds[n]=obj;
				return;
			}
		}
	}
	
	public static void Pause(bool pause){
		if (pause){
			for (int n=0;n<sounds.Length;n++){
				if (sounds[n]==null)continue;
				// Volume is zeroed and playback is not stopped, so looping clips keep their
				// position and resume audibly on unpause.
				sounds[n].audio.volume=0;
			}
			if (curMusic!=null)
			curMusic.audio.volume=0;
		}else{
			SetSoundVolume(soundVolume);
			SetMusicVolume(musicVolume);
		}
		
	}
	
	public static void OffAllSounds(){
		for (int n=0;n<sounds.Length;n++){
			if (sounds[n]==null)continue;
			sounds[n].audio.volume=0;
			// Cleared slots are forgotten, so later SetSoundVolume calls no longer reach those
			// objects and they stay at volume zero.
			sounds[n]=null;
		}
	}
}
