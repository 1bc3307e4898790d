/*
 * Fixed user-facing text for a purchases-unavailable alert and a store review prompt, plus a
 * shared OK button caption.
 */
using UnityEngine;

/// <summary>
/// Constants.
/// </summary>
public static class PBConstants{
	public const string purchaseDisabledTitle = "Unable to make Purchase";
	public const string purchaseDisabledPrompt = "It seems that in-app purchases are un-available. Please check your device and/or account and try again later.";
	public const string OK = "OK";
	/// <summary>
	/// The review strings give the title, the message and the two button captions.
	/// </summary>
	public const string reviewTitle = "Enjoy this App?";
	public const string reviewCaption = "If so, please take the time to review it on the store";
	public const string reviewLater = "Maybe Later";
	public const string reviewNow = "Review It";
}
