/*
 * One row of the saved-workout list: it shows a name and a mm:ss time and sends launch, edit and
 * confirmed delete requests to EventManager with its stored index.
 */
namespace CardioTracker
{
	using UnityEngine;

	public class WorkoutListItem : MonoBehaviour {
		public UILabel m_name;
		public UILabel m_time;
		
		private int m_workoutIndex;
		
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		public void SetWorkoutName(string name) {
			m_name.text = name;
			// The object name is the two-digit index plus the name, so 3 and "Legs" gives
			// "03Legs"; both setters rebuild it, so they can run in either order.
			gameObject.name = m_workoutIndex.ToString("00")+name;
		}
		public void SetWorkoutIndex(int index) {
			m_workoutIndex = index;
			gameObject.name = m_workoutIndex.ToString("00")+m_name.text;
		}
		/// <summary>
		/// Whole seconds become mm:ss, so 125 gives 02:05.
		/// </summary>
		public void SetWorkoutTime(int t) {
			int min = Mathf.FloorToInt(t / 60f);
			int sec = Mathf.FloorToInt(t) % 60;
			m_time.text = min.ToString ("00")+":"+sec.ToString("00");
		}
		
		
		public void LaunchWorkout() {
			EventManager.TriggerLaunchWorkout(m_workoutIndex);
		}
		
		public void EditWorkout() {
			EventManager.TriggerEditWorkout(m_workoutIndex);
		}
		
		public void DelteButtonPressed() {
			AlertBoxDialog.ShowAlertBox(null, "Confirm Delete", "Are you sure you want to delete this entry?", "Yes", "No", true, DeleteConfirmResults);
		}
		
		/// <summary>
		/// Only a result of 0 raises the delete event.
		/// </summary>
		public void DeleteConfirmResults(int value) {
			if(value == 0) {
				EventManager.TriggerDeleteWorkout(m_workoutIndex);
			}
		}
	}
}
