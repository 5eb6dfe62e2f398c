/*
 * Each physics step polls the D-pad of all four gamepads and the arrow keys, turning any axis past
 * 0.3 or held key into a Command that GetInput hands to the InputCollector for the player slot
 * that device joined in. Keys and pads are read as held, so the same command is sent every step;
 * InputCollector.Cache keeps only a player's first command per input window and drops the rest.
 */
using UnityEngine;

public class InputWatcher : MonoBehaviour {
	
	InputCollector collector;

	void Start () {
		// The InputCollector is looked up on this same GameObject.
		collector = GetComponent<InputCollector>();
	}

	void FixedUpdate () {
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.One).x > 0.3f) {
			GetInput (Command.RIGHT, Commons.PlayerIndex.Pad1);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.One).x < -0.3f) {
			GetInput (Command.LEFT, Commons.PlayerIndex.Pad1);
		}
		// A diagonal passes both an x and a y test in one step; because x is checked first and
		// Cache keeps the first command, the horizontal direction wins.
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.One).y > 0.3f) {
			GetInput (Command.UP, Commons.PlayerIndex.Pad1);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.One).y < -0.3f) {
			GetInput (Command.DOWN, Commons.PlayerIndex.Pad1);
		}

		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Two).x > 0.3f) {
			GetInput (Command.RIGHT, Commons.PlayerIndex.Pad2);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Two).x < -0.3f) {
			GetInput (Command.LEFT, Commons.PlayerIndex.Pad2);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Two).y > 0.3f) {
			GetInput (Command.UP, Commons.PlayerIndex.Pad2);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Two).y < -0.3f) {
			GetInput (Command.DOWN, Commons.PlayerIndex.Pad2);
		}

		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Three).x > 0.3f) {
			GetInput (Command.RIGHT, Commons.PlayerIndex.Pad3);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Three).x < -0.3f) {
			GetInput (Command.LEFT, Commons.PlayerIndex.Pad3);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Three).y > 0.3f) {
			GetInput (Command.UP, Commons.PlayerIndex.Pad3);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Three).y < -0.3f) {
			GetInput (Command.DOWN, Commons.PlayerIndex.Pad3);
		}

		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Four).x > 0.3f) {
			GetInput (Command.RIGHT, Commons.PlayerIndex.Pad4);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Four).x < -0.3f) {
			GetInput (Command.LEFT, Commons.PlayerIndex.Pad4);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Four).y > 0.3f) {
			GetInput (Command.UP, Commons.PlayerIndex.Pad4);
		}
		if (GamepadInput.GamePad.GetAxis (GamepadInput.GamePad.Axis.Dpad, GamepadInput.GamePad.Index.Four).y < -0.3f) {
			GetInput (Command.DOWN, Commons.PlayerIndex.Pad4);
		}

		// Keyboard arrows follow the same order, left, right, up, down, so holding left and up
		// sends LEFT first.
		if (Input.GetKey("left")) {
			GetInput(Command.LEFT, Commons.PlayerIndex.Keyboard);
		}
		if (Input.GetKey("right")) {
			GetInput(Command.RIGHT, Commons.PlayerIndex.Keyboard);
		}
		if (Input.GetKey("up")) {
			GetInput(Command.UP, Commons.PlayerIndex.Keyboard);
		}
		if (Input.GetKey("down")) {
			GetInput(Command.DOWN, Commons.PlayerIndex.Keyboard);
		}
	}

	/// <summary>
	/// Finds the join slot for the device; a device that never joined matches no slot and the
	/// command is dropped.
	/// </summary>
	public void GetInput (Command command, Commons.PlayerIndex index) {
		for (int i = 0; i < Commons.NUM_PLAYERS; i++ ) {
			if (Commons.playersIndex[i] == index ) {
				// The slot number, not the device, is the player index Cache uses for its flags
				// and lights.
				collector.Cache (command, i);
			}
		}
	}
}
