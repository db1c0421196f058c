/// <summary>
/// Holds the data, question-image and question-voice asset bundle URLs for one market and country
/// pair; every setter trims surrounding whitespace, so assigning null throws instead of storing it.
/// </summary>
public class YSAssetBundleUrlInfo
{
	string m_dataAssetBundleUrl;
	string m_questionImagesAssetBundleUrl;
	string m_questionVoicesAssetBundleUrl;


	public string DataAssetBundleUrl
	{
		get { return m_dataAssetBundleUrl; }
		set { m_dataAssetBundleUrl = value.Trim(); }
	}

	public string QuestionImagesAssetBundleUrl
	{
		get { return m_questionImagesAssetBundleUrl; }
		set { m_questionImagesAssetBundleUrl = value.Trim(); }
	}

	public string QuestionVoicesAssetBundleUrl
	{
		get { return m_questionVoicesAssetBundleUrl; }
		set { m_questionVoicesAssetBundleUrl = value.Trim(); }
	}
}
