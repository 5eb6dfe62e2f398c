using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputCollector : MonoBehaviour {
	private bool[] commandFlags;
	private Queue<Command> commandCache;
	public Player player;
	public PlayerLights lights;
	public TurnText turnText;
	/// <summary>
	/// Fewer players get more turns: with 2 players and turn_count 8, there are 10.
	/// </summary>
	private int turnCount = Commons.turn_count + (Commons.MAX_PLAYERS-Commons.NUM_PLAYERS);
	private float timeout;
	private bool receiving;



	// Use this for initialization
	void Start () {
		commandFlags = new bool[Commons.NUM_PLAYERS];
		for (int i = 0; i < Commons.NUM_PLAYERS; i++) {
			commandFlags[i] = false;
		}
		commandCache = new Queue<Command>();
		InitCommandsRecording();
	}
	
	// Update is called once per frame
	void Update () {
		if (timeout > 0f) {
			timeout -= Time.deltaTime;
		} else {
			ActuateCommands();
		}
	}

	public Command GetNextCommand() {
		return commandCache.Dequeue();
	}

	/// <summary>
	/// Only a player's first command in a turn's input window is kept, queued in arrival order.
	/// Returns true when it completes the set and starts the moves.
	/// </summary>
	public bool Cache (Command c, int player) {
		if(receiving && !commandFlags[player]) {
			commandCache.Enqueue(c);
			commandFlags[player] = true;
			lights.SetReady(player);

			bool checker = true;
			foreach (bool f in commandFlags) {
				checker = checker && f;
			}
			if (checker) {
				ActuateCommands();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Not a pure query: an empty queue ends the turn, opening the next input window or loading
	/// GameOver.
	/// </summary>
	public bool IsEmpty() {
		if(commandCache.Count == 0) {
			turnCount--;
			InitCommandsRecording();
		}
		return commandCache.Count == 0;
	}

	private void InitCommandsRecording() {
		if (turnCount > 0) {
			timeout = 5f;
			receiving = true;
			for (int i = 0; i < commandFlags.Length; i++) {
				commandFlags[i] = false;
			}
			lights.Reset();
			turnText.SetTurnText(turnCount);
		}
		else {
			Application.LoadLevel("GameOver");
		}
	}

	private void ActuateCommands() {
		// Update calls this every frame once time runs out, so this flag limits Go to once per
		// turn.
		if(receiving) {
			player.Go();
			receiving = false;
		}
	}
}
