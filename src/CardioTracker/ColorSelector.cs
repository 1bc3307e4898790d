using UnityEngine;

namespace CardioTracker {
	/// <summary>
	/// The palette on the action input; a tap on a swatch picks its entry as the action's colour.
	/// </summary>
	public class ColorSelector : MonoBehaviour {
		public static readonly Color[] ColorList = {
			Color.white,
			new Color(69.0f/255.0f, 1.0f, 147.0f/255.0f, 1),
			new Color(1.0f, 214.0f/255.0f, 51.0f/255.0f, 1),
			new Color(77.0f/255.0f, 153.0f/255.0f, 1.0f, 1),
			new Color(1.0f, 89.0f/255.0f, 89.0f/255.0f, 1),
		};

		private Color m_selectedColor = Color.white;

		public Color GetSelectedColor() {
			return m_selectedColor;
		}

		public void SetSelectedColor(Color clr) {
			m_selectedColor = clr;
		}

		public void SelectColor(int index) {
			SetSelectedColor(ColorList[index]);
		}
	}
}
