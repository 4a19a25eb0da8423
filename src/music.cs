using UnityEngine;

public class music : MonoBehaviour {

	public AudioClip bg;

	// Use this for initialization
	public void Start () 
	{
		// 0, also when never set, means the music plays.
		if(PlayerPrefs.GetInt("music") == 0)
		{
			audio.loop = true;
			audio.clip = bg;
			audio.Play();
		}
	} 
	// Update is called once per frame
	public void Update () {
	
	}
}
