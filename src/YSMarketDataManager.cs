/*
 * Loads rating and install URLs for each market and sales country from JSON into two static
 * dictionaries, and returns them on lookup. The path overload reads a file from disk and wraps its
 * text in a TextAsset. The TextAsset overload clears both tables, then handles the RatingURL and
 * InstallURL sections in turn. For each section it visits every pairing of a MarketTypes value
 * with a SalesCountryTypes value. The getters return an empty string for a pair that was never
 * loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YSMarketDataManager
{
	public static Dictionary<YSMarketKey, string> m_ratingUrlDict = new Dictionary<YSMarketKey, string>();
	public static Dictionary<YSMarketKey, string> m_installUrlDict = new Dictionary<YSMarketKey, string>();

	public static void LoadData( string dataFilePath )
	{
		LoadData( new TextAsset( System.IO.File.ReadAllText( dataFilePath ) ) );
	}

	public static void LoadData( TextAsset allDataText )
	{
		m_ratingUrlDict.Clear();
		m_installUrlDict.Clear();
		Hashtable hash = (Hashtable)YSMiniJSON.JsonDecode( allDataText.text );
		Hashtable ratingUrlHash = (Hashtable)hash[ "RatingURL" ];
		for( int marketTypeIdx=0; marketTypeIdx<System.Enum.GetNames( typeof(MarketTypes) ).Length; marketTypeIdx++ ) {
			for( int countryTypeIdx=0; countryTypeIdx<System.Enum.GetNames( typeof(SalesCountryTypes) ).Length; countryTypeIdx++ ) {
				// Each market name, and each country name under it, must be present in the
				// section; a missing one yields a null value that throws on indexing or ToString.
				// The enum casts assume values run contiguously from zero.
				string url = ((Hashtable)ratingUrlHash[ ((MarketTypes)marketTypeIdx).ToString() ])[ ((SalesCountryTypes)countryTypeIdx).ToString() ].ToString();
				YSMarketKey marketKey = new YSMarketKey( (MarketTypes)marketTypeIdx, (SalesCountryTypes)countryTypeIdx );
				// A key that is already present keeps its first URL.
				if( m_ratingUrlDict.ContainsKey(marketKey) ) continue;
				m_ratingUrlDict.Add( marketKey, url );
			}
		}

		Hashtable installUrlHash = (Hashtable)hash[ "InstallURL" ];
		for( int marketTypeIdx=0; marketTypeIdx<System.Enum.GetNames( typeof(MarketTypes) ).Length; marketTypeIdx++ ) {
			for( int countryTypeIdx=0; countryTypeIdx<System.Enum.GetNames( typeof(SalesCountryTypes) ).Length; countryTypeIdx++ ) {
				// Same lookup as for ratings, read from the InstallURL section.
				string url = ((Hashtable)installUrlHash[ ((MarketTypes)marketTypeIdx).ToString() ])[ ((SalesCountryTypes)countryTypeIdx).ToString() ].ToString();
				YSMarketKey marketKey = new YSMarketKey( (MarketTypes)marketTypeIdx, (SalesCountryTypes)countryTypeIdx );
				if( m_installUrlDict.ContainsKey(marketKey) ) continue;
				m_installUrlDict.Add( marketKey, url );
			}
		}
	}

	public static string GetRatingUrl(MarketTypes marketType, SalesCountryTypes countryType)
	{
		string url = string.Empty;
		YSMarketKey key = new YSMarketKey( marketType, countryType );
        // An unknown pair returns an empty string rather than null.
        if (!m_ratingUrlDict.ContainsKey(key)) return url;
		url = m_ratingUrlDict[key];
		return url;
	}

	public static string GetInstallUrl(MarketTypes marketType, SalesCountryTypes countryType)
	{
		string url = string.Empty;
		YSMarketKey key = new YSMarketKey( marketType, countryType );
		if( !m_installUrlDict.ContainsKey(key) ) return url;
		url = m_installUrlDict[key];
		return url;
	}
}
