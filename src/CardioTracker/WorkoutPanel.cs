/*
 * Edits a workout's routines on a working copy and saves the result to SavedWorkouts. InitNew or
 * InitWithWorkout fills m_wkRoutineList and the grid. AddRoutineButtonClicked switches the grid to
 * a selection view of all saved routines in add mode. The EventManager add and remove events
 * raised by WorkoutRoutineItem change the copy and rebuild the grid. ConfirmExit either leaves the
 * selection view or offers to save, and SaveWorkoutAndExit builds a new Workout from the grid
 * items.
 */
namespace CardioTracker
{
	using UnityEngine;
	using System.Collections.Generic;

	public class WorkoutPanel : MonoBehaviour {
		public UILabel m_title;
		public UILabel m_workoutName;
		public UITexture m_addRoutineButton;
		public UITexture m_saveButton;
		
		public UIGrid m_grid;
		public UIScrollView m_scrollView;
		
		public UILabel m_tabLabel;
		public UILabel m_emptyListInstructions;		// Label to show when there is not item in the current grid
		public WorkoutRoutineItem m_workoutRoutinePrefab;
		
		/// <summary>
		/// True while the grid lists all saved routines for picking; in that state save is ignored
		/// and back returns to the workout's list.
		/// </summary>
		private bool m_isRoutineSelection;
		private bool m_isWorkoutEdit;
		/// <summary>
		/// Set by any add or remove; it decides whether ConfirmExit asks to save.
		/// </summary>
		private bool m_hasChanged;
		/// <summary>
		/// Position of the edited workout in SavedWorkouts' list, later passed to ReplaceWorkout;
		/// IndexOf gives -1 if the workout is not found.
		/// </summary>
		private int  m_workoutIndex;
		
		private List<Routine> m_wkRoutineList;			// Save a copy of all changes to the workout is saving, or discard changes if player cancel
		
		// Use this for initialization
		void Start () {
			EventManager.AddRoutineToWorkout += AddRoutineToWorkout;
			EventManager.RemoveRoutineFromWorkout += RemoveRoutineFromWorkout;
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		public void InitNew() {
			m_title.text = "Create New Workout";
			ClearGrid();
			m_workoutName.text = "Name of Workout";
			ShowRoutineSelection(false);
			m_isWorkoutEdit = false;
			m_hasChanged    = false;
			m_wkRoutineList = new List<Routine>();
			
			NGUITools.SetActive(m_emptyListInstructions.gameObject, true);
		}
		
		public void InitWithWorkout(Workout wk) {
			if(wk != null) {
				ShowRoutineSelection(false);
				m_title.text = "Edit Workout";
				m_workoutName.text = wk.Name;
				m_isWorkoutEdit = true;
				m_hasChanged = false;
				m_workoutIndex = SavedWorkouts.GetWorkoutList().IndexOf(wk);
				
				// The routines are copied into a new list, so adds and removes leave wk's own list
				// untouched; the Routine objects themselves are shared.
				m_wkRoutineList = new List<Routine>();
				for(int i=0 ; i < wk.GetRoutineList().Count ; i++) {
					m_wkRoutineList.Add(wk.GetRoutineList()[i]);
				}
				
				PopulateGrid(m_wkRoutineList);
				NGUITools.SetActive(m_emptyListInstructions.gameObject, m_wkRoutineList.Count == 0);
			}
			else {
				InitNew();
			}
		}
		
		private void ClearGrid() {
			List<Transform> list = m_grid.GetChildList ();
			
			foreach(Transform item in list) {
				// Destroy only takes effect at the end of the frame, so the items are detached
				// first to keep them out of the grid's child list when it is read or repositioned
				// in the same frame.
				item.parent = null;
				Destroy(item.gameObject);
			}
		}
		
		private void PopulateGrid(List<Routine> routineList) {
			ClearGrid();
			if(routineList.Count == 0) {
				NGUITools.SetActive(m_emptyListInstructions.gameObject, true);
			}
			else {
				NGUITools.SetActive(m_emptyListInstructions.gameObject, false);
				
				int c= 0;
				foreach(Routine item in routineList) {
					WorkoutRoutineItem newItem = (WorkoutRoutineItem)Instantiate(m_workoutRoutinePrefab);
					newItem.SetRoutineName(item.Name);
					// Here the index is the routine's position in the workout's list, which
					// RemoveRoutineFromWorkout passes to RemoveAt.
					newItem.SetRoutineIndex(c);
					newItem.SetRoutineTime(item.GetRoutineTime());
					newItem.SetAddMode(false);
					m_grid.AddChild(newItem.transform);
					newItem.transform.localScale = Vector3.one;
					c++;
				}
			}
			
			m_grid.Reposition();
		}
		
		private void DisplayAllRoutines() {
			ClearGrid();
			
			List<Routine> list = SavedWorkouts.GetRoutineList();
			if(list.Count == 0) {
				NGUITools.SetActive(m_emptyListInstructions.gameObject, true);
			}
			else {
				NGUITools.SetActive(m_emptyListInstructions.gameObject, false);
				int c= 0;
				foreach(Routine item in list) {
					WorkoutRoutineItem newItem = (WorkoutRoutineItem)Instantiate(m_workoutRoutinePrefab);
					newItem.SetRoutineName(item.Name);
					// Here the index is the position in SavedWorkouts' routine list, which
					// AddRoutineToWorkout looks up.
					newItem.SetRoutineIndex(c);
					newItem.SetRoutineTime(item.GetRoutineTime());
					newItem.SetAddMode(true);
					m_grid.AddChild(newItem.transform);
					newItem.transform.localScale = Vector3.one;
					c++;
				}
			}
			
			m_grid.Reposition();
		}
		
		/// <summary>
		/// Appends the chosen saved routine, duplicates included, and returns to the workout's
		/// list.
		/// </summary>
		private void AddRoutineToWorkout(int index) {
			Routine rt = SavedWorkouts.GetRoutineList()[index];
			m_wkRoutineList.Add(rt);
			ShowRoutineSelection(false);
			PopulateGrid(m_wkRoutineList);
			m_hasChanged = true;
		}
		
		private void RemoveRoutineFromWorkout(int index) {
			m_wkRoutineList.RemoveAt(index);
			PopulateGrid(m_wkRoutineList);
			m_hasChanged = true;
		}
		
		private void ShowRoutineSelection(bool doShow) {
			if(doShow) {
				m_tabLabel.text = "Add Routine";
				m_isRoutineSelection = true;
				NGUITools.SetActive(m_addRoutineButton.gameObject, false);
				NGUITools.SetActive(m_saveButton.gameObject, false);
			}
			else {
				m_tabLabel.text = "Routine List";
				m_isRoutineSelection = false;
				NGUITools.SetActive(m_addRoutineButton.gameObject, true);
				NGUITools.SetActive(m_saveButton.gameObject, true);
			}
		}
		
		public void ConfirmExit() {
			// Offer to save the workout if there is change
			if(!m_isRoutineSelection) {
				if(m_hasChanged) {
					AlertBoxDialog.ShowAlertBox(null, "Save Changes", "Do you want to save your changes?", "Yes", "No", true, ConfirmExitResults);
				}
				else {		// No change, just exit
					EventManager.TriggerShowHomeScreen();
				}
			}
			else {
				ShowRoutineSelection(false);
				PopulateGrid(m_wkRoutineList);
			}
			
		}
		
		/// <summary>
		/// 0 saves; any other result drops the working copy and goes home.
		/// </summary>
		private void ConfirmExitResults(int value) {
			if(!m_isRoutineSelection) {
				if(value == 0) {			//Save
					SaveWorkoutAndExit();
				}
				else {
					EventManager.TriggerShowHomeScreen();
				}
			}
		}
		
		public void SaveButtonClicked() {
			if(!m_isRoutineSelection) {
				SaveWorkoutAndExit();
			}
				
		}
		
		public void AddRoutineButtonClicked() {
			ShowRoutineSelection(true);
			DisplayAllRoutines();
		}
		
		/// <summary>
		/// The saved workout is built from the grid items rather than from m_wkRoutineList. Each
		/// item's displayed name is looked up again with GetRoutineFromName, in the order
		/// GetChildList returns after Reposition.
		/// </summary>
		private void SaveWorkoutAndExit() {
			m_grid.Reposition();
			
			List<Transform> tList = m_grid.GetChildList();
			
			WorkoutRoutineItem item;
			Workout newWorkout = new Workout(m_workoutName.text);
			
			foreach(Transform t in tList) {
				item = t.GetComponent<WorkoutRoutineItem>();
				Routine rt = SavedWorkouts.GetRoutineFromName(item.GetRoutineName());
				
				newWorkout.AddRoutine(rt);
			}
			
			// An edit replaces the workout at the index recorded in InitWithWorkout; a new workout
			// is appended.
			if(m_isWorkoutEdit) {	// Replace existing workout
				SavedWorkouts.ReplaceWorkout(newWorkout, m_workoutIndex);
			}
			else {
				SavedWorkouts.AddWorkout(newWorkout);
			}
			
			EventManager.TriggerShowHomeScreen();
		}
	}
}
