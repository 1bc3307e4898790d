// Stand-in for the Unity engine's view of the phone (not Unity itself): screen, application,
// saved settings and audio, with only the members the app's scripts call. It plays the engine
// running the app's Android build; there is no renderer and no speaker.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		Android,
	}

	public enum ScreenOrientation {
		Portrait,
		AutoRotation,
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	/// <summary>
	/// A phone held upright; a host sets width and height to turn it.
	/// </summary>
	public static class Screen {
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class Application {
		/// <summary>
		/// The app's own data folder under the user's home, as Unity makes one; tests point it
		/// elsewhere.
		/// </summary>
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "CardioTracker");

		public static int targetFrameRate { get; set; }

		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		/// <summary>
		/// Set only by a test, to play a phone that never writes the capture.
		/// </summary>
		public static bool capturesFailForTests { get; set; }

		/// <summary>
		/// With no renderer, the capture is a blank one-pixel PNG written under persistentDataPath.
		/// </summary>
		public static void CaptureScreenshot(string filename) {
			if (capturesFailForTests) return;
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename),
				Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
		}
	}

	/// <summary>
	/// Kept as "key=value" lines in a file under persistentDataPath, so they last from one start to
	/// the next.
	/// </summary>
	public static class PlayerPrefs {
		private static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, int> Read() {
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if (File.Exists(FilePath)) {
				foreach (string line in File.ReadAllLines(FilePath)) {
					int split = line.LastIndexOf('=');
					prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
				}
			}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue) {
			return Read().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pref in prefs) {
				lines.Add(pref.Key + "=" + pref.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public class AudioClip : Object {
		/// <summary>
		/// A clip of silence with the given name.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour {
		// With no speaker, a played clip is a line in the player log.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Debug.Log("Playing sound " + clip.name + " at volume " + volume);
		}
	}
}
