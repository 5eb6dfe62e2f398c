/*
 * Plays each job through the levels that Levels.Load builds, stepping 0.1 s frames with
 * Levels.Frame and reading results off named objects. Helpers search Engine.objects by name, so
 * each test loads its level first. For Main, StartMain sets Commons.NUM_PLAYERS and playersIndex
 * before building, then runs one frame so every Start has run. Engine, pad and Commons state are
 * static, so tests run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using GamepadInput;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Commons.PlayerIndex;

// The stand-in engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of shared/JOBS.md, played through the levels that the start builds, in 0.1 s frames.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Throws if no object of that name exists in the current level.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

	static string TextOf(string name) => Find(name).GetComponent<Text>().text;

	static bool Lit(int slot) => Find("Light" + (slot + 1)).activeSelf;

	static Vector3 PlayerPosition => Find("Player").transform.position;

	static void Play(params string[] lines)
	{
		foreach (string line in lines)
		{
			Levels.Frame(line);
		}
	}

	static void Wait(int frames) => Play(Enumerable.Repeat("", frames).ToArray());

	static void StartMain(bool stub, params Commons.PlayerIndex[] devices)
	{
		// Devices fill the slots in the given order, so slot 0 is the first device.
		Commons.NUM_PLAYERS = devices.Length;
		devices.CopyTo(Commons.playersIndex, 0);
		Levels.stub = stub;
		Levels.Load("Main");
		Play("");
	}

	[Fact]
	public void LobbyJoinsEachDeviceOnceUpToFourThenCountsDownToMain()
	{
		Levels.Load("Lobby");
		Play("pad2.start", "keypadenter");
		Assert.Equal("Added Keyboard", TextOf("Notification"));
		Assert.Equal("6.9 left to play", TextOf("PlayerCounter"));
		// The repeated pad2.start and return are already joined and must not join again, and pad4
		// arrives after four players.
		Play("pad2.start return", "pad1.start", "pad3.start", "pad4.start");
		Assert.Equal(new[] { Pad2, Keyboard, Pad1, Pad3 }, Commons.playersIndex);
		Assert.Equal(4, Commons.NUM_PLAYERS);
		Wait(10);
		Assert.False(Find("Notification").activeSelf);
		Wait(60);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void CameraShowsHalfTheTargetHeightInUnits()
	{
		Levels.Load("Lobby");
		Play("");
		Assert.Equal(6.5f, Camera.main.orthographicSize);
	}

	[Fact]
	public void FontsScaleWithTheScreenHeight()
	{
		Levels.Load("Lobby");
		Play("");
		Assert.Equal(28, Find("PlayerCounter").GetComponent<Text>().fontSize);
	}

	[Fact]
	public void GoalFlashesRedSixTimesAndEndsOnItsColour()
	{
		StartMain(false, Pad1, Pad2);
		List<Color> colours = new List<Color>();
		for (int i = 0; i < 7; i++)
		{
			colours.Add(Find("Goal").GetComponent<Renderer>().material.color);
			Play("");
		}
		Color red = Color.red, white = Color.white;
		// Each colour is read before the next frame, so the first sample comes after StartMain's
		// single frame.
		Assert.Equal(new[] { red, white, red, white, red, white, white }, colours);
	}

	[Fact]
	public void DirectionsReachTheSlotOfTheDeviceThatJoined()
	{
		StartMain(false, Pad3, Keyboard);
		// Engine.Frame is called directly because Levels.Frame would clear this tilt, so Pad3
		// holds x = 0.3 for exactly one frame.
		GamePad.pads[3].dPad = new Vector2(0.3f, 0);
		Engine.Frame(0.1f);
		Play("pad1.left");
		Assert.False(Lit(0) || Lit(1));
		// Pad3 joined first, so its command lights slot 0.
		Play("pad3.left pad3.up");
		Assert.True(Lit(0));
		Play("right");
		Wait(5);
		Assert.Equal(new Vector3(-1, 0, 0), PlayerPosition);
		Wait(5);
		Assert.Equal(new Vector3(0, 0, 0), PlayerPosition);
	}

	[Fact]
	public void TurnCarriesOutEachPlayersFirstCommandInArrivalOrder()
	{
		StartMain(false, Pad1, Pad2);
		Assert.Equal("10 turns left", TextOf("TurnText"));
		Play("pad2.up", "pad2.left");
		Assert.True(Lit(1) && !Lit(0));
		Play("pad1.right");
		Wait(5);
		Assert.Equal(new Vector3(0, 1, 0), PlayerPosition);
		Wait(5);
		Assert.Equal(new Vector3(1, 1, 0), PlayerPosition);
		Wait(5);
		Assert.Equal("9 turns left", TextOf("TurnText"));
		Assert.False(Lit(0) || Lit(1));
	}

	[Fact]
	public void TimedOutWindowCarriesOutWhatCameAndTheLastTurnLoadsGameOver()
	{
		StartMain(false, Pad1, Pad2, Pad3, Keyboard);
		Assert.Equal("8 turns left", TextOf("TurnText"));
		Play("down");
		Wait(52);
		// Too late for this turn: the window has closed and the moves are under way.
		Play("pad1.up");
		Wait(9);
		Assert.Equal(new Vector3(0, -1, 0), PlayerPosition);
		Assert.Equal("7 turns left", TextOf("TurnText"));
		Wait(7 * 57);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void OneKeyboardCyclesOverTheJoinedPlayers()
	{
		StartMain(true, Pad1, Pad2);
		// With the watcher stub, the one keyboard gives its commands to slot 0 and then to slot 1.
		Play("left", "", "right");
		Assert.True(Lit(0) && Lit(1));
		Wait(15);
		Play("up");
		Assert.True(Lit(0) && !Lit(1));
	}

	[Fact]
	public void GameOverPlaysItsMovieOnTheMaterial()
	{
		Levels.Load("GameOver");
		Play("");
		Assert.True(((MovieTexture)Find("Video").GetComponent<Renderer>().material.mainTexture).isPlaying);
	}
}
