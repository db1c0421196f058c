using UnityEngine;

public class YSMailManager : MonoBehaviour
{
	public static void SendMail (string receiverAddress, string subject, string body)
	{
        Application.OpenURL( "mailto:" + receiverAddress + 
            "?subject=" + subject + 
            "&body=" +  body);
    }
}
