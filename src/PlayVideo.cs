using UnityEngine;

public class PlayVideo : MonoBehaviour {
	public MovieTexture movText;
	// Use this for initialization
	void Start () {
		// Puts the movie on this object's material, then starts playback.
		GetComponent<Renderer>().material.mainTexture = movText;
		movText.Play();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
