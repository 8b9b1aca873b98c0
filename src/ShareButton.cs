/*
 * Drives a share button. Start hides the GameObject when SocialManager is unavailable; otherwise
 * it caches the UIButton and a child UISprite. A press sets isSharing, hides the sprite and
 * disables the button, waits one frame, and then asks SocialManager to capture and share.
 * shareComplete is the callback: it clears the flag, re-enables the button and sprite, and logs an
 * event on success.
 */
using UnityEngine;
using System.Collections;

public class ShareButton : MonoBehaviour {

	/// <summary>
	/// This flag is static, so it is shared by every ShareButton and blocks another share until
	/// shareComplete runs.
	/// </summary>
	public static bool isSharing;
	private UIButton shareButton;
	private UISprite shareSprite;
	// Use this for initialization
	void Start () {
	
		if(!SocialManager.available) {
			gameObject.SetActive(false);
		} else {
			shareButton = this.GetComponent<UIButton>();
			shareSprite = this.GetComponentInChildren<UISprite>();
			if(shareButton == null) {
				Debug.LogWarning("No UIButton attached to " + this.name);
			}
			if(shareSprite == null) {
				Debug.LogWarning("No UISprite attached to " + this.name);
			}
		}
		isSharing = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}		
	
	public void ShareScreenShot() {
		if(SocialManager.available && !isSharing) {
			isSharing = true;
			if(shareSprite != null) {
				shareSprite.enabled = false;
			}
			shareButton.enabled = false;
			
			StartCoroutine(delayShareScreenShot());
		}
	}
	
	IEnumerator delayShareScreenShot() {
		yield return null;
			
		SocialManager.ShareScreenShot(shareComplete);
		
	}	
	
	IEnumerator timeout(int seconds) {
		yield return new WaitForSeconds(seconds);
			
		if(isSharing) {
			shareComplete(false);
		}
	}
	
	public void shareComplete(bool result) {
		
		if(!isSharing) {
			StopCoroutine("timeout");
		} 
		
		Debug.Log ("Share complete: " + result);
		isSharing = false;
		shareButton.enabled = true;
		if(shareSprite != null) {
			shareSprite.enabled = true;
		}
		
		if(result) { 
			GameGlobal.LogEvent("ShareComplete", string.Empty);
		}
	}
}
