using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Facebook test panel. Its login and friend handlers pass each press on to the Facebook manager.
/// </summary>
public class YSFacebookPanel : MonoBehaviour
{
	/// <summary>
	/// Not set in this class.
	/// </summary>
	public static YSFacebookPanel Instance;
	
	public Button m_fbLoginButton;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnFacebookLogInButtonClicked()
	{
		YSFacebookManager.Instance.DoLogIn();
	}

	public void OnFacebookLogInForPublishButtonClicked()
	{
		YSFacebookManager.Instance.DoLogInForPublish();
	}

	public void OnFacebookGetFriendButtonClicked()
	{
		YSFacebookManager.Instance.GetFriends();
	}
}
