// Stand-in for the online services' servers: each service keeps its state as one JSON file in a
// folder on this machine (CHECKERS_SERVICES, else "checkers-services" under the temp folder), so
// that two copies of the game started side by side meet there. Every change holds a lock file; a state left as it was is not written.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

public static class ServiceStore {
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	static string FileOf(string service) {
		return Path.Combine(Environment.GetEnvironmentVariable("CHECKERS_SERVICES") ?? Path.Combine(Path.GetTempPath(), "checkers-services"), service + ".json");
	}

	// Loads the service's state, lets change work on it, saves it and returns change's answer.
	public static R Update<T, R>(string service, Func<T, R> change) where T : new() {
		string file = FileOf(service);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		for (int tries = 0; ; tries++) {
			try {
				using (new FileStream(file + ".lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)) {
					string before = File.Exists(file) ? File.ReadAllText(file) : null;
					T state = before != null ? JsonSerializer.Deserialize<T>(before, options) : new T();
					R answer = change(state);
					string after = JsonSerializer.Serialize(state, options);
					if (after != before) {
						File.WriteAllText(file + ".new", after);
						File.Move(file + ".new", file, true);
					}
					return answer;
				}
			} catch (IOException) when (tries < 500) {
				Thread.Sleep(10);
			}
		}
	}

	public static DateTime Changed(string service) {
		return File.GetLastWriteTimeUtc(FileOf(service));
	}
}
