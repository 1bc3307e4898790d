using UnityEngine;

/// <summary>
/// A dialog with a title, a message and one or two buttons, shown as labels. A tap on a button
/// closes it and hands the button's index (0 for the first) to the callback.
/// </summary>
public class AlertBoxDialog : MonoBehaviour {
	public UILabel m_title;
	public UILabel m_message;
	public UILabel m_button1;
	public UILabel m_button2;

	private System.Action<int> m_callback;

	public static AlertBoxDialog ShowAlertBox(string title, string message, string button1, string button2) {
		return ShowAlertBox(null, title, message, button1, button2, true);
	}

	/// <summary>
	/// An empty or null button2 shows one button. The dialog goes under parent, or on top of the
	/// screen when it is null.
	/// </summary>
	public static AlertBoxDialog ShowAlertBox(GameObject parent, string title, string message, string button1, string button2, bool isModal, System.Action<int> callback = null) {
		AlertBoxDialog dialog = new GameObject("AlertBox").AddComponent<AlertBoxDialog>();
		if (parent != null) {
			dialog.transform.parent = parent.transform;
		}
		dialog.m_title = dialog.AddLabel("Title", title);
		dialog.m_message = dialog.AddLabel("Message", message);
		dialog.m_button1 = dialog.AddLabel("Button1", button1);
		if (!string.IsNullOrEmpty(button2)) {
			dialog.m_button2 = dialog.AddLabel("Button2", button2);
		}
		dialog.m_callback = callback;
		return dialog;
	}

	private UILabel AddLabel(string labelName, string text) {
		UILabel label = new GameObject(labelName).AddComponent<UILabel>();
		label.transform.parent = transform;
		label.text = text;
		return label;
	}

	public void ButtonPressed(int index) {
		Destroy(gameObject);
		if (m_callback != null) {
			m_callback(index);
		}
	}
}
