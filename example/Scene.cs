using System;
using System.Reflection;
using CardioTracker;
using UnityEngine;

namespace Example {
	/// <summary>
	/// Builds the app's scene from its real classes, as the engine loads it on the phone: every
	/// object with its fields set, then woken, and a first frame run.
	/// </summary>
	public static class Scene {
		public static PanelManager Build() {
			new GameObject("SavedWorkouts").AddComponent<SavedWorkouts>();
			new GameObject("OrientationChecker").AddComponent<OrientationChecker>();
			new GameObject("PBInfo").AddComponent<PBInfo>();
			PurchaseManager.CreatePurchaseManager();

			GameObject ui = new GameObject("UIRoot");
			ui.SetActive(false);
			// The row prefabs wait under an inactive holder, so only their clones wake.
			Transform prefabs = Child("Prefabs", ui.transform);
			prefabs.gameObject.SetActive(false);
			PanelManager panels = ui.AddComponent<PanelManager>();
			Fill(panels, prefabs);

			panels.m_homeScreenPanel.m_routineLabel.text = "Routines";
			panels.m_homeScreenPanel.m_workoutLabel.text = "Workouts";
			panels.m_routinePanel.m_grid.transform.parent = panels.m_routinePanel.m_scrollView.transform;
			panels.m_workoutPanel.m_grid.transform.parent = panels.m_workoutPanel.m_scrollView.transform;
			SettingsPanel settings = panels.m_settingsPanel;
			settings.m_countdown.onChange.Add(new EventDelegate(settings.CountdownToggled));
			settings.m_actionComplete.onChange.Add(new EventDelegate(settings.ActionCompleteToggled));

			TimerPanel timer = panels.m_timerPanel;
			InContainer(timer.m_timeElapsedLabel);
			InContainer(timer.m_timeRemainingLabel);
			GameObject share = Child("ShareButton", timer.transform).gameObject;
			share.AddComponent<UIButton>();
			share.AddComponent<ShareButton>();
			Child("Icon", share.transform).gameObject.AddComponent<UISprite>();
			OrientationOffsets offsets = timer.m_backButton.gameObject.AddComponent<OrientationOffsets>();
			offsets.m_portrait = new Vector2(-300, 580);
			offsets.m_landscape = new Vector2(-580, 300);

			ui.SetActive(true);
			Engine.Advance(0);
			return panels;
		}

		private static Transform Child(string name, Transform parent) {
			Transform child = new GameObject(name).transform;
			child.parent = parent;
			return child;
		}

		// Each public component field gets a child of that type named after the field; the row
		// prefabs (fields ending in "Prefab") go under the prefab holder.
		private static void Fill(Component owner, Transform prefabs) {
			foreach (FieldInfo field in owner.GetType().GetFields()) {
				if (typeof(Component).IsAssignableFrom(field.FieldType) && field.GetValue(owner) == null) {
					GameObject part = Child(field.Name, field.Name.EndsWith("Prefab") ? prefabs : owner.transform).gameObject;
					MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType);
					field.SetValue(owner, add.Invoke(part, null));
					Fill((Component)field.GetValue(owner), prefabs);
				}
			}
		}

		// TimerPanel scales the container of this label.
		private static void InContainer(UILabel label) {
			Transform container = Child(label.gameObject.name + "Box", label.transform.parent);
			container.gameObject.AddComponent<UIWidget>();
			label.transform.parent = container;
		}
	}
}
