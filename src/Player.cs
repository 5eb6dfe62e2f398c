using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour 
{
	public InputCollector collector;
	public float stepTime = 0.5f;

	public void Go () 
	{
		StartCoroutine (Move ());
	}

	private IEnumerator Move () 
	{
		// Waiting first lets ActuateCommands clear its flag before IsEmpty can open the next turn.
		yield return new WaitForSeconds (stepTime);
		while (!collector.IsEmpty ()) 
		{
			Command command = collector.GetNextCommand ();
			float x = command == Command.RIGHT ? 1 : command == Command.LEFT ? -1 : 0;
			float y = command == Command.UP ? 1 : command == Command.DOWN ? -1 : 0;
			transform.position += new Vector3 (x, y, 0);
			yield return new WaitForSeconds (stepTime);
		}
	}
}
