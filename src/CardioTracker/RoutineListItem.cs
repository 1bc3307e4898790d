/*
 * Fills one row of the routine list and forwards its launch, edit and delete buttons to
 * EventManager with the row's index.
 */
using UnityEngine;

namespace CardioTracker {
    public class RoutineListItem : MonoBehaviour {

        public UILabel m_name;
        public UILabel m_time;
        int m_routineIndex;

        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }


        //------ Public API ---------

        public void SetRoutineName(string name) {
            m_name.text = name;
            // The object name is the index padded to two digits followed by the name, e.g. index 3
            // and "Cooldown" give "03Cooldown"; SetRoutineIndex rebuilds it from the label text,
            // so either setter may run first.
            gameObject.name = m_routineIndex.ToString("00") + name;
        }

        public void SetRoutineIndex(int index) {
            m_routineIndex = index;
            gameObject.name = m_routineIndex.ToString("00") + m_name.text;
        }

        public void SetRoutineTime(int t) {
            // t is in seconds: 1170 gives 19 minutes and 30 seconds, shown as "19:30".
            int min = Mathf.FloorToInt(t / 60f);
            int s = Mathf.FloorToInt(t) % 60;
			
            m_time.text = min.ToString("00") + ":" + s.ToString("00");
        }

        //------ Event Callbacks ---------

        public void LaunchRoutine() {
            EventManager.TriggerLaunchRoutine(m_routineIndex);
        }

        public void EditRoutine() {
            EventManager.TriggerEditRoutine(m_routineIndex);
        }

        public void DelteButtonPressed() {
            AlertBoxDialog.ShowAlertBox(null, "Confirm Delete", "Are you sure you want to delete this entry?", "Yes", "No", true, DeleteConfirmResults);
        }

        public void DeleteConfirmResults(int value) {
            // Only the result 0 deletes; any other answer leaves the routine in place.
            if (value == 0) {
                //confirm OK
                EventManager.TriggerDeleteRoutine(m_routineIndex);
            }
        }
    }
}
