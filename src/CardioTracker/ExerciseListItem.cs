using UnityEngine;

namespace CardioTracker
{
	/// <summary>
	/// One row of the action list. The minute and second labels are the only place the time is
	/// kept.
	/// </summary>
	public class ExerciseListItem : MonoBehaviour 
	{
		// UI components used in the Exercise List prefab.
		public UILabel m_name;
		public UILabel m_minutes;
		public UILabel m_seconds;
		public Color m_color;
		
		private int m_actionIndex;
		private int m_timeLength;


		// Use this for initialization
		void Start () 
		{
		}
		
		
		
		// Update is called once per frame
		void Update () 
		{
		}
		
		
		public void SetExerciseName( string name )
		{
			m_name.text = name;
			
			// Set the game object name in the Inspector to some recognizable value.
			gameObject.name = m_actionIndex.ToString("00");
		}
		
		public string GetExerciseName()
		{
			return m_name.text;
		}
		
		public int GetExerciseTimeLength()
		{
			// int.Parse throws if either label holds non-digits.
			int sec = int.Parse(m_seconds.text);
			int min = int.Parse(m_minutes.text);
			// For example, "02" minutes and "05" seconds gives 125.
			return (min * 60) + sec;
		}
		
		public void SetExerciseTimeLenth( int t )
		{
			m_seconds.text = (t % 60).ToString("00");
			// For example, 125 gives "02" minutes and "05" seconds. Minutes above 99 show three
			// digits.
			m_minutes.text = Mathf.Floor(t/60).ToString("00");
		}

		public void InputUpdated()
		{
		}
		
		
		public void SetExerciseColor( Color clr )
		{
			m_color = clr;
			m_name.color = clr;
			m_seconds.color = clr;
			m_minutes.color = clr;
		}
		
		public Color GetExerciseColor()
		{
			return m_color;
		}
		
		public void SetExerciseIndex( int index ){
			// Keep track of the index for destroying this object.
			m_actionIndex = index;
			
			// Set the game object name in the Inspector to some recognizable value.
			gameObject.name = m_actionIndex.ToString("00");
		}
		
		public int GetExerciseIndex()
		{
			return m_actionIndex;
		}

		
		public void EditExercise()
		{
			EventManager.TriggerEditAction( m_actionIndex );
		}
		
		public void DeleteButtonPressed(){
			AlertBoxDialog.ShowAlertBox( null, "Confirm Delete", "Are you sure you want to delete this action?", "Yes", "No", true, DeleteConfirmResults );
		}
		
		public void DeleteConfirmResults( int value ){
			// A value of 0 means the first button, "Yes".
			if ( value == 0 ){
				EventManager.TriggerDeleteAction( m_actionIndex );
			}
		}
	}
}
