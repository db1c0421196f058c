/*
 * Builds a static table of asset bundle URLs from JSON, keyed by market and sales country.
 * LoadData reads a text asset through Resources and passes its text to LoadDataFromString. That
 * method clears the table, then reads the Data, QuestionImages and QuestionVoices strings for
 * every pairing of a MarketTypes value with a SalesCountryTypes value. GetAssetBundleUrlInfo reads
 * one pair back afterwards. The dictionary is static, so all instances share it; Awake only
 * records the latest instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YSAssetInfoUrlManager : MonoBehaviour {

	public static YSAssetInfoUrlManager Instance;

	public static Dictionary<YSMarketKey, YSAssetBundleUrlInfo> m_assetInfoUrlDict = new Dictionary<YSMarketKey, YSAssetBundleUrlInfo>();



	void Awake()
	{
		Instance = this;
	}

	public static void LoadData( string dataFilePath )
	{
		TextAsset assetInfoText = (TextAsset)Resources.Load( dataFilePath );
		LoadDataFromString( assetInfoText.text );
	}

	public static void LoadDataFromString( string data )
	{
		m_assetInfoUrlDict.Clear();

		Hashtable hash = (Hashtable)YSMiniJSON.JsonDecode( data );

		// The loops cast 0..count-1 to each enum, so the enum values must run contiguously from
		// zero. The JSON must hold every market name, and every country name under each market, or
		// the null Hashtable lookups throw.
		for( int marketTypeIdx=0; marketTypeIdx<System.Enum.GetNames( typeof(MarketTypes) ).Length; marketTypeIdx++ ) {
			for( int countryTypeIdx=0; countryTypeIdx<System.Enum.GetNames( typeof(SalesCountryTypes) ).Length; countryTypeIdx++ ) {
				YSAssetBundleUrlInfo assetBundleUrlInfo = new YSAssetBundleUrlInfo();
				assetBundleUrlInfo.DataAssetBundleUrl = ((Hashtable)
															((Hashtable)
															 hash[ ((MarketTypes)marketTypeIdx).ToString() ])
														  	[ ((SalesCountryTypes)countryTypeIdx).ToString() ])
														  	[ "Data" ].ToString();
				assetBundleUrlInfo.QuestionImagesAssetBundleUrl = ((Hashtable)
															  	((Hashtable)
																hash[ ((MarketTypes)marketTypeIdx).ToString() ])
																[ ((SalesCountryTypes)countryTypeIdx).ToString() ])
																[ "QuestionImages" ].ToString();
				assetBundleUrlInfo.QuestionVoicesAssetBundleUrl = ((Hashtable)
															   	((Hashtable)
																hash[ ((MarketTypes)marketTypeIdx).ToString() ])
																[ ((SalesCountryTypes)countryTypeIdx).ToString() ])
																[ "QuestionVoices" ].ToString();
				YSMarketKey marketKey = new YSMarketKey( (MarketTypes)marketTypeIdx, (SalesCountryTypes)countryTypeIdx );
				// A key that is already present keeps its first entry, so Add never throws on a
				// repeat.
				if( m_assetInfoUrlDict.ContainsKey(marketKey) ) continue;
				m_assetInfoUrlDict.Add( marketKey, assetBundleUrlInfo );
			}
		}
	}

	public static YSAssetBundleUrlInfo GetAssetBundleUrlInfo(MarketTypes marketType, SalesCountryTypes countryType)
	{
		YSAssetBundleUrlInfo assetBundleInfo = null;
		YSMarketKey key = new YSMarketKey( marketType, countryType );
		// A pair that was never loaded gives null, not an empty info object.
		if( !m_assetInfoUrlDict.ContainsKey(key) ) return assetBundleInfo;
		assetBundleInfo = m_assetInfoUrlDict[key];
		return assetBundleInfo;
	}
}
