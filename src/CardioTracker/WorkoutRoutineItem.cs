/*
 * One row for a routine in WorkoutPanel's grid, showing its name, its mm:ss time and either an add
 * or a delete button. The panel sets its index, and the row only passes that index back through
 * EventManager events, so its meaning depends on which grid the row was made for.
 */
namespace CardioTracker
{
	using UnityEngine;

	public class WorkoutRoutineItem : MonoBehaviour {
		public UILabel m_name;
		public UILabel m_time;
		public UITexture m_addButton;
		public UITexture m_deleteButton;
		
		private int m_routineIndex;
		
		// Use this for initialization
		void Awake () {
			// Rows start in delete mode until SetAddMode is called.
			NGUITools.SetActive(m_addButton.gameObject, false);
			NGUITools.SetActive(m_deleteButton.gameObject, true);
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		public void SetRoutineName(string name) {
			m_name.text = name;
			// The object name is the two-digit index followed by the name, so index 2 and "Sprint"
			// gives "02Sprint"; SetRoutineIndex rebuilds it too, so either setter may come first.
			gameObject.name = m_routineIndex.ToString("00")+name;
		}
		public void SetRoutineTime(int t) {
			int min = Mathf.FloorToInt(t / 60f);
			int sec = Mathf.FloorToInt(t) % 60;
			m_time.text = min.ToString ("00")+":"+sec.ToString("00");
		}
		public string GetRoutineName() {
			return m_name.text;
		}
		
		public void SetRoutineIndex(int index) {
			m_routineIndex = index;
			gameObject.name = m_routineIndex.ToString("00")+m_name.text;
		}
		public int GetRoutineIndex() {
			return m_routineIndex;
		}
		
		public void SetAddMode(bool isAdd) {
			if(isAdd) {
				NGUITools.SetActive(m_addButton.gameObject, true);
				NGUITools.SetActive(m_deleteButton.gameObject, false);
			}
			else {
				NGUITools.SetActive(m_addButton.gameObject, false);
				NGUITools.SetActive(m_deleteButton.gameObject, true);
			}
		}
		
		public void AddButtonClicked() {
			EventManager.TriggerAddRoutineToWorkout(m_routineIndex);
		}
		
		public void DeleteButtonClicked() {
			AlertBoxDialog.ShowAlertBox(null, "Confirm Delete", "Are you sure you want to delete this entry?", "Yes", "No", true, DeleteConfirmResults);
		}
		
		public void DeleteConfirmResults(int value) {
			if(value == 0) {
				EventManager.TriggerRemoveRoutineFromWorkout(m_routineIndex);
			}
		}
	}
}
