using System;
using System.IO;
using System.Reflection;
using CardioTracker;
using Example;
using Unibill;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CardioTracker.Tests {
	/// <summary>
	/// Starts the app as the start does, from a clean state and with its data in a fresh folder,
	/// and drives it with the start's lines.
	/// </summary>
	static class App {
		public static StringWriter Log;
		public static PanelManager Panels;

		public static string Start(string dataPath = null) {
			// The app keeps static state for the whole process, as on the phone: a new start here
			// drops the old objects and every event subscription.
			foreach (GameObject root in Engine.Roots) {
				UnityEngine.Object.Destroy(root);
			}
			Engine.Advance(0);
			foreach (Type type in typeof(PanelManager).Assembly.GetTypes()) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (typeof(Delegate).IsAssignableFrom(field.FieldType) && !field.IsInitOnly && !type.ContainsGenericParameters) {
						field.SetValue(null, null);
					}
				}
			}
			typeof(PurchaseManager).GetField("didInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			Unibiller.AnswerPaidForTests(false);
			Application.capturesFailForTests = false;
			UnityEngine.Screen.width = 720;
			UnityEngine.Screen.height = 1280;
			Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
			Log = new StringWriter();
			Console.SetError(Log);
			Panels = Scene.Build();
			return Host.Draw();
		}

		public static string Do(params string[] lines) {
			foreach (string line in lines) {
				Assert.Null(Host.Execute(line));
			}
			return Host.Draw();
		}

		public static int Count(string text, string part) {
			return text.Split(part).Length - 1;
		}
	}
}
