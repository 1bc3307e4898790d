/*
 * Drives a share button that captures and shares a screenshot through SocialManager. Sharing hides
 * the button's sprite and disables the button, waits one frame so the capture is taken without
 * them, and shareComplete restores both when the share ends.
 */
using UnityEngine;
using System.Collections;

public class ShareButton : MonoBehaviour {
    /// <summary>
    /// Static, so a share from any ShareButton blocks all of them until shareComplete runs.
    /// </summary>
    public static bool isSharing = false;
    UIButton shareButton;
    UISprite shareSprite;

    void Start() {
        if (!SocialManager.available) {
            gameObject.SetActive(false); //if sharing isn't available, just go ahead and suppress the functionality
        } else {
            shareButton = gameObject.GetComponent<UIButton>();
            shareSprite = gameObject.GetComponentInChildren<UISprite>();

            if (shareButton == null) {
                Debug.LogWarning("No UIButton attached to " + gameObject.name);
            }

            if (shareSprite == null) {
                Debug.LogWarning("No UISprite attached to " + gameObject.name);
            }
        }

        isSharing = false;
    }


    void Update() {
    
    }


    //Buttons
    public void ShareScreenShot() {
        if (SocialManager.available == false) return;
        if (isSharing) return;

        isSharing = true;
        if (shareSprite != null)
            shareSprite.enabled = false;
        shareButton.enabled = false;

        StartCoroutine(delayShareScreenShot());
    }

    IEnumerator delayShareScreenShot() {
        yield return null;    //wait a frame for the UISprite to disappear from the rendered texture before taking the screenshot
        SocialManager.ShareScreenShot(shareComplete);
    }


    /// <summary>
    /// Reports a failed share if one is still running after the given number of seconds.
    /// </summary>
    IEnumerator timeout(int seconds) {
        yield return new WaitForSeconds(seconds);
        if (isSharing) {
            shareComplete(false);
        }
    }


    /// <summary>
    /// Called by SocialManager with the share result; it resets the flag, re-enables the button and
    /// sprite, and logs a ShareComplete event only on success.
    /// </summary>
    public void shareComplete(bool result) {
        if (isSharing == false) {
            StopCoroutine("timeout");
        }

        Debug.Log("Share complete: " + result);

        isSharing = false;
        shareButton.enabled = true;
        if (shareSprite != null)
            shareSprite.enabled = true;

        //LOGGING!!!
        if(result)
            GameGlobal.LogEvent("ShareComplete", "");
    }
}
