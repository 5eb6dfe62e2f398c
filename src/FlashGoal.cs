/*
 * Flashes the renderer between its starting color and red, toggling num_flash times every
 * timer_flash seconds; with an even count such as 6 it ends on the starting color.
 */
using UnityEngine;
using System.Collections;

public class FlashGoal : MonoBehaviour 
{
	public int num_flash = 6;
	public float timer_flash = 0.1f;
	private Color color_kitchen;

	// Use this for initialization
	void Start () 
	{
		color_kitchen = GetComponent<Renderer>().material.color;

		StartCoroutine("Flash");
	}

	IEnumerator Flash() 
	{
		for (int i = 0; i < num_flash; ++i) 
		{
			if (GetComponent<Renderer>().material.color == color_kitchen)
				GetComponent<Renderer>().material.color = Color.red;
			else
				GetComponent<Renderer>().material.color = color_kitchen;

			yield return new WaitForSeconds(timer_flash);
		}
	}
}
