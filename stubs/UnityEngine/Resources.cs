// Stand-in for Unity's Resources: loads from the Resources/ folder of this project. A layout or
// prefab is a .txt file, one object a line, its children indented below it:
//   Name #Tag inactive Component Component.member=value ...
// #Tag sets the tag, "inactive" starts the object inactive, a type name adds that component, and
// Type.member=value sets a field or property of it (@Name: an object of the same file, else a
// prefab in Resources; a,b,c: a list; "..." keeps spaces). Sounds are .wav, pictures .png.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine {

	public sealed class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static string Root {
			get {
				string env = Environment.GetEnvironmentVariable("CHECKERS_RESOURCES");
				if (env != null) return env;
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
				return "Resources";
			}
		}

		public static Object Load(string path) {
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) {
				// Unity also gives null for a missing asset, but without this log line.
				Debug.Log("Resources.Load: nothing at " + path);
				return null;
			}
			switch (Path.GetExtension(file)) {
			case ".txt":
				asset = LoadLayout(File.ReadAllLines(file));
				break;
			case ".wav":
				asset = new AudioClip { seconds = WavSeconds(File.ReadAllBytes(file)) };
				break;
			default:
				asset = new Texture2D();
				break;
			}
			asset.name = Path.GetFileName(path);
			return loaded[path] = asset;
		}

		static float WavSeconds(byte[] wav) {
			int byteRate = BitConverter.ToInt32(wav, 28);
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
				if (System.Text.Encoding.ASCII.GetString(wav, at, 4) == "data") return (float)BitConverter.ToInt32(wav, at + 4) / byteRate;
			return 0;
		}

		static Dictionary<string, Type> componentTypes;

		static Type FindType(string name) {
			if (componentTypes == null)
				componentTypes = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.Where(t => typeof(Component).IsAssignableFrom(t)).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
			Type type;
			if (!componentTypes.TryGetValue(name, out type)) throw new FormatException("layout: no component type " + name);
			return type;
		}

		// Builds the objects of a layout outside the scene, as a prefab for Instantiate.
		static GameObject LoadLayout(string[] lines) {
			List<KeyValuePair<int, GameObject>> open = new List<KeyValuePair<int, GameObject>>();
			List<Action<Dictionary<string, GameObject>>> links = new List<Action<Dictionary<string, GameObject>>>();
			Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();
			GameObject top = null;
			foreach (string line in lines) {
				string text = line.Trim();
				if (text.Length == 0 || text.StartsWith("//")) continue;
				int depth = line.Length - line.TrimStart().Length;
				string[] words = Regex.Matches(text, "(?:\"[^\"]*\"|\\S)+").Cast<Match>().Select(m => m.Value).ToArray();
				GameObject go = new GameObject(words[0].Trim('"'), false);
				open.RemoveAll(o => o.Key >= depth);
				if (open.Count > 0) go.transform.parent = open[open.Count - 1].Value.transform;
				else top = go;
				open.Add(new KeyValuePair<int, GameObject>(depth, go));
				if (!byName.ContainsKey(go.name)) byName[go.name] = go;
				foreach (string word in words.Skip(1)) {
					int eq = word.IndexOf('=');
					if (word.StartsWith("#")) go.tag = word.Substring(1);
					else if (word == "inactive") go.active = false;
					else if (eq < 0) go.Attach((Component)Activator.CreateInstance(FindType(word)));
					else links.Add(Setter(go, word.Substring(0, eq), word.Substring(eq + 1).Trim('"')));
				}
			}
			foreach (Action<Dictionary<string, GameObject>> link in links) link(byName);
			return top;
		}

		static Action<Dictionary<string, GameObject>> Setter(GameObject go, string target, string value) {
			string[] parts = target.Split('.');
			Component component = go.components.Last(c => c.GetType().Name == parts[0]);
			MemberInfo member = null;
			for (Type t = component.GetType(); member == null; t = t.BaseType)
				member = t.GetMember(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault();
			Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
			return byName => {
				object v = Convert(type, value, byName);
				if (member is FieldInfo) ((FieldInfo)member).SetValue(component, v);
				else ((PropertyInfo)member).SetValue(component, v);
			};
		}

		static object Convert(Type type, string value, Dictionary<string, GameObject> byName) {
			if (value.StartsWith("@")) {
				GameObject go;
				if (!byName.TryGetValue(value.Substring(1), out go)) go = (GameObject)Load(value.Substring(1));
				return type == typeof(GameObject) ? go : (object)go.components.First(type.IsInstanceOfType);
			}
			if (type == typeof(string[])) return value.Length == 0 ? new string[0] : value.Split(',');
			if (type.IsEnum) return Enum.Parse(type, value);
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
