using UnityEngine;

namespace CardioTracker {
	/// <summary>
	/// Reuses the list item's name and time labels for input. The colour comes from the selector
	/// instead of m_color.
	/// </summary>
	public class ExerciseInput : ExerciseListItem {

		// A reference to the colors that can be selected for the item.
		public ColorSelector m_colorSelector;
		
		// Use this for initialization
		void Start () 
		{
		
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
		
		/// <summary>
		/// This hides ExerciseListItem.GetExerciseColor, so only calls made through an
		/// ExerciseInput reference reach the selector.
		/// </summary>
		public Color GetExerciseColor()
		{
			return m_colorSelector.GetSelectedColor();		
		}
		
		public void SetColorSelectorColor( Color clr )
		{
			m_colorSelector.SetSelectedColor( clr );		
		}
	}

}
