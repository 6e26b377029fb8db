// Stand-in for the device's touch screen and display. Each typed line stands for a touch:
//   tap NAME | drag FROM TO | slide NAME VALUE | type TEXT | wait SECONDS | show | quit
// show prints every active text, named picture and control.
// A NAME may be a path "parent/child". Texts that change are printed as they happen.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine {

	// A control that takes touches (the GUI kit's controls).
	public interface ITouchTarget {
		bool Tap();
		bool Drag(string targetName);
		bool Slide(float value);
	}

	// Anything that shows a text on the screen.
	public interface IScreenText {
		string Text { get; }
	}

	// A sprite showing one of its named pictures.
	public interface IScreenPicture {
		string Picture { get; }
	}

	public static class TouchScreen {

		internal static string Changed(Component holder, string before, string after) {
			if (after != before && holder.gameObject != null && holder.gameObject.inScene) Console.WriteLine("  [" + holder.name + "] " + after);
			return after;
		}

		static ITouchTarget Control(string name) {
			GameObject go = GameObject.Find(name);
			ITouchTarget control = go == null ? null : go.GetComponent<ITouchTarget>();
			Collider collider = go == null ? null : go.GetComponent<Collider>();
			if (control == null || (collider != null && !collider.enabled)) {
				Console.WriteLine("no active control named " + name);
				return null;
			}
			return control;
		}

		// Carries out one typed line; returns the seconds to wait before the next one, or -1 to quit.
		public static float Command(string line) {
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string rest = words.Length > 1 ? words[1] : "";
			string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float number;
			ITouchTarget control;
			switch (words.Length == 0 ? "" : words[0]) {
			case "":
				break;
			case "tap":
				if ((control = Control(rest)) != null && !control.Tap()) Console.WriteLine(rest + " can't be tapped");
				break;
			case "drag":
				if (args.Length != 2) Console.WriteLine("drag FROM TO");
				else if ((control = Control(args[0])) != null && !control.Drag(args[1])) Console.WriteLine(args[0] + " can't be dragged");
				break;
			case "slide":
				if (args.Length != 2 || !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) Console.WriteLine("slide NAME VALUE");
				else if ((control = Control(args[0])) != null && !control.Slide(number)) Console.WriteLine(args[0] + " is not a slider");
				break;
			case "type":
				TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
				if (keyboard == null || keyboard.done) {
					Console.WriteLine("no keyboard is open");
				} else {
					keyboard.text = rest;
					keyboard.done = true;
				}
				break;
			case "wait":
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
				Console.WriteLine("wait SECONDS");
				break;
			case "show":
				foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
					foreach (Component c in go.components.Where(c => c is IScreenText || c is ITouchTarget || (c is IScreenPicture && (go.renderer == null || go.renderer.enabled))))
						Console.WriteLine("  " + go.name + (c is IScreenText ? ": " + ((IScreenText)c).Text : c is IScreenPicture ? " [" + ((IScreenPicture)c).Picture + "]" : " (" + c.GetType().Name + ")"));
				break;
			case "quit":
				return -1;
			default:
				Console.WriteLine("unknown command: " + line.Trim() + " (tap, drag, slide, type, wait, show, quit)");
				break;
			}
			return 0;
		}

		// The real-time frame loop: runs frames and takes typed lines between them until quit or
		// the end of the input.
		public static void Run(TextReader input) {
			BlockingCollection<string> lines = new BlockingCollection<string>();
			new Thread(() => {
				string l;
				while ((l = input.ReadLine()) != null) lines.Add(l);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();
			Stopwatch clock = Stopwatch.StartNew();
			double last = 0, resumeAt = 0;
			while (true) {
				double now = clock.Elapsed.TotalSeconds;
				Engine.Frame((float)(now - last));
				last = now;
				string line;
				if (now >= resumeAt && lines.TryTake(out line)) {
					Console.WriteLine("> " + line);
					float wait = Command(line);
					if (wait < 0) break;
					resumeAt = now + wait;
				} else if (now >= resumeAt && lines.IsCompleted) {
					break;
				}
				Thread.Sleep(20);
			}
			Engine.Quit();
		}
	}
}
