/*
 * Keeps one persistent component that shares a link through the Prime31 Android Facebook plugin
 * and pays a coin reward when the share succeeds. Start initialises the plugin and subscribes to
 * its login, session and share-dialog events. OpenFacebook shows the share dialog when a session
 * is valid; otherwise it starts a login. When the session opens, the handler calls OpenFacebook
 * again, so one call covers login followed by sharing. A successful share adds coinReward to a
 * PlayerPrefs integer and raises PostSucceeded.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class FacebookIntegration : MonoBehaviour
{
	
	/// <summary>
	/// Set by the first instance's Awake; any later copy destroys its whole GameObject, so Instance
	/// keeps pointing at the first.
	/// </summary>
	public static FacebookIntegration Instance = null;

	public event OnPostSucceededEventHandler PostSucceeded;

	protected virtual void OnPostSucceeded()
	{
		if (PostSucceeded != null)
		{
			PostSucceeded(this, EventArgs.Empty);
		}
	}
	
	public string facebookTitle;
	public string description;

	public string iconURL;
	public string rateUsLink;

	/// <summary>
	/// Used as the PlayerPrefs key, not as an amount.
	/// </summary>
	public string coinData;
	public int coinReward;


	void Awake()
	{
		if (Instance) 
		{
			Destroy(this.gameObject);
		} 
		else 
		{
			DontDestroyOnLoad(this.gameObject);
			Instance = this;	
		}
	}

	// Use this for initialization
	void Start()
	{
		
		FacebookAndroid.init(true);

		FacebookManager.loginFailedEvent += FacebookManager_loginFailedEvent;
		FacebookManager.sessionOpenedEvent += FacebookManager_sessionOpenedEvent;

		FacebookManager.shareDialogSucceededEvent += FacebookManager_shareDialogSucceededEvent;
		FacebookManager.shareDialogFailedEvent += FacebookManager_shareDialogFailedEvent;

	}

	public void OpenFacebook()
	{

		if (FacebookAndroid.isSessionValid())
		{
            var shareDict = new Dictionary<string, object>
            {
                {"contentURL", rateUsLink},
                {"title", facebookTitle},
                {"imageURL", iconURL},
                {"description", description }
            };
			FacebookAndroid.showFacebookShareDialog(shareDict);
		}
		else
		{
			FacebookAndroid.loginWithReadPermissions(new string[]
			{
				"email",
				"user_birthday",
				"user_friends"
			});
		}
	}

	void FacebookManager_loginFailedEvent(P31Error error)
	{
	}

	void FacebookManager_sessionOpenedEvent()
	{
		OpenFacebook();
	}

	void FacebookManager_shareDialogSucceededEvent(string error)
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so with coinReward 50 the first share
		// stores 50 and the next stores 100.
		PlayerPrefs.SetInt(coinData,PlayerPrefs.GetInt(coinData)+coinReward);
		OnPostSucceeded();
	}

	void FacebookManager_shareDialogFailedEvent(P31Error error)
	{
	}
}
