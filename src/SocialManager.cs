/*
 * Shares a freshly captured screenshot, or a caption and link, through PBInfo. Capture writes
 * screenshot.png, and a coroutine on PBInfo's instance waits for that file, shares it, and reports
 * the outcome to the caller's callback.
 */
using UnityEngine;
using System.Collections;
using System.IO;


public static class SocialManager {
    static int elapsedTime = 0;

    public static bool available {
        get;
        private set;
    }


    static SocialManager() {
        available = true; //no checks
        Debug.Log("SocialManager always available on this device");
    }

    public static void ShareURL(string caption, string URL, bool forceFacebook =false) {
        if (available == false) return;
        PBInfo.ShareScreenShot(null, caption, URL, forceFacebook);
    }

    public static void ShareScreenShot(System.Action<bool> shareComplete) {
        if (available == false) {
            Debug.Log("Share not available!");
            shareComplete(false);
            return;
        }

        // Any earlier screenshot is deleted first so the wait below can't mistake the old file for
        // the new capture.
        File.Delete(Application.persistentDataPath + "/screenshot.png");
        Application.CaptureScreenshot("screenshot.png");

        Debug.Log("SCREENSHOT SAVED TO: " + Application.persistentDataPath + "/screenshot.png");
        // A static class can't run coroutines, so the wait runs on PBInfo's instance.
        PBInfo.Instance.StartCoroutine(shareScreenShot(shareComplete));
    }

    static string hashTagFromName(string name) {
        name = name.Replace(" ", string.Empty);
        name = name.Replace("\"", string.Empty);
        name = name.Replace("\'", string.Empty);
        name = name.Trim();
        // Removes spaces and both quote marks, uppercases, and adds "#": "My App" gives "#MYAPP".
        return "#" + name.ToUpper();
    }


    static IEnumerator shareScreenShot(System.Action<bool> shareComplete =null) {
        elapsedTime = 0;
        while (File.Exists(Application.persistentDataPath + "/screenshot.png") == false) {
            yield return new WaitForSeconds(0.1f);
            elapsedTime++;
            // elapsedTime counts 0.1 second steps; past 40 steps, about 4 seconds without the
            // file, the share fails.
            if (elapsedTime > (4 * 10)) {
                Debug.Log("Screenshot took to long to create...");
                shareComplete(false);
                yield break;
            }
        }
        Debug.Log("screenshot exists: " + Application.persistentDataPath + "/screenshot.png");


        elapsedTime = 0;
        // After the file appears, five more steps wait about half a second before sharing.
        while (elapsedTime < 5) {
            yield return new WaitForSeconds(0.1f);
            elapsedTime++;
        }

        //iOS Sharing
        string extraText = "Check out my '" + PBProjectProperties.AppTitle + "' score, by " + PBProjectProperties.CompanyURL + ", " + hashTagFromName(PBProjectProperties.AppTitle);
        PBInfo.ShareScreenShot(Application.persistentDataPath + "/screenshot.png", extraText, "Re:" + PBProjectProperties.AppTitle);

        shareComplete(true);
    }
}
