// Stand-in for the Unity engine (UnityEngine): values, rendering, sound and the device.
using System;
using System.IO;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;
	}

	public struct Mathf {
		public static int Max(int a, int b) {
			return Math.Max(a, b);
		}

		public static int RoundToInt(float f) {
			return (int)Math.Round(f);
		}
	}

	public sealed class Random {
		static readonly System.Random random = new System.Random();

		// The upper bound is excluded for whole numbers and included for floats, as in Unity.
		public static int Range(int min, int max) {
			return max <= min ? min : random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public sealed class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public sealed class Screen {
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	// The stand-in device. CHECKERS_DEVICE_ID tells two copies on one machine apart.
	public sealed class SystemInfo {
		public static string deviceModel { get { return "samsung GT-I9300"; } }
		public static string deviceName { get { return "stand-in phone"; } }
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("CHECKERS_DEVICE_ID") ?? "device-1"; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	public class Texture : Object {
	}

	public sealed class Texture2D : Texture {
	}

	public class Material : Object {
		public Color color { get; set; }
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component {
		Material ownMaterial;

		public bool enabled { get; set; } = true;
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }
	}

	public class MeshRenderer : Renderer {
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider {
	}

	public sealed class Animation : Behaviour {
		internal string playing;

		public bool Play() {
			playing = name;
			return true;
		}

		public bool Play(string animation) {
			playing = animation;
			return true;
		}

		public void Stop() {
			playing = null;
		}
	}

	public sealed class AudioClip : Object {
		internal float seconds;

		public float length { get { return seconds; } }
	}

	// Plays nothing aloud: prints the clip it plays, and a source is busy for the length of its clip
	// on the frame clock.
	public sealed class AudioSource : Behaviour {
		float endsAt = float.MinValue;

		public AudioClip clip { get; set; }
		public bool isPlaying { get { return Engine.time < endsAt; } }

		public void Play() {
			endsAt = Engine.time + (clip == null ? 0 : clip.length);
			if (clip != null) Console.WriteLine("  [" + name + "] " + clip.name);
		}
	}

	public class GUIElement : Behaviour {
	}

	public sealed class GUIText : GUIElement, IScreenText {
		string shown = "";

		public string text { get { return shown; } set { shown = TouchScreen.Changed(this, shown, value); } }
		string IScreenText.Text { get { return shown; } }
	}

	// Reads a file (a path or file:// URL) or a loopback http URL at once; anything else is an error.
	public sealed class WWW : YieldInstruction {
		public readonly string error;
		readonly Texture2D loaded;

		public WWW(string url) {
			try {
				Uri uri = new Uri(url, UriKind.RelativeOrAbsolute);
				if (!uri.IsAbsoluteUri || uri.IsFile) {
					File.ReadAllBytes(uri.IsAbsoluteUri ? uri.LocalPath : url);
				} else if (uri.IsLoopback && uri.Scheme.StartsWith("http")) {
					new System.Net.Http.HttpClient().GetByteArrayAsync(uri).Wait();
				} else {
					throw new IOException("no network on this device: " + url);
				}
				loaded = new Texture2D { name = url };
			} catch (Exception e) {
				error = e.GetBaseException().Message;
				Debug.Log("WWW error: " + error);
			}
		}

		public Texture2D texture { get { return loaded; } }
	}

	// The on-screen keyboard; the typed command "type TEXT" fills the open one and closes it.
	public sealed class TouchScreenKeyboard {
		internal static TouchScreenKeyboard current;

		public string text { get; set; }
		public bool done { get; internal set; }
		public bool wasCanceled { get { return false; } }

		public static TouchScreenKeyboard Open(string text) {
			return current = new TouchScreenKeyboard { text = text };
		}
	}
}
