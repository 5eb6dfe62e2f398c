using UnityEngine;

public class InputWatcherStub : MonoBehaviour {

	public InputCollector collector;
	private int currentPlayer;

	void Start () {
		currentPlayer = 0;
	}
	
	void Update () {
		if (Input.GetKeyDown("left")) {
			GetInput(Command.LEFT);
		}
		if (Input.GetKeyDown("right")) {
			GetInput(Command.RIGHT);
		}
		if (Input.GetKeyDown("up")) {
			GetInput(Command.UP);
		}
		if (Input.GetKeyDown("down")) {
			GetInput(Command.DOWN);
		}
	}

	/// <summary>
	/// Each key press goes to the next player slot, cycling over the joined players, so one keyboard
	/// drives every player.
	/// </summary>
	private void GetInput(Command c) {
		collector.Cache(c, currentPlayer);
		currentPlayer = (currentPlayer + 1) % Commons.NUM_PLAYERS;
	}
}
