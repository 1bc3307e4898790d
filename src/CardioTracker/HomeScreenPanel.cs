/*
 * Drives the home screen, which shows either the saved workouts or the saved routines in one
 * shared grid. ShowWorkoutList and ShowRoutineList each destroy the current rows, build one list
 * item per saved entry with its position as index, restyle the two tab buttons and record which
 * list is showing. Delete and launch requests arrive through EventManager carrying that index, so
 * the rows must be rebuilt after any change to the saved lists to keep the indexes matching.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CardioTracker {
	public class HomeScreenPanel : MonoBehaviour 
	{
		/// <summary>
		/// In the ad-supported build these cap how many entries the add button allows; with five
		/// routines saved, Count 5 &gt;= 5 shows the upgrade alert instead of opening the editor.
		/// </summary>
		private const int MAX_FREE_WORKOUTS = 4;
		private const int MAX_FREE_ROUTINES = 5;
		
		public UILabel m_title;
		public RoutineListItem m_routineItemPrefab;
		public WorkoutListItem m_workoutItemPrefab;
		
		public UIGrid m_grid;
		
		public UIButton m_routineButton;
		public UIButton m_workoutButton;
		
		public UILabel m_routineLabel;
		public UILabel m_workoutLabel;
		
		private bool m_isShowingRoutines;		
		
		// Use this for initialization
		void Awake () 
		{
			EventManager.DeleteRoutine += DeleteRoutine;
			EventManager.LaunchRoutine += LaunchRoutine;
			EventManager.DeleteWorkout += DeleteWorkout;
			EventManager.LaunchWorkout += LaunchWorkout;
			
			m_title.text = PBProjectProperties.AppTitle;
		}
		
		
		void Start()
		{
			ShowWorkoutList();
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
		
		/// <summary>
		/// Rebuilding right after the delete renumbers the remaining rows so their indexes match
		/// the shortened saved list.
		/// </summary>
		private void DeleteRoutine( int index )
		{
			SavedWorkouts.DeleteRoutine( index );
			ShowRoutineList();
		}
		
		private void DeleteWorkout( int index )
		{
			SavedWorkouts.DeleteWorkout( index );
			ShowWorkoutList();
		}
		
		private void LaunchRoutine( int index )
		{
			// Passes a null workout so the timer screen runs this routine alone.
			EventManager.TriggerShowTimerScreen( null, SavedWorkouts.GetRoutineList()[index] );
		}
		
		private void LaunchWorkout( int index )
		{
			EventManager.TriggerShowTimerScreen( SavedWorkouts.GetWorkoutList()[index], null );
		}
		
		public void AddButtonClicked()
		{
			if ( m_isShowingRoutines ){
				if ( GameGlobal.hasAds && SavedWorkouts.GetRoutineList().Count >= MAX_FREE_ROUTINES ){
					AlertBoxDialog.ShowAlertBox( "Please Upgrade", "This free version is limited to " + MAX_FREE_ROUTINES + " Routines. Please upgrade to access unlimited Routines and to remove ads.", "OK", string.Empty );
				}else{
					EventManager.TriggerShowRoutineScreen( null );
				}
			}else{
				if ( GameGlobal.hasAds && SavedWorkouts.GetWorkoutList().Count >= MAX_FREE_WORKOUTS ){
					AlertBoxDialog.ShowAlertBox( "Please Upgrade", "This free version is limited to " + MAX_FREE_WORKOUTS + " Workouts. Please upgrade to access unlimited Workouts and to remove ads.", "OK", string.Empty );
				}else{
					EventManager.TriggerShowWorkoutScreen( null );
				}
			}
		}
		
		
		/// <summary>
		/// Returns true if the Routine list is being shown; false if the Workout list is being shown.
		/// </summary>
		/// <returns>
		/// The showing routines.
		/// </returns>
		public bool IsShowingRoutines()
		{
			return m_isShowingRoutines;
		}
		
		
		private void ClearGrid()
		{
			List<Transform> children = m_grid.GetChildList();
			// Destroy all existing list items.
			for ( int i = 0; i < children.Count; i++ )
			{
				// Unparenting first takes the row out of the grid at once. Destroy only removes
				// the object at the end of the frame, so without this the grid would still list
				// the row when it is rebuilt.
				children[i].parent = null;
				GameObject.Destroy( children[i].gameObject );
			}
		}
		
		
		public void ShowRoutineList()
		{	
			ClearGrid();
			
			int i = 0;
			foreach( Routine rt in SavedWorkouts.GetRoutineList() ){
				RoutineListItem item = (RoutineListItem)Object.Instantiate(m_routineItemPrefab);
				item.SetRoutineName( rt.Name );
				item.SetRoutineIndex( i );
				item.SetRoutineTime( rt.GetRoutineTime() );

				m_grid.AddChild( item.transform );
				item.transform.localScale = Vector3.one;
				
				i++;
			}
			
			m_grid.Reposition();

			// The active tab gets a translucent black button (alpha 85/255) and a green label; the
			// other tab gets an opaque gray button and a light gray label.
			m_routineButton.defaultColor = new Color( 0, 0, 0, 85.0f/255.0f );
			m_workoutButton.defaultColor = new Color( 107.0f/255.0f, 107.0f/255.0f, 107.0f/255.0f, 1 );
			
			m_routineLabel.color = new Color( 69.0f/255.0f, 255.0f/255.0f, 147.0f/255.0f, 1 );
			m_workoutLabel.color = new Color( 208.0f/255.0f, 208.0f/255.0f, 208.0f/255.0f, 1 );
			
			m_isShowingRoutines = true;
		}
		
		
		public void ShowWorkoutList()
		{
			ClearGrid();
			
			int i = 0;
			foreach( Workout wout in SavedWorkouts.GetWorkoutList() ){
				WorkoutListItem item = (WorkoutListItem)Object.Instantiate(m_workoutItemPrefab);
				item.SetWorkoutName( wout.Name );
				item.SetWorkoutIndex( i );
				
				// Sums each routine's GetRoutineTime, so routines of 120 and 300 give 420 for the
				// row.
				int ttlWorkoutTime = 0;
				for( int j = 0; j < wout.GetRoutineList().Count; j++ ){
					ttlWorkoutTime += wout.GetRoutineList()[j].GetRoutineTime();
				}
				
				item.SetWorkoutTime( ttlWorkoutTime );
				
				m_grid.AddChild( item.transform );
				item.transform.localScale = Vector3.one;
				
				i++;
			}

			m_grid.Reposition();

			m_routineButton.defaultColor = new Color( 107.0f/255.0f, 107.0f/255.0f, 107.0f/255.0f, 1 );
			m_workoutButton.defaultColor = new Color( 0, 0, 0, 85.0f/255.0f );
			
			m_routineLabel.color = new Color( 208.0f/255.0f, 208.0f/255.0f, 208.0f/255.0f, 1 );
			m_workoutLabel.color = new Color( 69.0f/255.0f, 255.0f/255.0f, 147.0f/255.0f, 1 );
			
			m_isShowingRoutines = false;
		}
		
		
		public void Refresh()
		{
			// Rebuilds whichever list was last shown, using the flag the Show methods set.
			if ( m_isShowingRoutines ){
				ShowRoutineList();
			}else{
				ShowWorkoutList();
			}
		}
	}

}
