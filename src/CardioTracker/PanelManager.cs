/*
 * Switches the app between its full-screen panels (home, settings, help, routine editor, workout
 * editor and timer) so that one is shown at a time. Awake subscribes the routine, workout, timer
 * and home handlers to EventManager, keeps the screen awake and hides every panel, and Start then
 * opens the home screen. Every Show method first calls HideAllPanels, which also restores portrait
 * orientation and a 30 frame rate, then activates and initialises one panel. Only the timer panel
 * raises those settings again.
 */
using UnityEngine;

namespace CardioTracker {
    public class PanelManager : MonoBehaviour {

        static bool notFirstTime = false;


        /// <summary>
        /// All six panel fields must be assigned, since HideAllPanels reaches the gameObject of
        /// each one on every switch.
        /// </summary>
        public HomeScreenPanel m_homeScreenPanel;
        public SettingsPanel m_settingsPanel;
        public HelpPanel m_helpPanel;

        public CreateRoutinePanel m_routinePanel;
        public WorkoutPanel m_workoutPanel;

        public TimerPanel m_timerPanel;


        void Awake() {

            Debug.Log("MainMenuPanelManager Awake");


            EventManager.EditRoutine += EditRoutine;
            EventManager.ShowHomeScreen += ShowHomeScreen;
            EventManager.ShowRoutineScreen += ShowRoutinePanel;

            EventManager.EditWorkout += EditWorkout;
            EventManager.ShowWorkoutScreen += ShowWorkoutPanel;

            EventManager.ShowTimerScreen += ShowTimerPanel;


            // Keeps the screen on.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            //Turn off all panels
            HideAllPanels();
        }


        // Use this for initialization
        void Start() {
            // Awake has already hidden every panel, so the app starts on the home screen.
            ShowHomeScreen();
        }


        void LaunchRoutine(int index) {
            Debug.Log("Launch Routine : " + index);
        }


        public void ExitSettingsPanel() {
            ShowHomeScreen();
        }

        public void ExitHelpPanel() {
            ShowHomeScreen();
        }


        //------ Main Menu Functions ---------


        public void ShowHomeScreen() {
            HideAllPanels();
            NGUITools.SetActive(m_homeScreenPanel.gameObject, true);
            // Refresh runs on every return to the home screen, not only the first.
            m_homeScreenPanel.Refresh();
        }

        public void ShowSettingsScreen() {
            HideAllPanels();
            NGUITools.SetActive(m_settingsPanel.gameObject, true);
        }

        public void ShowHelpScreen() {
            HideAllPanels();
            Application.targetFrameRate = 30;
            NGUITools.SetActive(m_helpPanel.gameObject, true);
        }


        //----------


        void EditRoutine(int index) {
            // The index points into the saved routine list, so it must be in range there; the
            // stored Routine object itself is passed to the editor.
            ShowRoutinePanel(SavedWorkouts.GetRoutineList()[index]);
        }

        public void ShowRoutinePanel(Routine rt = null) {
            HideAllPanels();
            NGUITools.SetActive(m_routinePanel.gameObject, true);
            // A null routine, the default when no argument is given, opens the editor for a new
            // routine instead of an existing one.
            if (rt != null) {
                m_routinePanel.InitWithRoutine(rt);
            } else {
                m_routinePanel.InitNew();
            }
        }


        void EditWorkout(int index) {
            ShowWorkoutPanel(SavedWorkouts.GetWorkoutList()[index]);
        }

        public void ShowWorkoutPanel(Workout wk = null) {
            HideAllPanels();
            NGUITools.SetActive(m_workoutPanel.gameObject, true);
            if (wk != null) {
                m_workoutPanel.InitWithWorkout(wk);
            } else {
                m_workoutPanel.InitNew();
            }
        }


        public void ShowTimerPanel(Workout wout, Routine rt) {
            HideAllPanels();

            // The timer runs at 15 frames per second and is the only panel that allows landscape;
            // these settings last until the next HideAllPanels.
            Application.targetFrameRate = 15;
            Screen.autorotateToLandscapeLeft= true;
            Screen.autorotateToLandscapeRight = true;
            Screen.orientation = ScreenOrientation.AutoRotation;

            NGUITools.SetActive(m_timerPanel.gameObject, true);
            // A workout wins when both are given; with neither, the home screen is shown again.
            if (wout != null) {
                m_timerPanel.InitWithWorkout(wout);
            } else if (rt != null) {
                m_timerPanel.InitWithRoutine(rt);
            } else {
                Debug.Log("No workout or routine passed to the Timer Panel");
                ShowHomeScreen();
            }
        }


        //------ Util Functions ---------

        //Hide all the main panels
        private void HideAllPanels() {
            Application.targetFrameRate = 30;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            // Setting Portrait before AutoRotation turns the view back to portrait first, then
            // lets it rotate only among the orientations still allowed, with both landscape ones
            // switched off.
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.orientation = ScreenOrientation.AutoRotation;

            NGUITools.SetActive(m_settingsPanel.gameObject, false);
            NGUITools.SetActive(m_homeScreenPanel.gameObject, false);
            NGUITools.SetActive(m_helpPanel.gameObject, false);
            NGUITools.SetActive(m_routinePanel.gameObject, false);
            NGUITools.SetActive(m_workoutPanel.gameObject, false);
            NGUITools.SetActive(m_timerPanel.gameObject, false);
        }
    }
}
