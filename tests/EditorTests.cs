/*
 * Drives the routine and workout editors through App's tap and type lines, then checks the drawn
 * screen text and the lists in SavedWorkouts. Grid rows are named by a two-digit index followed by
 * the item name. In these alerts AlertBox button 0 answers yes and button 1 answers no. Tests that
 * pass a folder start App again on that folder, to check that what the editors saved is read back.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CardioTracker.Tests {
	public class EditorTests {
		[Fact]
		public void CreateRoutineWithActionsAddedEditedAndDeleted() {
			// A named folder is kept so that the second App.Start can read back what this run
			// saved.
			string dir = Directory.CreateTempSubdirectory().FullName;
			App.Start(dir);
			// The first action, Oops, is saved with no time typed. Climb gets 01:30 and colour 2.
			// Walk gets 20 s and no colour.
			App.Do("tap m_homeScreenPanel ShowRoutineList", "tap m_homeScreenPanel AddButtonClicked",
				"type m_routineName = Hills", "type m_routineCycles = 2",
				"tap m_routinePanel AddExerciseButtonClicked", "type m_routinePanel/m_name = Oops", "tap m_routinePanel SaveButtonClicked",
				"tap m_routinePanel AddExerciseButtonClicked", "type m_routinePanel/m_name = Climb", "type m_routinePanel/m_minutes = 01",
				"type m_routinePanel/m_seconds = 30", "tap m_colorSelector SelectColor 2", "tap m_routinePanel SaveButtonClicked",
				"tap m_routinePanel AddExerciseButtonClicked", "type m_routinePanel/m_name = Walk", "type m_routinePanel/m_seconds = 20",
				"tap m_routinePanel SaveButtonClicked");
			// Row 00 is Oops, so deleting it moves Climb up to 00 and Walk to 01.
			string screen = App.Do("tap m_grid/00 DeleteButtonPressed", "tap AlertBox ButtonPressed 0");
			Assert.DoesNotContain("Oops", screen);
			// This edits Walk, raising its 20 s to 40 s.
			App.Do("tap m_grid/01 EditExercise", "type m_routinePanel/m_seconds = 40", "tap m_routinePanel SaveButtonClicked");

			// With no action open, the routine's save button stores the routine as index 04, after
			// the four default routines. One cycle is Climb's 90 s plus Walk's 40 s, which is 130
			// s. Two cycles make 260 s, shown as 04:20.
			screen = App.Do("tap m_routinePanel SaveButtonClicked");
			Assert.Contains("m_grid/04Hills/m_time = 04:20", screen);
			App.Start(dir);
			// Read after a restart on the same folder. Minutes 01 and seconds 30 give Climb's 90 s
			// timer, and Walk, never given a colour, is white.
			Routine saved = SavedWorkouts.GetRoutineList()[4];
			Assert.Equal(2, saved.Cycles);
			List<Exercise> actions = saved.GetExerciseList();
			Assert.Equal(new[] { "Climb", "Walk" }, actions.ConvertAll(a => a.Name));
			Assert.Equal(new[] { 90, 40 }, actions.ConvertAll(a => a.Timer));
			Assert.Equal(ColorSelector.ColorList[2], actions[0].Color);
			Assert.Equal(UnityEngine.Color.white, actions[1].Color);
		}

		[Fact]
		public void AfterASceneChangeOnlyTheNewEditorAnswersAnActionRow() {
			App.Start();
			// Opening and closing a new routine editor lets the first scene's editor run before
			// that scene is torn down.
			App.Do("tap m_homeScreenPanel ShowRoutineList", "tap m_homeScreenPanel AddButtonClicked", "tap m_routinePanel ConfirmExit");
			// Destroying UIRoot, stepping the engine once with no time, clearing events and
			// building again plays a scene change within one process.
			UnityEngine.Object.Destroy(Example.Host.Find("UIRoot"));
			UnityEngine.Engine.Advance(0);
			EventManager.ClearEvents();
			Example.Scene.Build();
			// Editing action row 00 of Warm-Up must be answered by the new scene's editor alone.
			string screen = App.Do("tap m_homeScreenPanel ShowRoutineList", "tap 00Warm-Up EditRoutine", "tap m_grid/00 EditExercise");
			Assert.Contains("m_tabLabel = Edit Action", screen);
			// An exception from a handler left by the old scene would appear in the log, which App
			// captures from standard error.
			Assert.DoesNotContain("Exception", App.Log.ToString());
		}

		[Fact]
		public void EditedRoutineReplacesTheOldOneInItsPlace() {
			App.Start();
			// Cooldown is routine 01. It is renamed Stretch, and its first action is set to 5
			// minutes.
			App.Do("tap m_homeScreenPanel ShowRoutineList", "tap 01Cooldown EditRoutine", "type m_routineName = Stretch",
				"tap m_grid/00 EditExercise", "type m_routinePanel/m_minutes = 05", "tap m_routinePanel SaveButtonClicked");
			string screen = App.Do("tap m_routinePanel SaveButtonClicked");
			// The saved routine keeps index 01 and Light Jog stays at 02, so the edit replaces the
			// old routine instead of adding one.
			Assert.Contains("m_grid/01Stretch/m_time = 05:00", screen);
			Assert.Contains("m_grid/02Light Jog", screen);
			Assert.DoesNotContain("Cooldown", screen);
		}

		[Fact]
		public void LeavingWithChangesAsksNoDiscardsYesSaves() {
			App.Start();
			// A new 30 s action is added to Warm-Up but is not saved.
			App.Do("tap m_homeScreenPanel ShowRoutineList", "tap 00Warm-Up EditRoutine",
				"tap m_routinePanel AddExerciseButtonClicked", "type m_routinePanel/m_seconds = 30");
			// Leaving the open action with unsaved input asks first.
			string screen = App.Do("tap m_routinePanel ConfirmExit");
			Assert.Contains("AlertBox/Title = Save Changes", screen);
			// Yes keeps the new action as row 01 of the routine's grid.
			screen = App.Do("tap AlertBox ButtonPressed 0");
			Assert.Contains("m_grid/01/m_seconds = 30", screen);
			// Leaving the routine and answering no discards all of it, so Warm-Up is still 03:00
			// in the list.
			screen = App.Do("tap m_routinePanel ConfirmExit", "tap AlertBox ButtonPressed 1");
			Assert.Contains("m_grid/00Warm-Up/m_time = 03:00", screen);

			App.Do("tap 00Warm-Up EditRoutine", "tap m_grid/00 EditExercise", "type m_routinePanel/m_minutes = 04", "tap m_routinePanel SaveButtonClicked");
			// The first action was changed to 4 minutes, and answering yes on exit stores it,
			// giving 04:00.
			screen = App.Do("tap m_routinePanel ConfirmExit", "tap AlertBox ButtonPressed 0");
			Assert.Contains("m_grid/00Warm-Up/m_time = 04:00", screen);

			// The same question guards the workout editor: Cooldown is added to Light Jog and then
			// discarded.
			App.Do("tap m_homeScreenPanel ShowWorkoutList", "tap 00Light Jog EditWorkout",
				"tap m_workoutPanel AddRoutineButtonClicked", "tap 01Cooldown AddButtonClicked");
			screen = App.Do("tap m_workoutPanel ConfirmExit");
			Assert.Contains("AlertBox/Title = Save Changes", screen);
			screen = App.Do("tap AlertBox ButtonPressed 1");
			// Light Jog still totals 26:00 instead of gaining Cooldown's 3 minutes.
			Assert.Contains("m_grid/00Light Jog/m_time = 26:00", screen);
		}

		[Fact]
		public void CreateAndEditWorkout() {
			App.Start();
			// The workout tab is open at start, so Add makes a workout. Its routines are picked by
			// their rows in the routine list.
			App.Do("tap m_homeScreenPanel AddButtonClicked", "type m_workoutName = Mix",
				"tap m_workoutPanel AddRoutineButtonClicked", "tap 00Warm-Up AddButtonClicked",
				"tap m_workoutPanel AddRoutineButtonClicked", "tap 03Sprint HIIT AddButtonClicked",
				"tap m_workoutPanel AddRoutineButtonClicked", "tap 01Cooldown AddButtonClicked");
			// Deleting row 01, Sprint HIIT, moves Cooldown up to 01.
			string screen = App.Do("tap 01Sprint HIIT DeleteButtonClicked", "tap AlertBox ButtonPressed 0");
			Assert.Contains("m_grid/01Cooldown/m_time = 03:00", screen);
			screen = App.Do("tap m_workoutPanel SaveButtonClicked");
			// Mix is saved as workout 02, after the two defaults. Its time is Warm-Up's 03:00 plus
			// Cooldown's 03:00, giving 06:00.
			Assert.Contains("m_grid/02Mix/m_time = 06:00", screen);

			// Removing Warm-Up leaves only Cooldown's 03:00.
			App.Do("tap 02Mix EditWorkout", "tap 00Warm-Up DeleteButtonClicked", "tap AlertBox ButtonPressed 0");
			screen = App.Do("tap m_workoutPanel SaveButtonClicked");
			Assert.Contains("m_grid/02Mix/m_time = 03:00", screen);
			// Three workouts remain, so saving an edit replaced Mix rather than adding a copy.
			Assert.Equal(3, SavedWorkouts.GetWorkoutList().Count);
		}
	}
}
