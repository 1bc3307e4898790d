/*
 * Loads two sound-effect flags from PlayerPrefs into toggles on Awake, treating a missing key as
 * on, and writes 1 or 0 back whenever a toggle changes.
 */
namespace CardioTracker
{
	using UnityEngine;

	public class SettingsPanel : MonoBehaviour {
		public UIToggle m_countdown;
		public UIToggle m_actionComplete;
		
		private void Awake() {
			Debug.Log("SettingsPanel Awake");

			m_countdown.value = (PlayerPrefs.GetInt("sfx countdown", 1)==1) ? true:false;
			m_actionComplete.value = (PlayerPrefs.GetInt("sfx complete", 1)==1) ? true:false;
		}

		/// <summary>
		/// TimerPanel reads these same keys before it plays its countdown and completion sounds.
		/// </summary>
		public void CountdownToggled() {
			PlayerPrefs.SetInt("sfx countdown", m_countdown.value ? 1:0);
		}
		public void ActionCompleteToggled() {
			PlayerPrefs.SetInt("sfx complete", m_actionComplete.value ? 1:0);
		}
	}
}
