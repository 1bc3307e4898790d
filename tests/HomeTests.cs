/*
 * Checks the home screen and the saved lists behind it. It covers the defaults written on first
 * start and read on later starts, recovery from bad or missing save files, and the two tabs. It
 * also covers deleting after a confirm, the free version's limits, help, and resetting to the
 * defaults. Each test starts App, sometimes on a kept folder that a later start reads again.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace CardioTracker.Tests {
	public class HomeTests {
		[Fact]
		public void FirstStartSavesTheDefaultsInTheDataFolderAndTheNextStartReadsThem() {
			string dir = Directory.CreateTempSubdirectory().FullName;
			// The workout tab is open at start and lists the two default workouts.
			string screen = App.Start(dir);
			Assert.Contains("m_grid/00Light Jog/m_time = 26:00", screen);
			Assert.Contains("m_grid/01Sprints/m_time = 25:30", screen);
			Assert.Contains("m_workoutLabel = Workouts  (colour 0.27 1.00 0.58)", screen);
			// Both save files exist after the first start, before anything is edited.
			Assert.True(File.Exists(Path.Combine(dir, "routines.dat")));
			Assert.True(File.Exists(Path.Combine(dir, "workouts.dat")));

			// Answering 0 deletes the Light Jog workout.
			App.Do("tap 00Light Jog DelteButtonPressed", "tap AlertBox ButtonPressed 0");
			screen = App.Start(dir);
			// The second start finds the files and logs no saving of defaults. Sprints, now alone,
			// is row 00.
			Assert.DoesNotContain("Saving Default", App.Log.ToString());
			Assert.Contains("m_grid/00Sprints/m_time = 25:30", screen);
			Assert.DoesNotContain("Light Jog", screen);
		}

		[Fact]
		public void UnreadableOrShortSavesStillStartWithUsableLists() {
			string dir = Directory.CreateTempSubdirectory().FullName;
			File.WriteAllText(Path.Combine(dir, "routines.dat"), "not a save");
			File.WriteAllText(Path.Combine(dir, "workouts.dat"), "not a save");
			// Even with both files unreadable, the start shows the default workouts and all four
			// default routines.
			string screen = App.Start(dir);
			Assert.Contains("m_grid/01Sprints/m_time = 25:30", screen);
			Assert.Equal(4, SavedWorkouts.GetRoutineList().Count);

			// Cooldown is deleted from the routines, and then only the workout file is removed.
			App.Do("tap m_homeScreenPanel ShowRoutineList", "tap 01Cooldown DelteButtonPressed", "tap AlertBox ButtonPressed 0");
			File.Delete(Path.Combine(dir, "workouts.dat"));
			App.Start(dir);
			// A missing workout file gives an empty list and a new file. The routine file is still
			// used: Sprint HIIT has moved from 03 to 02 after Cooldown's removal.
			Assert.Empty(SavedWorkouts.GetWorkoutList());
			Assert.True(File.Exists(Path.Combine(dir, "workouts.dat")));
			screen = App.Do("tap m_homeScreenPanel ShowRoutineList");
			Assert.Contains("m_grid/02Sprint HIIT", screen);
		}

		[Fact]
		public void TabsListRoutinesAndWorkouts() {
			App.Start();
			string screen = App.Do("tap m_homeScreenPanel ShowRoutineList");
			Assert.Contains("m_grid/00Warm-Up/m_time = 03:00", screen);
			Assert.Contains("m_grid/01Cooldown/m_time = 03:00", screen);
			Assert.Contains("m_grid/02Light Jog/m_time = 20:00", screen);
			Assert.Contains("m_grid/03Sprint HIIT/m_time = 19:30", screen);
			Assert.DoesNotContain("Sprints", screen);

			screen = App.Do("tap m_homeScreenPanel ShowWorkoutList");
			Assert.Contains("m_grid/01Sprints/m_time = 25:30", screen);
			Assert.DoesNotContain("Warm-Up", screen);
		}

		[Fact]
		public void DeleteAsksFirstThenRebuildsTheList() {
			App.Start();
			string screen = App.Do("tap m_homeScreenPanel ShowRoutineList", "tap 01Cooldown DelteButtonPressed");
			Assert.Contains("AlertBox/Title = Confirm Delete", screen);
			// Cancelling with 1 closes the alert and keeps Cooldown.
			screen = App.Do("tap AlertBox ButtonPressed 1");
			Assert.DoesNotContain("AlertBox", screen);
			Assert.Contains("m_grid/01Cooldown", screen);

			// Confirming with 0 removes Cooldown. Light Jog moves from 02 to 01, leaving three
			// routines.
			screen = App.Do("tap 01Cooldown DelteButtonPressed", "tap AlertBox ButtonPressed 0");
			Assert.DoesNotContain("Cooldown", screen);
			Assert.Contains("m_grid/01Light Jog/m_time = 20:00", screen);
			Assert.Equal(3, SavedWorkouts.GetRoutineList().Count);
		}

		[Fact]
		public void FreeVersionRefusesTheSixthRoutineAndTheFifthWorkout() {
			App.Start();
			// With the four default routines, a fifth can still be created.
			string screen = App.Do("tap m_homeScreenPanel ShowRoutineList", "tap m_homeScreenPanel AddButtonClicked");
			Assert.Contains("m_title = Create New Routine", screen);

			App.Do("tap m_routinePanel ConfirmExit");
			// Adding a routine directly makes five. The next Add is refused, and the home panel
			// stays shown.
			SavedWorkouts.AddRoutine(new Routine("Extra"));
			screen = App.Do("tap m_homeScreenPanel AddButtonClicked");
			Assert.Contains("AlertBox/Title = Please Upgrade", screen);
			Assert.Contains("limited to 5 Routines", screen);
			Assert.Contains("m_homeScreenPanel/m_title", screen);

			// Two more workouts make four with the defaults. The upgrade alert is closed with 0
			// before the workout tab is tried.
			SavedWorkouts.AddWorkout(new Workout("Third"));
			SavedWorkouts.AddWorkout(new Workout("Fourth"));
			screen = App.Do("tap AlertBox ButtonPressed 0", "tap m_homeScreenPanel ShowWorkoutList", "tap m_homeScreenPanel AddButtonClicked");
			Assert.Contains("limited to 4 Workouts", screen);
		}

		[Fact]
		public void HelpShowsItsTextAndLeavesToHome() {
			App.Start();
			// Help is opened and closed from UIRoot, and closing it returns to the home panel.
			string screen = App.Do("tap UIRoot ShowHelpScreen");
			Assert.Contains("m_helpPanel/m_textLabel = Welcome!", screen);
			Assert.Contains("Copyright 2015 Vendor LLC", screen);

			screen = App.Do("tap UIRoot ExitHelpPanel");
			Assert.DoesNotContain("Welcome!", screen);
			Assert.Contains("m_homeScreenPanel/m_title = Cardio Tracker", screen);
		}

		[Fact]
		public void ResetWritesTheDefaultListsBack() {
			string dir = Directory.CreateTempSubdirectory().FullName;
			App.Start(dir);
			// Deleting goes through SavedWorkouts directly before the reset. The restart on the
			// same folder must then show the defaults again, with Sprint HIIT back at routine 3
			// and Sprints at workout 01.
			SavedWorkouts.DeleteRoutine(3);
			SavedWorkouts.DeleteWorkout(1);

			SavedWorkouts.LoadDefaultWorkoutsAndRoutines();
			string screen = App.Start(dir);
			Assert.Contains("m_grid/01Sprints/m_time = 25:30", screen);
			Assert.Equal("Sprint HIIT", SavedWorkouts.GetRoutineList()[3].Name);
		}
	}
}
