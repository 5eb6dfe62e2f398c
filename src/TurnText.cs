/*
 * Writes "N turns left" into the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnText : MonoBehaviour 
{
	public void SetTurnText (int turnsLeft) 
	{
		GetComponent<Text>().text = turnsLeft + " turns left";
	}
}
