/// <summary>
/// Holds one user's shipping details. GetInfoToOneLine joins userId, userName, phoneNumber, email,
/// addressZip, addressBasic and addressDetail into one comma-separated line; couponId is not part
/// of it.
/// </summary>
public class ShippingInfo
{
    public string userId;
    public string couponId;
    public string userName;
    public string phoneNumber;
    public string email;
    public string addressZip;
    public string addressBasic;
    public string addressDetail;

    public string GetInfoToOneLine()
    {
        string line = userId + ",";
        line += (userName + ",");
        line += (phoneNumber + ",");
        line += (email + ",");
        line += (addressZip + ",");
        line += (addressBasic + ",");
        line += addressDetail;

        return line;
    }
}
