/*
 * Base class for ad providers: it holds the reward callback delegate and has virtual Awake and
 * Start for subclasses to extend.
 */
using UnityEngine;

public class YSAdManager : MonoBehaviour 
{
	#region Definitions

	public delegate void AdCallback();
    
	#endregion

    #region Data
    
    public AdCallback OnRewardVideoAdFinished;

	#endregion

    protected virtual void Awake()
    {
    }

	protected virtual void Start()
	{
	}
}
