using System;
using System.Diagnostics;
using System.IO;
using System.Text;

// A second copy of the program started beside the test's own, on the same services folder, as
// the README says; the test types to it and reads what it prints.
sealed class SecondCopy : IDisposable {
	readonly Process process;
	readonly StringBuilder output = new StringBuilder();

	public SecondCopy(string device, string facebookUser = null) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Checkers.Example.dll") + "\"") {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		start.Environment["CHECKERS_SERVICES"] = Environment.GetEnvironmentVariable("CHECKERS_SERVICES");
		start.Environment["CHECKERS_PREFS"] = Environment.GetEnvironmentVariable("CHECKERS_SERVICES") + "-" + device + ".txt";
		start.Environment["CHECKERS_DEVICE_ID"] = device;
		start.Environment["CHECKERS_FACEBOOK_USER"] = facebookUser;
		process = Process.Start(start);
		process.OutputDataReceived += (sender, line) => { lock (output) output.AppendLine(line.Data); };
		process.BeginOutputReadLine();
	}

	public string Output { get { lock (output) return output.ToString(); } }

	public void Type(params string[] lines) {
		foreach (string line in lines) process.StandardInput.WriteLine(line);
		process.StandardInput.Flush();
	}

	// Types the lines, then runs the test's own frames until the copy has printed the text.
	public bool Until(string text, float seconds, params string[] lines) {
		int from = Output.Length;
		Type(lines);
		return TestScene.Live(() => Output.IndexOf(text, from) >= 0, seconds);
	}

	// Runs the test's own frames until the copy has printed the text at any time.
	public bool Printed(string text, float seconds) {
		return TestScene.Live(() => Output.Contains(text), seconds);
	}

	public void Dispose() {
		try {
			Type("quit");
			if (!process.WaitForExit(5000)) process.Kill();
		} catch (Exception) {
		}
	}
}
