/*
 * Scales child Text sizes, inactive included, by height/360: 20 becomes 40 at 720.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontSizer : MonoBehaviour 
{
	private void Start () 
	{
		Text[] texts = GetComponentsInChildren<Text>(true);
		foreach (Text text in texts)
		{
			text.fontSize = (int)(text.fontSize * Screen.height / 360.0f);
		}
	}
}
