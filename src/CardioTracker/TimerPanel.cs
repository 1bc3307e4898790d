/*
 * Runs a workout countdown screen. InitWithWorkout or InitWithRoutine loads the routines and
 * resets every index, leaving the timer paused until TogglePause starts it. FixedUpdate then
 * advances a whole-workout clock and a per-exercise clock, stepping through exercises, then
 * cycles, then routines. It plays sounds only when the PlayerPrefs flags that SettingsPanel writes
 * are on. UpdateTimerLabels turns both clocks into mm:ss text and a progress fraction. Orientation
 * events rescale the widgets, and ConfirmExit leads back to the home screen through EventManager.
 */
namespace CardioTracker
{
	using UnityEngine;

	public class TimerPanel : MonoBehaviour {
		/// <summary>
		/// Scale applied to the widgets, and to the quit dialog, when the screen is wider than it
		/// is tall.
		/// </summary>
		private const float LANDSCAPE_SCALE = 1.75f;
		
		public UILabel m_title;
		public UILabel m_exerciseName;
		public UILabel m_routineLabel;
		public UILabel m_cycleLabel;
		public UILabel m_timeElapsedLabel;
		public UILabel m_timeRemainingLabel;
		public UILabel m_timerLabel;
		public UISlider m_progressBar;
		public UILabel m_pauseLabel;
		public UITexture m_backButton;
		
		/// <summary>
		/// Sum of GetRoutineTime over the loaded routines; the run completes when
		/// m_workoutElapsedTime reaches it.
		/// </summary>
		private int m_workoutTotalTime;
		private float m_workoutElapsedTime;
		private bool m_isPaused;
		private bool m_isComplete;
		
		/// <summary>
		/// Exercise index into the current routine's GetExerciseList, cycle index compared against
		/// Cycles, and routine index into the workout's routine list.
		/// </summary>
		private int m_exerciseIndex;
		private int m_cycleIndex;
		private int m_routineIndex;
		private float m_exerciseElapsedTime;
		private float m_exerciseTotalTime;
		
		/// <summary>
		/// Null when a single routine was loaded through InitWithRoutine; the routine-advance and
		/// routine-label code checks for this.
		/// </summary>
		private Workout m_workout;
		private Routine m_routine;
		
		private float m_lastTimerRefresh;
		/// <summary>
		/// Exercise second that last played the countdown sound, so each displayed second from 5
		/// down to 0 sounds once rather than on every physics step.
		/// </summary>
		private int m_prevSecondsValue;
		
		// Use this for initialization
		private void Awake () {
			// Each orientation event rescales the widgets; Start and both Init methods also apply
			// the current orientation directly, taking width greater than height as landscape.
			EventManager.OrientationChange += OrientationChange;
		}
		
		private void Start() {
			OrientationChange(Screen.width > Screen.height);
		}
		
		public void InitWithWorkout(Workout wk) {
			// The first routine and its first exercise are indexed directly, so the workout needs
			// at least one routine with a non-empty exercise list. When ads are enabled, the
			// interstitial timer is reset and an interstitial is shown before setup.
			if(GameGlobal.hasAds) {
				AdManager.resetInterstitialTime();
				AdManager.showInterstitial();
			}
			
			OrientationChange(Screen.width > Screen.height);
			
			m_workout = wk;
			m_workoutTotalTime = 0;
			for(int i=0 ; i < wk.GetRoutineList().Count ; i++) {
				m_workoutTotalTime += wk.GetRoutineList()[i].GetRoutineTime();
			}
			
			// Starts paused on exercise 1, cycle 1, routine 1; the first TogglePause call starts
			// the clocks.
			m_routineIndex = 0;
			m_routine = wk.GetRoutineList()[0];
			m_title.text = m_routine.Name;
			
			m_workoutElapsedTime = 0f;
			m_isPaused = true;
			m_isComplete = false;
			m_pauseLabel.text = "Tap to Start";
			m_exerciseIndex = 0;
			m_cycleIndex    = 0;
			m_exerciseElapsedTime = 0f;
			m_exerciseTotalTime = m_routine.GetExerciseList()[0].Timer;
			m_exerciseName.text = m_routine.GetExerciseList()[0].Name;
			m_timerLabel.color = m_routine.GetExerciseList()[0].Color;
			
			m_cycleLabel.text   = "Cycle "+(m_cycleIndex+1)+" / "+m_routine.Cycles;
			m_routineLabel.text = "Routine "+(m_routineIndex+1)+" / "+m_workout.GetRoutineList().Count;
			
			UpdateTimerLabels();
		}
		
		/// <summary>
		/// Same setup as InitWithWorkout but for a lone routine: m_workout is cleared and the total
		/// is that routine's time.
		/// </summary>
		public void InitWithRoutine(Routine rt) {
			if(GameGlobal.hasAds) {
				AdManager.resetInterstitialTime();
				AdManager.showInterstitial();
			}
			
			OrientationChange(Screen.width > Screen.height);
			
			m_workout = null;
			m_routine = rt;
			m_title.text = rt.Name;
			m_workoutTotalTime = rt.GetRoutineTime();
			
			m_workoutElapsedTime = 0f;
			m_isPaused = true;
			m_isComplete = false;
			m_pauseLabel.text = "Tap to Start";
			m_exerciseIndex = 0;
			m_cycleIndex    = 0;
			m_exerciseElapsedTime = 0f;
			m_exerciseTotalTime = m_routine.GetExerciseList()[0].Timer;
			m_exerciseName.text = m_routine.GetExerciseList()[0].Name;
			m_timerLabel.color = m_routine.GetExerciseList()[0].Color;
			
			m_cycleLabel.text   = "Cycle "+(m_cycleIndex+1)+" / "+m_routine.Cycles;
			m_routineLabel.text = "Routine 1 / 1";
			
			UpdateTimerLabels();
		}
		
		// Update is called once per frame
		private void Update () {
		
		}
		
		private void FixedUpdate() {
			// Elapsed time grows by Time.fixedDeltaTime on each physics step; nothing advances
			// while paused or after completion.
			if(!m_isPaused && !m_isComplete) {
				// workout timer
				m_workoutElapsedTime += Time.fixedDeltaTime;
				// On completion both clocks are clamped to their totals, so the remaining labels
				// read 00:00 and the bar reads 1. The completion sound then plays if it is
				// enabled.
				if(m_workoutElapsedTime >= m_workoutTotalTime) {
					m_workoutElapsedTime = m_workoutTotalTime;
					m_exerciseElapsedTime = m_exerciseTotalTime;
					m_isComplete = true;
					m_pauseLabel.text = "Workout Complete!";
					if(PlayerPrefs.GetInt("sfx complete",1)==1) {
						AudioManager.PlaySFX(AUDIO_SFX.COMPLETE, 1.0f, 0.0f);
					}
					UpdateTimerLabels();
				}
				
				// exercise timer
				m_exerciseElapsedTime += Time.fixedDeltaTime;
				// Overrun past the exercise total is dropped, and the next exercise starts from 0.
				// Advancing tries the next exercise, then another cycle of the same exercises,
				// then the next routine, with a sound on each step. Example: 3 exercises and 2
				// cycles visit (exercise, cycle) (0,0),(1,0),(2,0),(0,1),(1,1),(2,1) before the
				// routine index moves.
				if(m_exerciseElapsedTime >= m_exerciseTotalTime) {
					m_exerciseElapsedTime = m_exerciseTotalTime;
					m_exerciseIndex ++;
					if(m_exerciseIndex < m_routine.GetExerciseList().Count) {		// Within the number of exercise in the routine
						m_exerciseElapsedTime = 0f;
						m_exerciseTotalTime = m_routine.GetExerciseList()[m_exerciseIndex].Timer;
						m_exerciseName.text = m_routine.GetExerciseList()[m_exerciseIndex].Name;
						m_timerLabel.color  = m_routine.GetExerciseList()[m_exerciseIndex].Color;
						if(PlayerPrefs.GetInt("sfx complete",1)==1) {
							AudioManager.PlaySFX(AUDIO_SFX.COMPLETE, 1.0f, 0.0f);
						}
					}
					else {
						m_cycleIndex ++;
						if(m_cycleIndex < m_routine.Cycles) {		// Need to run more cycles
							m_exerciseIndex = 0;
							m_exerciseElapsedTime = 0f;
							m_exerciseTotalTime = m_routine.GetExerciseList()[m_exerciseIndex].Timer;
							m_exerciseName.text = m_routine.GetExerciseList()[m_exerciseIndex].Name;
							m_timerLabel.color  = m_routine.GetExerciseList()[m_exerciseIndex].Color;
							
							m_cycleLabel.text   = "Cycle "+(m_cycleIndex+1)+" / "+m_routine.Cycles;
							if(m_workout != null) {
								m_routineLabel.text = "Routine "+(m_routineIndex+1)+" / "+m_workout.GetRoutineList().Count;
							}
							if(PlayerPrefs.GetInt("sfx complete",1)==1) {
								AudioManager.PlaySFX(AUDIO_SFX.COMPLETE, 1.0f, 0.0f);
							}
						}
						else {		// finished with all the cycles, onto the next routine
							// With no workout, or after the last routine, only m_routineIndex
							// moves and the exercise fields stay as they are.
							m_routineIndex ++;
							if(m_workout != null && m_routineIndex < m_workout.GetRoutineList().Count) {
								m_routine = m_workout.GetRoutineList()[m_routineIndex];
								
								m_exerciseIndex = 0;
								m_cycleIndex    = 0;
								m_exerciseElapsedTime = 0f;
								m_exerciseTotalTime = m_routine.GetExerciseList()[0].Timer;
								m_exerciseName.text = m_routine.GetExerciseList()[0].Name;
								m_timerLabel.color  = m_routine.GetExerciseList()[0].Color;
								
								m_cycleLabel.text   = "Cycle "+(m_cycleIndex+1)+" / "+m_routine.Cycles;
								m_routineLabel.text = "Routine "+(m_routineIndex+1)+" / "+m_workout.GetRoutineList().Count;
								m_title.text        = m_routine.Name;
								if(PlayerPrefs.GetInt("sfx complete",1)==1) {
									AudioManager.PlaySFX(AUDIO_SFX.COMPLETE, 1.0f, 0.0f);
								}
							}
						}
					}
				}
				
				
				// timer labels
				m_lastTimerRefresh += Time.deltaTime;
				UpdateTimerLabels();
			}			
		}
		
		/// <summary>
		/// Landscape multiplies the listed widgets by LANDSCAPE_SCALE and portrait restores scale
		/// 1. The elapsed and remaining labels are scaled through their parent objects, so
		/// everything else under those parents scales with them.
		/// </summary>
		private void OrientationChange(bool isLandscape) {
			if(isLandscape) {
				m_title.transform.localScale                       = Vector2.one * LANDSCAPE_SCALE;
				m_timeElapsedLabel.parent.transform.localScale     = Vector2.one * LANDSCAPE_SCALE;
				m_timeRemainingLabel.parent.transform.localScale   = Vector2.one * LANDSCAPE_SCALE;
				m_timerLabel.transform.localScale                  = Vector2.one * LANDSCAPE_SCALE;
				m_pauseLabel.transform.localScale                  = Vector2.one * LANDSCAPE_SCALE;
				m_exerciseName.transform.localScale                = Vector2.one * LANDSCAPE_SCALE;
				m_cycleLabel.transform.localScale                  = Vector2.one * LANDSCAPE_SCALE;
				m_routineLabel.transform.localScale                = Vector2.one * LANDSCAPE_SCALE;
				m_progressBar.transform.localScale                 = Vector2.one * LANDSCAPE_SCALE;
				m_backButton.transform.localScale                  = Vector2.one * LANDSCAPE_SCALE;
			}
			else {
				m_title.transform.localScale                       = Vector2.one;
				m_timeElapsedLabel.parent.transform.localScale     = Vector2.one;
				m_timeRemainingLabel.parent.transform.localScale   = Vector2.one;
				m_timerLabel.transform.localScale                  = Vector2.one;
				m_pauseLabel.transform.localScale                  = Vector2.one;
				m_exerciseName.transform.localScale                = Vector2.one;
				m_cycleLabel.transform.localScale                  = Vector2.one;
				m_routineLabel.transform.localScale                = Vector2.one;
				m_progressBar.transform.localScale                 = Vector2.one;
				m_backButton.transform.localScale                  = Vector2.one;
				
			}
		}
		
		public void ConfirmExit() {
			// Pausing first stops the clocks while the dialog is open; a finished workout skips
			// the question and goes straight home.
			m_isPaused = true;
			m_pauseLabel.text = "Tap to Resume";
			
			if(!m_isComplete) {
				AlertBoxDialog ad = AlertBoxDialog.ShowAlertBox(null, "Quit Workout",
				                                           "Are you sure you want to Quit the Workout?",
				                                           "Yes", "No", true,
				                                           ConfirmExitResults);
				if(Screen.width > Screen.height) {
					ad.transform.localScale = Vector3.one * LANDSCAPE_SCALE;
				}
			}
			else {
				EventManager.TriggerShowHomeScreen();
			}
		}
		
		/// <summary>
		/// A result of 0 confirms the quit; any other value leaves the timer paused on "Tap to
		/// Resume".
		/// </summary>
		private void ConfirmExitResults(int value) {
			if(value == 0) {
				EventManager.TriggerShowHomeScreen();
			}
		}
		
		/// <summary>
		/// Has no effect once the run is complete; otherwise it flips the pause flag and sets the
		/// prompt to what the next tap will do.
		/// </summary>
		public void TogglePause() {
			if(m_isComplete) {
				return;
			}
			
			m_isPaused = !m_isPaused;
			if(m_isPaused) {
				m_pauseLabel.text = "Tap to Resume";
			}
			else {
				m_pauseLabel.text = "Tap to Pause";
			}
				
		}
		
		/// <summary>
		/// Elapsed time rounds down, so 125.4 s shows 02:05. Remaining times round up to the next
		/// whole second: sec is the ceiling mod 60, and the 0.01 offset keeps an exact minute in
		/// the lower minute until the sec==0 step adds it back. Example: rem 119.5 gives ceil 120,
		/// min floor(119.49/60)=1 and sec 0, so min becomes 2 and shows 02:00; rem 120.5 shows
		/// 02:01. At rem 0 min is -1 and is clamped to 0.
		/// </summary>
		private void UpdateTimerLabels() {
			int min = Mathf.FloorToInt(m_workoutElapsedTime / 60f);
			int sec = Mathf.FloorToInt(m_workoutElapsedTime) % 60;
			m_timeElapsedLabel.text = min.ToString ("00")+":"+sec.ToString("00");
			
			float rem = m_workoutTotalTime - m_workoutElapsedTime;
			min = Mathf.FloorToInt((rem - 0.01f) / 60f);
			if(min < 0) {
				min = 0;
			}
			sec = Mathf.CeilToInt(rem) % 60;
			if(rem > 1 && sec == 0) {
				min ++;
			}
			m_timeRemainingLabel.text = min.ToString ("00")+":"+sec.ToString("00");
			// Fraction of the workout done; 90 of 180 seconds gives 0.5.
			m_progressBar.value = m_workoutElapsedTime / m_workoutTotalTime;
			
			
			rem = m_exerciseTotalTime - m_exerciseElapsedTime;
			min = Mathf.FloorToInt((rem - 0.01f) / 60f);
			if(min < 0) {
				min = 0;
			}
			sec = Mathf.CeilToInt(rem) % 60;
			if(rem > 1 && sec == 0) {
				min ++;
			}
			// In an exercise's last five displayed seconds, the countdown sound plays once each
			// time the shown second changes, down to 0.
			if(min == 0 && sec <= 5 && m_prevSecondsValue != sec) {
				m_prevSecondsValue = sec;
				if(PlayerPrefs.GetInt("sfx countdown",1)==1) {
					AudioManager.PlaySFX(AUDIO_SFX.COUNTDOWN, 1.0f, 0.0f);
				}
			}
			m_timerLabel.text = min.ToString ("00")+":"+sec.ToString("00");
			
			m_lastTimerRefresh = 0f;
		}
	}
}
