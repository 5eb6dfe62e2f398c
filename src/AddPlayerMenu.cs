/*
 * Runs the join screen: each frame it polls Start on four gamepads and Enter on the keyboard,
 * stores each new device in the shared Commons.playersIndex in join order, and flashes a notice.
 * Once Commons.MIN_PLAYERS have joined, a countdown runs and Main loads after it passes zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AddPlayerMenu : MonoBehaviour 
{

	private GamepadInput.GamepadState state;
	public GameObject notification;
	public GameObject playerCounter;
	public float timeToJoin = 7.0f;

	private void Start () 
	{
		Commons.NUM_PLAYERS = 0;
		notification.GetComponent<Text>().text = string.Empty;
		playerCounter.GetComponent<Text>().text = string.Empty;
	}

	private void Update () 
	{
		for (int index = 0; index < Commons.MAX_PLAYERS; index++) 
		{
			// Loop index 0 reads pad Index 1 and maps to PlayerIndex.Pad1.
			state = GamepadInput.GamePad.GetState((GamepadInput.GamePad.Index)(index+1), false);
			if (state.Start)
			{
				AddPlayer ((Commons.PlayerIndex) index);
			}
		}

		if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
		{
			AddPlayer(Commons.PlayerIndex.Keyboard);
		}

		if (Commons.NUM_PLAYERS >= Commons.MIN_PLAYERS)
		{
			if (timeToJoin < 0){
				Application.LoadLevel ("Main");
			}
			// Later joins don't reset the countdown; it keeps running from where it is.
			timeToJoin -= Time.deltaTime;
			playerCounter.GetComponent<Text>().text = timeToJoin.ToString("0.0") + " left to play";
		}
	}

	private void AddPlayer ( Commons.PlayerIndex index ) 
	{
		Debug.Log ("adding player " + index);
		// A device already in a slot, such as Start held over several frames, is ignored.
		for (int i = 0; i < Commons.NUM_PLAYERS; i++) {
			if ( Commons.playersIndex[i] == index )
			{
				return;
			}
		}

		if (Commons.NUM_PLAYERS >= Commons.playersIndex.Length)
		{
			return;
		}

		Commons.playersIndex[Commons.NUM_PLAYERS] = index;
		Commons.NUM_PLAYERS++;
		Debug.Log ("Player added " + index);
		notification.GetComponent<Text>().text = "Added " + index;
		// Restarting the coroutine gives each new join a full one-second notice.
		StopAllCoroutines ();
		StartCoroutine (BlinkNotification ());
	}

	private IEnumerator BlinkNotification () 
	{
		float blinkTime = 1.0f;
		notification.SetActive (true);
		while (blinkTime > 0) 
		{
			blinkTime -= Time.deltaTime;
			yield return null;
		}
		notification.SetActive (false);
	}
}
