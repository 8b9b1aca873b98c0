/*
 * A static share helper whose availability flag is set to true in its static constructor. ShareURL
 * passes a caption and address to PBInfo's share sheet without an image. ShareScreenShot deletes
 * any old screenshot file and requests a new capture. It then runs a coroutine on the PBInfo
 * instance that polls for the file and waits a further half second. The coroutine builds a caption
 * from the app title, the company URL and a hashtag, shares it, and reports the result to the
 * callback.
 */
using System.Collections;
using UnityEngine;
using System.IO; 
using System;

public static class SocialManager {

	static SocialManager() {
        available = true;
        Debug.Log ("SocialManager always available on this device");
	}
	
    public static bool available { get; private set; }

    public static void ShareURL(string caption, string URL, bool forceFacebook=false) {
		if(!available)
			return;

        PBInfo.ShareScreenShot(null, caption, URL, forceFacebook);
	}
    public static void ShareScreenShot(Action<bool> shareComplete) {
        if (!available) {
            Debug.Log("Share not available!");
            shareComplete(false);
            return;
        }

        // Removing the old file first makes the polling loop wait for the new capture instead of
        // finding an earlier one.
        File.Delete(Application.persistentDataPath + "/screenshot.png");

        Application.CaptureScreenshot("screenshot.png");
        Debug.Log("SCREENSHOT SAVED TO: " + Application.persistentDataPath + "/screenshot.png");

		PBInfo.Instance.StartCoroutine (shareScreenShot (shareComplete));
	}
	
	/// <summary>
	/// Strips spaces and quote characters, then uppercases: My 'Cool' Game becomes #MYCOOLGAME.
	/// </summary>
	private static string hashTagFromName(string name) {
		name = name.Replace (" ", string.Empty);
		name = name.Replace("\"", string.Empty);
		name = name.Replace("'", string.Empty);
		name = name.Trim();
		return "#" + name.ToUpper();
	}
	
	/// <summary>
	/// This static counter is shared by every running share coroutine.
	/// </summary>
	private static int elapsedTime;
	static IEnumerator shareScreenShot(Action<bool> shareComplete=null) {

		elapsedTime = 0;
		// Checks every 0.1 seconds. On the 41st wait the counter passes 40, so the callback gets
		// false and the coroutine ends.
		while(!File.Exists(Application.persistentDataPath + "/screenshot.png")) {
			yield return new WaitForSeconds(0.1f);
			elapsedTime ++;
			if(elapsedTime > 40) {  //4 secs
				Debug.Log ("Screenshot took to long to create...");
				if(shareComplete != null)
					shareComplete(false);
				yield break;
			}
		}
			
		Debug.Log ("screenshot exists: " + Application.persistentDataPath + "/screenshot.png");

		elapsedTime = 0;
		// Adds five more 0.1-second waits, about half a second, after the file first appears.
		while(elapsedTime < 5) {
			yield return new WaitForSeconds(0.1f);
			elapsedTime ++;
		}
		
		
		string extraText = "Check out my '" + PBProjectProperties.AppTitle + "' score, by " + PBProjectProperties.CompanyURL + ", " + hashTagFromName(PBProjectProperties.AppTitle);
		


        PBInfo.ShareScreenShot(Application.persistentDataPath + "/screenshot.png", extraText, "Re:" + PBProjectProperties.AppTitle, false);
        shareComplete(true);

    }
}
