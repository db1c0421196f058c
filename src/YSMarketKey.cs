[System.Serializable]
public class YSMarketKey
{
	public MarketTypes m_marketType;
	public SalesCountryTypes m_salesCountryType;

	public YSMarketKey(MarketTypes marketType, SalesCountryTypes salesCountryType)
	{
		this.m_marketType = marketType;
		this.m_salesCountryType = salesCountryType;
	}

	/// <summary>
	/// Value equality over both fields, so a newly built key finds a stored entry in a dictionary.
	/// </summary>
	public override bool Equals(object otherObj)
	{
		var otherKey = otherObj as YSMarketKey;
		if( otherKey == null ) { return false; }
		return m_marketType.Equals(otherKey.m_marketType) &&
				m_salesCountryType.Equals(otherKey.m_salesCountryType);
	}

	public override int GetHashCode()
	{
		return m_marketType.GetHashCode() ^ m_salesCountryType.GetHashCode();
	}
}
