/*
 * Fits 6656 pixels at 512 per unit: half-height 6656 / 2 / 512 = 6.5 units.
 */
using UnityEngine;


public class CameraSize : MonoBehaviour 
{
	public float targetResolutionHeight = 6656;
	public float currentPixelToUnit = 512;

	void Start () 
	{
		Camera.main.orthographicSize = targetResolutionHeight / 2.0f / currentPixelToUnit;
	}
}
