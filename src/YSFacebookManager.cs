/*
 * Wraps the Facebook SDK for login, feed sharing, app invites and a friends Graph query. Start
 * initialises the SDK. Login and share calls report back through HandleResult, which sorts each
 * reply into null, error, cancelled, success or empty and calls the matching public handler
 * delegate that a caller set beforehand. A handler left null is skipped, so a reply can arrive
 * with no one notified.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class YSFacebookManager : MonoBehaviour 
{
	#region Definitions

	public delegate void ResultDelegate(IResult result);

	#endregion

	#region Data

	public static YSFacebookManager Instance;

	/// <summary>
	/// Assign these before calling a Do method; HandleResult runs at most one of them per reply.
	/// </summary>
	public ResultDelegate OnSuccessHandler;
	public ResultDelegate OnNullResponseHandler;
	public ResultDelegate OnErrorHandler;
	public ResultDelegate OnCanceledHandler;
	public ResultDelegate OnEmptyResponseHandler;

	#endregion

	private void Awake()
	{
		Instance = this;
	}

    void Start()
    {
    	FB.Init(OnFBInitComplete, OnHideUnity);
    }

    public bool IsLoggedIn()
    {
    	return FB.IsLoggedIn;
    }
    		
    private void OnFBInitComplete()
    {
        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);

    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    public void DoLogIn()
    {
        // These are read permissions only; publishing needs the separate DoLogInForPublish
        // request.
        List<string> readPermissions = new List<string>();
    	readPermissions.Add("public_profile");
    	readPermissions.Add("email");
    	readPermissions.Add("user_friends");

		FB.LogInWithReadPermissions(readPermissions, HandleResult);
    }

    public void DoLogInForPublish()
    {
        List<string> publishPermissions = new List<string>();
    	publishPermissions.Add("publish_actions");
    	
		FB.LogInWithPublishPermissions(publishPermissions, HandleResult);
    }

    /// <summary>
    /// link must be an absolute URI string, because new System.Uri throws on a relative or
    /// malformed one before anything is sent.
    /// </summary>
    public void DoFeedShare(string toId, string link, string linkName, string linkCaption, string linkDescription, string pictureUrl = "", string mediaSource = "")
    {
        // The default empty pictureUrl shares no picture.
        FB.FeedShare(
    		toId: toId,
	        link: new System.Uri(link),
	        linkName: linkName,
	        linkCaption: linkCaption,
	        linkDescription: linkDescription,
	        picture: string.IsNullOrEmpty(pictureUrl) ? null : new System.Uri(pictureUrl),
	        mediaSource: mediaSource,
    		callback: HandleResult);
    }

    public void DoInviteFriends()
    {
        // Sends the invite with the message "Welcome" and a null final argument, so no result
        // reaches HandleResult.
        FB.AppRequest (
		        "Welcome", 
		        null,
		        null,
	            null, 
		        null,
		        string.Empty,
		        string.Empty,
		        null
		        );
    }

    public void GetFriends()
    {
        // A Graph API query for the names and ids of the user's taggable friends; the answer goes
        // to GetFriendsCallback, not HandleResult.
        FB.API("/me/taggable_friends?fields=name,id", HttpMethod.GET, GetFriendsCallback);
    }

    protected void GetResult(IGraphResult result)
    {
    }

    protected void GetFriendsCallback(IResult result)
    {
        // A null reply, an error or a cancel ends the callback without calling any handler
        // delegate.
        if (result == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
        }
        else if (!result.Cancelled)
        {
            if (!string.IsNullOrEmpty(result.RawResult))
            {
				var fbInfo = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(result.RawResult);
				
				Hashtable test = (Hashtable)YSMiniJSON.JsonDecode(result.RawResult);
			
				IDictionary<string, object> dict = result.ResultDictionary;
                // The friend list sits under "data" as a list of dictionaries, one per friend.
                if (dict.ContainsKey("data"))
				{
					List<object> friendData = (List<object>)dict["data"];
					
                    for (int friendCnt = 0; friendCnt < friendData.Count; friendCnt++)
                    {
                        var friendDict = (Dictionary<string, object>)friendData[friendCnt];
                    }
                    
                    
				}
            }
            else
            {
            }
        }
    }

    protected void HandleResult(IResult result)
    {
        // A null reply still reaches OnNullResponseHandler, which receives null as its argument.
        if (result == null)
        {
            if (OnNullResponseHandler != null)
            {
                OnNullResponseHandler(result);
            }

            return;
        }

    	if (result.ResultDictionary != null)
    	{
    		foreach (string key in result.ResultDictionary.Keys)
    		{
    		}
    	}

        // Some platforms return the empty string instead of null.
        if (!string.IsNullOrEmpty(result.Error))
        {
        	if (OnErrorHandler != null)
        	{
        		OnErrorHandler(result);
        	}
        }
        else if (result.Cancelled)
        {
            if (OnCanceledHandler != null)
            {
                OnCanceledHandler(result);
            }
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
			IDictionary<string, object> dict = result.ResultDictionary;
            if (dict.ContainsKey("data"))
			{
				List<object> friendData = (List<object>)dict["data"];
				
                if (0 < friendData.Count)
                {
                    var friendDict = (Dictionary<string, object>)friendData[0];
			        
                }
			}

            if (OnSuccessHandler != null)
            {
                OnSuccessHandler(result);
            }
        }
        else
        {
            // This branch is reached when there is no error, no cancel, and RawResult is null or
            // empty.
            if (OnEmptyResponseHandler != null)
            {
                OnEmptyResponseHandler(result);
            }
        }
    }
}
