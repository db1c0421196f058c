/*
 * A scene singleton that spawns the Google Analytics prefab and starts a session in Awake, then
 * stops it on quit. In between it forwards screen, event, item and transaction hits, adding its
 * own name prefixes.
 */
using UnityEngine;

public class YSGAManager : MonoBehaviour 
{
	#region Data
    public static YSGAManager Instance;

	public Object googleAnalyticsPrefab;

	protected GoogleAnalyticsV4 m_ga;

	#endregion

	void Awake()
	{
		Instance = this;
		
		if (googleAnalyticsPrefab != null)
		{
			GameObject googleAnalyticsGO = Instantiate(googleAnalyticsPrefab) as GameObject;
			m_ga = googleAnalyticsGO.GetComponent<GoogleAnalyticsV4>();
		}

		// Needs googleAnalyticsPrefab set and carrying a GoogleAnalyticsV4 component; otherwise
		// m_ga is null here and in every later call.
		m_ga.StartSession();
	}

	public void LogScreen(GAScreenCodes screenCode)
	{
		LogScreen(screenCode.ToString());
	}

	public void LogScreen(string name)
	{
		// GAScreenCodes.TitleScreen is sent as "/TitleScreen".
		m_ga.LogScreen("/" + name);
	}

	public void LogEvent(string category, string action, string eventLabel = "", long value = 0)
	{
		// The category gets "@" and the action "!", so ("Shop", "Buy") is sent as "@Shop", "!Buy".
		m_ga.LogEvent("@" + category, "!" + action, eventLabel, value);
	}

	public void LogEvent(GACategoryCodes categoryCode, GAActionCodes actionCode, string eventLabel = "", long value = 0)
	{
		m_ga.LogEvent("@" + categoryCode.ToString(), "!" + actionCode.ToString(), eventLabel, value);
	}

	public void LogItem(ItemHitBuilder builder)
	{
		m_ga.LogItem(builder);
	}

	public void LogTransaction(TransactionHitBuilder builder)
	{
		m_ga.LogTransaction(builder);
	}

	public void DispatchHits()
	{
		m_ga.DispatchHits();
	}

	public void Dispose()
	{
		m_ga.Dispose();
	}

	public void OnApplicationQuit()
	{
		m_ga.StopSession();
	}
}
