/*
 * Runs routines and workouts on the timer panel, moving app time forward with wait lines. It
 * checks labels, label colours, logged sounds, quitting, turning the phone and sharing. A launched
 * timer waits for TogglePause before it counts. Remaining time rounds up and elapsed time rounds
 * down to whole seconds: a 61 s action shows 01:01 left after 0.5 s and 00:01 elapsed after 1.5 s.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace CardioTracker.Tests {
	public class TimerTests {
		// A routine of "Run" for 2 s and "Rest" for 1 s, twice, listed at index 4.
		private static string LaunchShortRoutine() {
			Routine rt = new Routine("Short");
			rt.AddExercise(new Exercise("Run", 2) { Color = ColorSelector.ColorList[1] });
			rt.AddExercise(new Exercise("Rest", 1) { Color = ColorSelector.ColorList[3] });
			rt.Cycles = 2;
			SavedWorkouts.AddRoutine(rt);
			// The four default routines come first, so the new one is row 04 in the routine list.
			return App.Do("tap m_homeScreenPanel ShowRoutineList", "tap 04Short LaunchRoutine");
		}

		[Fact]
		public void RoutineRunsActionByActionAndCycleByCycleToTheEnd() {
			App.Start();
			string screen = LaunchShortRoutine();
			Assert.Contains("m_pauseLabel = Tap to Start", screen);
			Assert.Contains("m_exerciseName = Run", screen);
			Assert.Contains("m_cycleLabel = Cycle 1 / 2", screen);
			Assert.Contains("m_routineLabel = Routine 1 / 1", screen);
			// Two cycles of 2 s plus 1 s give 6 s in all.
			Assert.Contains("m_timeRemainingLabel = 00:06", screen);
			// An interstitial ad is logged when the timer opens.
			Assert.Contains("Ads: interstitial shown", App.Log.ToString());
			// Before the first tap the clock stands still, so waiting changes nothing on screen.
			Assert.Equal(screen, App.Do("wait 1"));

			// After 2.5 s, Run's 2 s are over. Of the 6 s, 3.5 s are left, shown rounded up as
			// 00:04, in Rest's colour.
			screen = App.Do("tap m_timerPanel TogglePause", "wait 2.5");
			Assert.Contains("m_pauseLabel = Tap to Pause", screen);
			Assert.Contains("m_exerciseName = Rest", screen);
			Assert.Contains("m_timeRemainingLabel = 00:04", screen);
			Assert.Equal(ColorSelector.ColorList[3], App.Panels.m_timerPanel.m_timerLabel.color);

			// At 3.5 s the first cycle's 3 s are done, so cycle 2 begins again with Run and its
			// colour.
			screen = App.Do("wait 1");
			Assert.Contains("m_exerciseName = Run", screen);
			Assert.Contains("m_cycleLabel = Cycle 2 / 2", screen);
			Assert.Equal(ColorSelector.ColorList[1], App.Panels.m_timerPanel.m_timerLabel.color);

			// At 6.5 s the run is past its 6 s. It stops at 00:00 with a full progress bar.
			screen = App.Do("wait 3");
			Assert.Contains("m_pauseLabel = Workout Complete!", screen);
			Assert.Contains("m_timeRemainingLabel = 00:00", screen);
			Assert.Contains("m_progressBar = 1.00", screen);
			// Four completion sounds are logged over a run of four actions, two per cycle, and the
			// countdown sound is played as well.
			Assert.Equal(4, App.Count(App.Log.ToString(), "Playing sound complete"));
			Assert.Contains("Playing sound countdown", App.Log.ToString());
			// Tapping after completion does not start it again.
			Assert.Contains("Workout Complete!", App.Do("tap m_timerPanel TogglePause"));
		}

		[Fact]
		public void RemainingTimeRoundsUpToWholeSeconds() {
			App.Start();
			Routine rt = new Routine("Minute");
			rt.AddExercise(new Exercise("Go", 61));
			SavedWorkouts.AddRoutine(rt);
			App.Do("tap m_homeScreenPanel ShowRoutineList", "tap 04Minute LaunchRoutine", "tap m_timerPanel TogglePause");
			// After 0.5 s, 60.5 s are left, shown as 01:01.
			Assert.Contains("m_timeRemainingLabel = 01:01", App.Do("wait 0.5"));
			// After 1.5 s, the 59.5 s left show as 01:00 and the 1.5 s elapsed show as 00:01.
			string screen = App.Do("wait 1");
			Assert.Contains("m_timeRemainingLabel = 01:00", screen);
			Assert.Contains("m_timerLabel = 01:00", screen);
			Assert.Contains("m_timeElapsedLabel = 00:01", screen);
		}

		[Fact]
		public void WorkoutRunsItsRoutinesInOrder() {
			App.Start();
			string screen = App.Do("tap 00Light Jog LaunchWorkout");
			// A workout opens on its first routine, with the remaining time of the whole workout.
			Assert.Contains("m_title = Warm-Up", screen);
			Assert.Contains("m_routineLabel = Routine 1 / 3", screen);
			Assert.Contains("m_timeRemainingLabel = 26:00", screen);

			// 181 s is past Warm-Up's 3 minutes, so the second routine is running.
			screen = App.Do("tap m_timerPanel TogglePause", "wait 181");
			Assert.Contains("m_title = Light Jog", screen);
			Assert.Contains("m_routineLabel = Routine 2 / 3", screen);
			Assert.Contains("m_exerciseName = Jog", screen);
		}

		[Fact]
		public void QuitAsksWhileRunningButNotOnceFinished() {
			App.Start();
			App.Do("tap 01Sprints LaunchWorkout", "tap m_timerPanel TogglePause", "wait 1");
			// Asking to quit pauses the timer.
			string screen = App.Do("tap m_timerPanel ConfirmExit");
			Assert.Contains("AlertBox/Title = Quit Workout", screen);
			Assert.Contains("m_pauseLabel = Tap to Resume", screen);
			// Answering no keeps the timer paused, so two more seconds change nothing.
			screen = App.Do("tap AlertBox ButtonPressed 1");
			Assert.Equal(screen, App.Do("wait 2"));
			Assert.Contains("m_timerPanel", screen);
			// Answering yes returns to the home panel.
			screen = App.Do("tap m_timerPanel ConfirmExit", "tap AlertBox ButtonPressed 0");
			Assert.Contains("m_homeScreenPanel/m_title", screen);

			LaunchShortRoutine();
			// After 7 s the 6 s routine is over, so leaving asks nothing.
			screen = App.Do("tap m_timerPanel TogglePause", "wait 7", "tap m_timerPanel ConfirmExit");
			Assert.DoesNotContain("AlertBox", screen);
			Assert.Contains("m_homeScreenPanel/m_title", screen);
		}

		[Fact]
		public void SoundSwitchedOffStaysOffAndIsNotPlayed() {
			string dir = Directory.CreateTempSubdirectory().FullName;
			App.Start(dir);
			string screen = App.Do("tap UIRoot ShowSettingsScreen");
			Assert.Contains("m_countdown = on", screen);
			App.Do("toggle m_countdown", "tap UIRoot ExitSettingsPanel");

			// After a restart on the same folder, the countdown switch is still off and the
			// completion switch is on. A full run then logs completion sounds but no countdown.
			App.Start(dir);
			screen = App.Do("tap UIRoot ShowSettingsScreen");
			Assert.Contains("m_countdown = off", screen);
			Assert.Contains("m_actionComplete = on", screen);
			App.Do("tap UIRoot ExitSettingsPanel");
			LaunchShortRoutine();
			App.Do("tap m_timerPanel TogglePause", "wait 7");
			Assert.Contains("Playing sound complete", App.Log.ToString());
			Assert.DoesNotContain("Playing sound countdown", App.Log.ToString());
		}

		[Fact]
		public void TurningThePhoneScalesAndMovesTheTimer() {
			App.Start();
			App.Do("tap 00Light Jog LaunchWorkout");
			TimerPanel timer = App.Panels.m_timerPanel;
			// Upright, the back button sits at x -300.
			Assert.Equal(-300, timer.m_backButton.transform.localPosition.x);

			// The first turn scales the title, both label groups and the progress bar to 1.75, and
			// moves the back button to x -580. The second turn gives scale 1 again and puts the
			// back button at y 580.
			App.Do("turn");
			Assert.Equal(1.75f, timer.m_title.transform.localScale.x);
			Assert.Equal(1.75f, timer.m_timeElapsedLabel.parent.transform.localScale.x);
			Assert.Equal(1.75f, timer.m_progressBar.transform.localScale.x);
			Assert.Equal(-580, timer.m_backButton.transform.localPosition.x);

			App.Do("turn");
			Assert.Equal(1f, timer.m_title.transform.localScale.x);
			Assert.Equal(1f, timer.m_timeRemainingLabel.parent.transform.localScale.x);
			Assert.Equal(580, timer.m_backButton.transform.localPosition.y);
		}

		[Fact]
		public void ShareHandsTheScreenshotToTheShareSheet() {
			App.Start();
			// The share button is disabled while a share is under way.
			App.Do("tap 00Light Jog LaunchWorkout", "tap ShareButton ShareScreenShot");
			UIButton button = Example.Host.Find("ShareButton").GetComponent<UIButton>();
			Assert.False(button.enabled);

			// Within a second, screenshot.png has been written in the data folder. The share sheet
			// is logged with that image, and the button is enabled again.
			App.Do("wait 1");
			string shot = Path.Combine(Application.persistentDataPath, "screenshot.png");
			Assert.True(File.Exists(shot));
			Assert.Contains("Share sheet: image " + shot + ", text \"Check out my 'Cardio Tracker' score, by www.vendor.example, #CARDIOTRACKER\", subject \"Re:Cardio Tracker\"", App.Log.ToString());
			Assert.Contains("Event: ShareComplete", App.Log.ToString());
			Assert.True(button.enabled);

			// With captures failing, no file appears. Within 6 s the share ends as not done, and
			// the button is enabled again.
			Application.capturesFailForTests = true;
			App.Do("tap ShareButton ShareScreenShot", "wait 6");
			Assert.Contains("Share complete: False", App.Log.ToString());
			Assert.True(button.enabled);

			// ShareURL passes its first argument as the text and its second as the subject.
			SocialManager.ShareURL("Try this timer", "https://www.vendor.example");
			Assert.Contains("text \"Try this timer\", subject \"https://www.vendor.example\"", App.Log.ToString());
		}
	}
}
