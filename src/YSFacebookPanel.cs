using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Facebook test panel. Its login and friend handlers have empty bodies.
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
	}

	public void OnFacebookLogInForPublishButtonClicked()
	{
	}

	public void OnFacebookGetFriendButtonClicked()
	{
	}
}
