// Stand-in for the plug-in that joins the app to the phone (not the real one): the share sheet
// and the app's life cycle. There is no share sheet, so a share is a line in the player log.
using UnityEngine;

public class PBInfo : MonoBehaviour {
	private static PBInfo s_instance;

	/// <summary>
	/// Raised when the phone brings the app back after a pause.
	/// </summary>
	public static event OnResumeAfterPause onResumeAfterPause;

	/// <summary>
	/// The object that runs the share coroutines, made when first asked for.
	/// </summary>
	public static PBInfo Instance {
		get {
			if (s_instance == null) {
				new GameObject("PBInfo").AddComponent<PBInfo>();
			}
			return s_instance;
		}
	}

	private void Awake() {
		s_instance = this;
	}

	private void OnApplicationPause(bool paused) {
		if (!paused && onResumeAfterPause != null) {
			onResumeAfterPause();
		}
	}

	public static void ShareScreenShot(string imagePath, string text, string subject, bool forceFacebook = false) {
		Debug.Log("Share sheet: image " + imagePath + ", text \"" + text + "\", subject \"" + subject + "\"");
	}
}
