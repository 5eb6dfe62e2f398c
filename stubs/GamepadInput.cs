// Stand-in for the GamepadInput package: four pads whose Start button and D-pad the host sets.
using System.Linq;
using UnityEngine;

namespace GamepadInput
{
	public class GamepadState
	{
		public bool Start;
		public Vector2 dPad;
	}

	public static class GamePad
	{
		public enum Index { Any, One, Two, Three, Four }
		public enum Axis { Dpad }

		/// <summary>
		/// pads[(int)Index.One] to pads[(int)Index.Four]; the host sets them each frame.
		/// </summary>
		public static GamepadState[] pads = Enumerable.Range(0, 5).Select(i => new GamepadState()).ToArray();

		public static GamepadState GetState(Index index, bool raw) => pads[(int)index];

		public static Vector2 GetAxis(Axis axis, Index index) => pads[(int)index].dPad;
	}
}
