/*
 * Shared static join state: only the first NUM_PLAYERS entries of playersIndex, in join order, are
 * valid.
 */
using UnityEngine;

public class Commons : MonoBehaviour 
{
	public const int MAX_PLAYERS = 4;
	public const int MIN_PLAYERS = 2;
	public static int NUM_PLAYERS = 0;
	public static PlayerIndex[] playersIndex = new PlayerIndex[MAX_PLAYERS];
	public static int turn_count = 8;
	
	public enum PlayerIndex
	{
		Pad1,
		Pad2,
		Pad3,
		Pad4,
		Keyboard,
		None
	}
}
