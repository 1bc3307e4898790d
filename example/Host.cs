using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Example {
	/// <summary>
	/// The host's part of the engine: loads the app's scene, turns each typed line into what a tap,
	/// a keyboard, the clock or the phone does, and prints the screen after it.
	/// </summary>
	public static class Host {
		public static void Main() {
			Scene.Build();
			Console.Write(Draw());
			string line;
			while ((line = Console.ReadLine()) != null) {
				Console.WriteLine("> " + line);
				string problem = Execute(line);
				if (problem != null) {
					Console.WriteLine(problem);
				}
				Console.Write(Draw());
			}
		}

		/// <summary>
		/// Carries out one line, then runs a frame; returns what was not there, or null.
		/// </summary>
		public static string Execute(string line) {
			string command = line.Trim().Split(' ')[0];
			string rest = line.Trim().Substring(command.Length).Trim();
			string problem = null;
			switch (command) {
				case "tap":
					problem = Tap(rest.Split(' '));
					break;
				case "type":
					int split = rest.IndexOf(" = ");
					UILabel label = split < 0 ? null : Find(rest.Substring(0, split))?.GetComponent<UILabel>();
					if (label == null) {
						return "No label at " + rest;
					}
					label.text = rest.Substring(split + 3);
					break;
				case "toggle":
					UIToggle toggle = Find(rest)?.GetComponent<UIToggle>();
					if (toggle == null) {
						return "No toggle at " + rest;
					}
					toggle.value = !toggle.value;
					break;
				case "wait":
					Engine.Advance(double.Parse(rest, CultureInfo.InvariantCulture));
					return null;
				case "turn":
					int width = UnityEngine.Screen.width;
					UnityEngine.Screen.width = UnityEngine.Screen.height;
					UnityEngine.Screen.height = width;
					break;
				case "pause":
				case "resume":
					Engine.SendApplicationPause(command == "pause");
					break;
				default:
					return "Unknown line: " + line;
			}
			Engine.Advance(0);
			return problem;
		}

		// "PATH METHOD [N]": the path may hold spaces, so it is read from the right.
		private static string Tap(string[] words) {
			int number = 0;
			bool hasNumber = words.Length > 2 && int.TryParse(words[words.Length - 1], out number);
			int at = words.Length - (hasNumber ? 2 : 1);
			string path = string.Join(" ", words, 0, Math.Max(at, 0));
			GameObject target = Find(path);
			if (target == null) {
				return "No object at " + path;
			}
			foreach (Component part in target.GetComponents<Component>()) {
				foreach (MethodInfo method in part.GetType().GetMethods()) {
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name == words[at] && parameters.Length == (hasNumber ? 1 : 0) && (!hasNumber || parameters[0].ParameterType == typeof(int))) {
						try {
							method.Invoke(part, hasNumber ? new object[] { number } : null);
						} catch (TargetInvocationException e) {
							return "Error in " + words[at] + ": " + e.InnerException.Message;
						}
						return null;
					}
				}
			}
			return "No method " + words[at] + " at " + path;
		}

		/// <summary>
		/// Object names joined by "/", each the first of that name among the active objects below
		/// the one before, nearest first.
		/// </summary>
		public static GameObject Find(string path) {
			GameObject found = null;
			foreach (string name in path.Split('/')) {
				List<GameObject> level = new List<GameObject>(found == null ? Engine.Roots : Children(found));
				found = null;
				while (found == null && level.Count > 0) {
					List<GameObject> below = new List<GameObject>();
					foreach (GameObject go in level) {
						if (found == null && go.activeSelf && go.name == name) {
							found = go;
						}
						if (go.activeSelf) {
							below.AddRange(Children(go));
						}
					}
					level = below;
				}
				if (found == null) {
					return null;
				}
			}
			return found;
		}

		private static List<GameObject> Children(GameObject go) {
			List<GameObject> children = new List<GameObject>();
			foreach (Transform child in go.transform) {
				children.Add(child.gameObject);
			}
			return children;
		}

		/// <summary>
		/// The screen: each active label with text as "PATH = text" (and its colour when not
		/// white), each toggle and slider with its value.
		/// </summary>
		public static string Draw() {
			StringBuilder screen = new StringBuilder();
			foreach (GameObject root in Engine.Roots) {
				Draw(root, root.name, screen);
			}
			return screen.ToString();
		}

		private static void Draw(GameObject go, string path, StringBuilder screen) {
			if (!go.activeSelf) {
				return;
			}
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.text.Length > 0) {
				Color c = label.color;
				string colour = c.Equals(Color.white) ? "" : string.Format(CultureInfo.InvariantCulture, "  (colour {0:0.00} {1:0.00} {2:0.00})", c.r, c.g, c.b);
				screen.Append(path + " = " + label.text + colour + "\n");
			}
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null) {
				screen.Append(path + " = " + (toggle.value ? "on" : "off") + "\n");
			}
			UISlider slider = go.GetComponent<UISlider>();
			if (slider != null) {
				screen.Append(path + " = " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
			}
			foreach (GameObject child in Children(go)) {
				Draw(child, path + "/" + child.name, screen);
			}
		}
	}
}
