/*
 * Acts as a static message hub that lets UI panels and list items talk without holding references
 * to each other. A sender calls one of the Trigger methods, which raises the matching static
 * event, and every handler currently subscribed runs synchronously, in subscription order, before
 * the Trigger call returns. For example, an exercise list item raises DeleteAction or EditAction
 * with its stored index, and the routine editor that subscribed in Awake removes or opens that
 * grid row. Because the events are static, subscriptions outlive the subscribing objects until
 * they unsubscribe or ClearEvents runs.
 */
using UnityEngine;

namespace CardioTracker {
	public static class EventManager
	{
		/// <summary>
		/// The int-argument delegates share one signature but are distinct types, so each event
		/// accepts any method taking a single int. In the shown senders, the index means a grid row
		/// for actions and a position in the saved lists for routines and workouts.
		/// </summary>
		public delegate void DeleteActionDelegate (int index);
		public delegate void EditActionDelegate (int index);
		public delegate void LaunchRoutineDelegate (int index);
		public delegate void DeleteRoutineDelegate (int index);
		public delegate void EditRoutineDelegate (int index);
		
		public delegate void LaunchWorkoutDelegate (int index);
		public delegate void DeleteWorkoutDelegate (int index);
		public delegate void EditWorkoutDelegate (int index);
		
		public delegate void AppEvent ();
		public delegate void ShowRoutineDelegate (Routine rt);
		public delegate void ShowWorkoutDelegate (Workout wk);

		public delegate void AddRoutineToWorkoutDelegate (int index);
		public delegate void RemoveRoutineFromWorkoutDelegate (int index);

		/// <summary>
		/// The home screen fills exactly one of the two arguments: a workout with a null routine,
		/// or a routine with a null workout.
		/// </summary>
		public delegate void ShowTimerDelegate (Workout wout, Routine rt);
		
		public delegate void OrientationChangeDelegate(bool isLandscape);
		
		public static event AppEvent ShowHomeScreen;
		public static event LaunchRoutineDelegate LaunchRoutine;
		public static event EditRoutineDelegate EditRoutine;
		public static event DeleteRoutineDelegate DeleteRoutine;
		public static event DeleteActionDelegate DeleteAction;
		public static event EditActionDelegate EditAction;
		public static event ShowRoutineDelegate ShowRoutineScreen;
		
		public static event LaunchWorkoutDelegate LaunchWorkout;
		public static event EditWorkoutDelegate EditWorkout;
		public static event ShowWorkoutDelegate ShowWorkoutScreen;
		public static event DeleteWorkoutDelegate DeleteWorkout;

		public static event AddRoutineToWorkoutDelegate AddRoutineToWorkout;
		public static event RemoveRoutineFromWorkoutDelegate RemoveRoutineFromWorkout;

		public static event ShowTimerDelegate ShowTimerScreen;
		
		public static event OrientationChangeDelegate OrientationChange;

		public static void TriggerLaunchRoutine (int index)
		{
			// Without this check, raising an event that has no subscribers would throw a
			// NullReferenceException; here it simply does nothing.
			if (LaunchRoutine != null) {
				LaunchRoutine (index);
			}
		}
		public static void TriggerEditRoutine (int index)
		{
			if (EditRoutine != null) {
				EditRoutine (index);
			}
		}
		public static void TriggerDeleteRoutine (int index)
		{
			if (DeleteRoutine != null) {
				DeleteRoutine (index);
			}
		}
		public static void TriggerDeleteAction (int index)
		{
			if (DeleteAction != null) {
				DeleteAction (index);
			}
		}
		public static void TriggerEditAction (int index)
		{
			if (EditAction != null) {
				EditAction (index);
			}
		}	
		public static void TriggerShowHomeScreen ()
		{		
			if (ShowHomeScreen != null) {
				ShowHomeScreen ();
			}
		}
		
		/// <summary>
		/// The home screen's add button passes a null routine to ask for a new routine rather than
		/// an edit of an existing one.
		/// </summary>
		public static void TriggerShowRoutineScreen( Routine rt ){
			if (ShowRoutineScreen != null) {
				ShowRoutineScreen( rt );
			}
		}
		
		public static void TriggerShowWorkoutScreen( Workout wk ){
			if (ShowWorkoutScreen != null) {
				ShowWorkoutScreen( wk );
			}
		}
		
		
		public static void TriggerLaunchWorkout (int index)
		{		
			if (LaunchWorkout != null) {
				LaunchWorkout(index);
			}
		}
		public static void TriggerEditWorkout (int index)
		{		
			if (EditWorkout != null) {
				EditWorkout(index);
			}
		}
		public static void TriggerDeleteWorkout (int index)
		{		
			if (DeleteWorkout != null) {
				DeleteWorkout(index);
			}
		}

		public static void TriggerAddRoutineToWorkout (int index)
		{		
			if (AddRoutineToWorkout != null) {
				AddRoutineToWorkout(index);
			}
		}
		public static void TriggerRemoveRoutineFromWorkout (int index)
		{		
			if (RemoveRoutineFromWorkout != null) {
				RemoveRoutineFromWorkout(index);
			}
		}

		public static void TriggerShowTimerScreen( Workout wout, Routine rt )
		{		
			if (ShowTimerScreen != null) {
				ShowTimerScreen(wout, rt);
			}
		}

		/// <summary>
		/// The orientation checker raises this on start and whenever width and height swap which
		/// one is larger; a square screen raises nothing.
		/// </summary>
		public static void TriggerOrientationChange (bool isLandscape)
		{		
			if (OrientationChange != null) {
				OrientationChange(isLandscape);
			}
		}
		

		/// <summary>
		/// Clears all of the event handlers. This is used when transitioning
		/// between scenes, so the screen is not destroyed even after being
		/// removed from the heiarchy
		/// </summary>
		public static void ClearEvents ()
		{
			// This drops every subscriber of every event. A handler that subscribed in Awake
			// has to subscribe again before it receives them.
			ShowHomeScreen = null;
			ShowWorkoutScreen = null;	
			LaunchRoutine = null;
			EditRoutine = null;
			DeleteRoutine = null;
			DeleteAction = null;
			ShowRoutineScreen = null;
			EditWorkout = null;
			EditAction = null;
			LaunchWorkout = null;
			DeleteWorkout = null;
			AddRoutineToWorkout = null;
			RemoveRoutineFromWorkout = null;
			ShowTimerScreen = null;
			OrientationChange = null;
		}
	}

}
