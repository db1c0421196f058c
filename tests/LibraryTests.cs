/*
 * Checks two small helpers: ShippingInfo joining its fields into one comma-separated line, and
 * YSLogManager appending text to its Text component.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LibraryTests
{
	[Fact]
	public void ShippingInfoJoinsTheFieldsWithoutTheCoupon()
	{
		ShippingInfo info = new ShippingInfo { userId = "u1", couponId = "c9", userName = "Kim", phoneNumber = "010", email = "k@example.com", addressZip = "123", addressBasic = "Main St", addressDetail = "1F" };
		// couponId is left out of the joined line, and the other fields keep their order.
		Assert.Equal("u1,Kim,010,k@example.com,123,Main St,1F", info.GetInfoToOneLine());
	}

	[Fact]
	public void LogManagerAppendsEachLogOnANewLine()
	{
		using (new Play(Play.Fast, Play.Local))
		{
			GameObject go = new GameObject("Log");
			Text text = go.AddComponent<Text>();
			YSLogManager log = go.AddComponent<YSLogManager>();
			log.m_logText = text;
			YSLogManager.Instance.AddLog("first");
			YSLogManager.Instance.AddLog("second");
			// Each log gets a "\n\r" prefix, so the text starts with that pair too.
			Assert.Equal("\n\rfirst\n\rsecond", text.text);
		}
	}
}
