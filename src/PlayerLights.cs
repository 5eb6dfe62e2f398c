using UnityEngine;

public class PlayerLights : MonoBehaviour 
{
	/// <summary>
	/// Light i belongs to player slot i.
	/// </summary>
	public GameObject[] lights;

	public void SetReady (int player) 
	{
		lights[player].SetActive (true);
	}

	public void Reset () 
	{
		foreach (GameObject light in lights)
		{
			light.SetActive (false);
		}
	}
}
