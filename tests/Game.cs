using System;
using System.IO;
using System.Runtime.CompilerServices;
using Player;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>The game as the player starts it, on a prefs folder of its own; commands as typed there.</summary>
	public sealed class Game : IDisposable
	{
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "slingshot-tests-" + Guid.NewGuid().ToString("N"));
		public Session Session { get; set; }
		/// <summary>The Facebook accounts file and the web service URL as the run began: a game sets them back when it ends.</summary>
		static string accounts, url;

		[ModuleInitializer]
		internal static void KeepSettings()
		{
			accounts = FB.AccountsFile;
			url = PRIDALINMultiplayerSocialManager.WebServiceURL;
		}

		public Game()
		{
			Engine.Reset();
			StartGame.Created = IAPCreator.created = false;
			PRIDALIN.InputX.enabled = true;
			Application.persistentDataPath = DataPath;
		}
		public Game(string scene) : this() { Start(scene); }

		public Game Start(string scene)
		{
			Session = Session.Start(scene, false);
			return this;
		}

		/// <summary>Runs the commands and returns what they printed.</summary>
		public string Run(params string[] commands)
		{
			StringWriter output = new StringWriter();
			foreach (string command in commands) Session.Execute(command, output);
			return output.ToString();
		}

		public void Dispose()
		{
			Engine.Reset();
			FB.AccountsFile = accounts;
			PRIDALINMultiplayerSocialManager.WebServiceURL = url;
			if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
		}
	}
}
