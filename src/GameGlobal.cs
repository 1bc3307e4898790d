using UnityEngine;

/// <summary>
/// State shared by the whole app: whether this is the free version with ads, and the event log.
/// </summary>
public static class GameGlobal {
	/// <summary>
	/// The store id of the item that removes the ads, as the billing inventory lists it.
	/// </summary>
	public const string REMOVE_ADS_ID = "remove_ads";

	/// <summary>
	/// Run for a restored item other than the remove-ads item; null until set.
	/// </summary>
	public static EventDelegate OnRestoreItem;

	/// <summary>
	/// True, the free version, until the remove-ads item is owned; kept in PlayerPrefs.
	/// </summary>
	public static bool hasAds {
		get { return PlayerPrefs.GetInt("hasAds", 1) == 1; }
	}

	/// <summary>
	/// Returns true, and turns the ads off, only when id is the remove-ads item.
	/// </summary>
	public static bool RestoreRemoveAdToken(string id) {
		if (id != REMOVE_ADS_ID) {
			return false;
		}
		PlayerPrefs.SetInt("hasAds", 0);
		return true;
	}

	/// <summary>
	/// The analytics call; there is no analytics service, so the event goes to the log.
	/// </summary>
	public static void LogEvent(string eventName, string parameters) {
		Debug.Log("Event: " + eventName + " " + parameters);
	}

	/// <summary>
	/// The app has no remove-ads button on its screens, so there is nothing to enable.
	/// </summary>
	public static void EnableRemoveAdButton() {
	}
}
