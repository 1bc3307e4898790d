using UnityEngine;
using System.Collections.Generic;

namespace CardioTracker {
	/// <summary>
	/// Builds a new Routine or edits one. The grid rows are the working copy. The stored Routine is
	/// only added or replaced in SaveRoutineAndExit, so leaving without saving keeps stored data as
	/// it was.
	/// </summary>
	public class CreateRoutinePanel : MonoBehaviour 
	{
		// An ExerciseListItem prefab instance to be created for each exercise.
		public ExerciseListItem m_exerciseItemPrefab;
		
		// A reference to the main scrolling grid.
		public UIGrid m_grid;

		// A reference to the main scrollview.
		public UIScrollView m_scrollView;

		// Reference to the panel containing the input dialog for Exercise Settings.
		public ExerciseInput m_exerciseInput;
		
		// The input text for the Routine Name.
		public UILabel m_routineName;
		
		// The input text for the Routine cycle count.
		public UILabel m_routineCycles;

		// The title for the panel.
		public UILabel m_title;

		// Label displayed at the top, that displays what tab the user is on.
		public UILabel m_tabLabel;

		// The '+' button to add new Exercises.
		public UITexture m_addExerciseButton;
		
		// When the routine is empty, display instructions to add exercises.
		public UILabel m_emptyListInstructions;

		// Flag if edit mode or create new mode.
		private bool m_isRoutineEdit;
		
		// Flag when the routine has been modified.
		private bool m_hasChanged;
		
		// The index of the Routine being edited.
		private int m_routineIndex;
		
		// Flag if the Edit Exercise Panel is being shown or not.
		private bool m_isExercisePanelShowing;		
		
		// Flag if edit action or create new action mode.
		private bool m_isExerciseEdit;
		
		/// <summary>
		/// Grid position of the row being edited. It only has meaning while m_isExerciseEdit is
		/// true.
		/// </summary>
		private int m_exerciseIndex;
		
		
		// Use this for initialization
		void Awake () 
		{
			// Initialize the default state.
			m_isRoutineEdit = false;
			m_routineIndex = -1;
			m_title.text = "Create New Routine";
			
			// List items raise these events with their own index, so that index must always match
			// the row's grid position.
			EventManager.DeleteAction += DeleteExercise;
			EventManager.EditAction += EditExercise;
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
		
		public void InitNew()
		{
			m_isRoutineEdit = false;
			m_hasChanged = false;
			m_routineIndex = -1;
			m_title.text = "Create New Routine";
			
			ClearGrid();
			
			m_routineName.text = "Name of Routine";
			m_routineCycles.text = "1";
			
			ShowEditExercisePanel(false);
			
			// Display the instructions to click the + button to create new Exercises.
			NGUITools.SetActive( m_emptyListInstructions.gameObject, true );
		}
		
		public void InitWithRoutine( Routine rt )
		{
			// Ensure the panel starts out hidden.
			if ( rt != null ){
			
				ShowEditExercisePanel(false);

				m_isRoutineEdit = true;
				m_hasChanged = false;
				// This is -1 if rt is not an entry of the saved routine list.
				m_routineIndex = SavedWorkouts.GetRoutineList().IndexOf(rt);
				m_title.text = "Edit Routine";

				PopulateGrid( rt );

				m_routineName.text = rt.Name;
				m_routineCycles.text = rt.Cycles.ToString();
			}else{
				InitNew();
			}
		}
		
		
		private void ClearGrid()
		{
			List<Transform> gridChildren = m_grid.GetChildList();
			// Destroy takes effect only at the end of the frame, so each child is detached first.
			// That way the grid's child list and Reposition no longer count it.
			for ( int i = 0; i < gridChildren.Count; i++ )
			{
				gridChildren[i].parent = null;
				GameObject.Destroy( gridChildren[i].gameObject );
			}
		}
		
		
		public void ConfirmExit()
		{
			// If the user is currently in "Edit Exercise" mode, and they've made changes, but then
			// exit without clicking save, it will take them back to the Exercise List,
			// but they'll need to click Save again to return to the main screen.
			
			if ( m_isExercisePanelShowing ){
				AlertBoxDialog.ShowAlertBox( null, "Save Changes", "Do you want to save your changes?", "Yes", "No", true, ConfirmExitResults );
			}else if ( m_hasChanged ){
				AlertBoxDialog.ShowAlertBox( null, "Save Changes", "Do you want to save your changes?", "Yes", "No", true, ConfirmExitResults );
			}else{
				EventManager.TriggerShowHomeScreen();
			}
		}
		
		
		/// <summary>
		/// A value of 0 means the first button, "Yes".
		/// </summary>
		private void ConfirmExitResults( int value )
		{
			if ( m_isExercisePanelShowing ){
				if ( value == 0 ){
					SaveExerciseChanges();
					// The routine is marked changed so that leaving from the list afterwards asks
					// again.
					m_hasChanged = true;
				}
				ShowEditExercisePanel( false );
			}else{
				if ( value == 0 ){
					SaveRoutineAndExit();
				}else{
					EventManager.TriggerShowHomeScreen();
				}
			}
		}
		
		
		private void PopulateGrid( Routine rt )
		{
			ClearGrid();
			
			// Get the list of Exercises from the Routine, and create new list
			// items, so the user has the option of editing the values.
			List<Exercise> exList = rt.GetExerciseList();
			if ( exList.Count == 0 ){
				NGUITools.SetActive( m_emptyListInstructions.gameObject, true );
			}else{
				NGUITools.SetActive( m_emptyListInstructions.gameObject, false );
				int i = 0;
				foreach (Exercise ex in exList ){
					
					ExerciseListItem item = (ExerciseListItem)Object.Instantiate(m_exerciseItemPrefab);
					item.SetExerciseName( ex.Name );
					// Rows are added in list order, so i equals the grid position.
					item.SetExerciseIndex( i );
					item.SetExerciseTimeLenth( ex.Timer );
					
					// Use white if the stored color is fully transparent.
					if ( ex.Color[3] != 0 ){
						item.SetExerciseColor( ex.Color );
					}else{
						item.SetExerciseColor( Color.white );
					}

					m_grid.AddChild( item.transform );
					// Reparenting can change local scale, so it is reset to match the grid.
					item.transform.localScale = Vector3.one;
					
					i++;
				}
			}
			
			// This forces the main grid to reposition immediately to
			// display the newly populated exercise list. Necessary
			// incase this is launched while on another panel.
			m_grid.Reposition();
		}
		
		/// <summary>
		/// Passing true shows the input panel and hides the list and the '+' button. Passing false
		/// restores the list and clears m_isExerciseEdit, so the next save appends unless
		/// EditExercise sets it again.
		/// </summary>
		private void ShowEditExercisePanel(bool isEdit)
		{
			if ( isEdit ){
				m_tabLabel.text = "Edit Action";
				NGUITools.SetActive( m_scrollView.gameObject, false );
				NGUITools.SetActive( m_exerciseInput.gameObject, true );
				NGUITools.SetActive( m_addExerciseButton.gameObject, false );	
				m_isExercisePanelShowing = true;
			}else{
				m_tabLabel.text = "Action List";
				NGUITools.SetActive( m_scrollView.gameObject, true );
				NGUITools.SetActive( m_exerciseInput.gameObject, false );
				NGUITools.SetActive( m_addExerciseButton.gameObject, true );
				m_isExercisePanelShowing = false;
				m_isExerciseEdit = false;
			}
		}

		public void SaveButtonClicked()
		{
			// While the input panel is open, Save only commits the action to the grid. A second
			// Save writes the routine.
			if ( m_isExercisePanelShowing ){
				SaveExerciseChanges( );
				ShowEditExercisePanel( false );
				m_hasChanged = true;
			}else{			
				// Save and return to Home Screen.
				SaveRoutineAndExit();
			}
		}
		
		public void AddExerciseButtonClicked()
		{
			// Set the default values for a new exercise.
			m_isExerciseEdit = false;
			
			// Switch to the input panel.
			ShowEditExercisePanel( true );
			
			m_tabLabel.text = "Add Action";
			m_exerciseInput.SetExerciseName( "Action Name" );
			// Zero seconds shows as "00" minutes and "00" seconds.
			m_exerciseInput.SetExerciseTimeLenth( 0 );
			m_exerciseInput.SetColorSelectorColor( Color.white );

			// The routine is marked changed as soon as the input opens, so exiting asks to confirm
			// even if the action is never saved.
			m_hasChanged = true;
		}
		
		
		public void SaveExerciseChanges()
		{	
			if ( m_isExerciseEdit ){
				
				// This relies on m_exerciseIndex matching grid order, which DeleteExercise keeps
				// by renumbering.
				ExerciseListItem listItem = m_grid.GetChild( m_exerciseIndex ).GetComponent<ExerciseListItem>();
				
				listItem.SetExerciseName( m_exerciseInput.GetExerciseName() );
				listItem.SetExerciseTimeLenth( m_exerciseInput.GetExerciseTimeLength() );
				listItem.SetExerciseColor( m_exerciseInput.GetExerciseColor() );

			}else{	
				
				// Get the current number of existing items.
				int currentCount = m_grid.GetChildList().Count;
				
				// Create a new row item in the grid
				ExerciseListItem item = (ExerciseListItem)Object.Instantiate(m_exerciseItemPrefab);
				// The count taken before adding is the new row's index. With 3 rows, the new one
				// gets index 3.
				item.SetExerciseIndex( currentCount );
				item.SetExerciseName( m_exerciseInput.GetExerciseName() );
				item.SetExerciseTimeLenth( m_exerciseInput.GetExerciseTimeLength() );
				item.SetExerciseColor( m_exerciseInput.GetExerciseColor() );
				
				m_grid.AddChild( item.transform );
				item.transform.localScale = Vector3.one;
			}
			
			m_grid.Reposition();
			// At least one row exists at this point.
			NGUITools.SetActive( m_emptyListInstructions.gameObject, false );
		}
		
		public void EditExercise( int index )
		{
			m_isExerciseEdit = true;
			ShowEditExercisePanel( true );
			
			m_tabLabel.text = "Edit Action";
			ExerciseListItem listItem = m_grid.GetChild( index ).GetComponent<ExerciseListItem>();
			// The fields are copied from the grid row, so unsaved edits to earlier rows carry
			// over.
			m_exerciseInput.SetExerciseName( listItem.GetExerciseName() );
			m_exerciseInput.SetExerciseTimeLenth( listItem.GetExerciseTimeLength() );
			m_exerciseInput.SetColorSelectorColor( listItem.GetExerciseColor() );
			
			// Stored in case we press save button.
			m_exerciseIndex = index;
		}
		
		public void DeleteExercise( int index )
		{
			// Delete the object at a specific index, and delete from the grid, then reindex
			// all remaining objects.
			List<Transform> gridChildren = m_grid.GetChildList();
			Transform gridChild = gridChildren[index];
			// The row is removed from the grid before the deferred Destroy, so the recount below
			// excludes it.
			m_grid.RemoveChild( gridChild );
			gridChild.parent = null;
			GameObject.Destroy( gridChild.gameObject );
			m_hasChanged = true;

			// The list is re-fetched after removal. Deleting index 1 of 4 rows renumbers the rest
			// to 0, 1, 2.
			gridChildren = m_grid.GetChildList();
			for ( int i = 0; i < gridChildren.Count; i++ )
			{
				gridChildren[i].GetComponent<ExerciseListItem>().SetExerciseIndex( i );
			}
		}
		
		public void SaveRoutineAndExit()
		{
			Debug.Log("Saving Routine");
			
			// Before parsing the grid items, reposition it to make sure the index values 
			// don't return any stale data.
			m_grid.Reposition();
			List<Transform> gridChildren = m_grid.GetChildList();

			ExerciseListItem exItem;
			Routine rt = new Routine( m_routineName.text );
			// int.Parse throws FormatException if the cycles label is not an integer, and then
			// nothing is saved.
			rt.Cycles = int.Parse(m_routineCycles.text);
			foreach( Transform t in gridChildren ){
				exItem = t.GetComponent<ExerciseListItem>();
				// The time is read back from the minute and second labels as total seconds.
				Exercise ex = new Exercise( exItem.GetExerciseName(), exItem.GetExerciseTimeLength() );
				ex.Color = exItem.GetExerciseColor();
				rt.AddExercise( ex );
			}
			
			if ( m_isRoutineEdit ){
				// m_routineIndex was set in InitWithRoutine. New routines are appended instead.
				SavedWorkouts.ReplaceRoutine( rt, m_routineIndex );
			}else{
				SavedWorkouts.AddRoutine( rt );
			}
			
			EventManager.TriggerShowHomeScreen();
		}
	}
}
