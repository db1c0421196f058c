// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV4 and its hit builders): prints each hit.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void StartSession() { Engine.Print("ga: session start"); }
	public void StopSession() { Engine.Print("ga: session stop"); }
	public void LogScreen(string title) { Engine.Print("ga: screen " + title); }

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Engine.Print("ga: event " + eventCategory + " " + eventAction + (string.IsNullOrEmpty(eventLabel) ? "" : " " + eventLabel) + " " + value);
	}

	public void LogItem(ItemHitBuilder builder)
	{
		Engine.Print("ga: item " + builder.transactionID + " " + builder.name + " " + builder.category + " " + builder.price + " x" + builder.quantity);
	}

	public void LogTransaction(TransactionHitBuilder builder)
	{
		Engine.Print("ga: transaction " + builder.transactionID + " " + builder.affiliation + " revenue " + builder.revenue + " tax " + builder.tax + " shipping " + builder.shipping);
	}

	public void DispatchHits() { }
	public void Dispose() { }
}

public class ItemHitBuilder
{
	public string transactionID, name, category;
	public double price;
	public long quantity;

	public ItemHitBuilder SetTransactionID(string id) { transactionID = id; return this; }
	public ItemHitBuilder SetName(string itemName) { name = itemName; return this; }
	public ItemHitBuilder SetCategory(string itemCategory) { category = itemCategory; return this; }
	public ItemHitBuilder SetPrice(double itemPrice) { price = itemPrice; return this; }
	public ItemHitBuilder SetQuantity(long itemQuantity) { quantity = itemQuantity; return this; }
}

public class TransactionHitBuilder
{
	public string transactionID, affiliation;
	public double revenue, tax, shipping;

	public TransactionHitBuilder SetTransactionID(string id) { transactionID = id; return this; }
	public TransactionHitBuilder SetAffiliation(string value) { affiliation = value; return this; }
	public TransactionHitBuilder SetRevenue(double value) { revenue = value; return this; }
	public TransactionHitBuilder SetTax(double value) { tax = value; return this; }
	public TransactionHitBuilder SetShipping(double value) { shipping = value; return this; }
}
