/*
 * Opens the device's mail client with a mailto link whose subject and body are percent-escaped;
 * the receiver address is inserted as given.
 */
using UnityEngine;

public class YSMailManager : MonoBehaviour
{
	public static void SendMail (string receiverAddress, string subject, string body)
	{
        Application.OpenURL( "mailto:" + receiverAddress + 
            "?subject=" + System.Uri.EscapeDataString(subject) + 
            "&body=" +  System.Uri.EscapeDataString(body));
    }
}
