using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh install: no saved preferences, sound on, no mode, offline. The
/// scenes are the program's own, driven by its typed commands.
/// </summary>
public abstract class Play {

	protected Play() {
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		PhotonNetwork.Disconnect();
		GameManager.Instance.Sounds = 1;
		GameManager.Instance.Mode = 0;
		Time.timeScale = 1;
		AudioListener.volume = 1;
	}

	protected static void Open(string scene, params string[] commands) {
		Engine.Open(scene);
		Run(commands);
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands)
			Commands.Run(command);
	}

	/// <summary>What the commands print, as the player reads it.</summary>
	protected static string Printed(params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			Run(commands);
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static CoreGame Game { get { return Camera.main.GetComponent<CoreGame>(); } }
	protected static int Cash { get { return PlayerPrefs.GetInt("Cash"); } }

	/// <summary>Earns Cash as a player does, with the overlay's P key during a match.</summary>
	protected static void EarnCash(int hundreds) {
		Open("Football_Match", "wait 0.1");
		for (int i = 0; i < hundreds; i++)
			Run("key P");
	}
}
