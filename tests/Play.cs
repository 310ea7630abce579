using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game on fresh prefs and plays it through the start's own commands.</summary>
public abstract class Play : IDisposable {
	protected readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	protected Play () {
		File.Delete(prefs);
		PlayerPrefs.path = prefs;
		Host.Output = output;
		IAP.paid = false;
		IAP.billingSupported = true;
		FacebookCombo.loginError = FacebookCombo.reauthorizationError = Facebook.postError = null;
		TwitterCombo.loginError = TwitterCombo.postError = null;
		FacebookCombo.logout();
		TwitterCombo.logout();
	}

	/// <summary>Sets prefs, starts at Splash and carries out the commands.</summary>
	protected void Run (string commands, params (string key, int value)[] preset) {
		foreach (var p in preset) {
			PlayerPrefs.SetInt(p.key, p.value);
		}
		Scenes.Start(640, 960);
		More(commands);
	}

	protected void More (string commands) {
		Program.Run(new StringReader(commands.Replace(';', '\n')));
		Assert.Empty(Host.Errors);
	}

	/// <summary>From the splash to the main menu.</summary>
	protected const string ToMenu = "wait 4;tap beginCollider;wait 2;";

	/// <summary>From the splash to the first level.</summary>
	protected const string ToLevel = ToMenu + "load Act 1 1;wait 2;";

	/// <summary>Everything printed so far, with "\n" line ends.</summary>
	protected string Out { get { return output.ToString().Replace("\r", ""); } }

	/// <summary>The text of the shown alert, or null when none is up.</summary>
	protected static string Alert { get { return Host.Find("guiT") ? Get<TextMesh>("guiT").text : null; } }

	protected static T Get<T> (string name) where T : class {
		return Host.Find(name).GetComponent<T>();
	}

	public void Dispose () {
		File.Delete(prefs);
	}
}
