// Stand-in for CheckLVLButton (Google Play Licensing LVL plug-in): the licence server always answers NOT_LICENSED.
using UnityEngine;

public class CheckLVLButton : MonoBehaviour
{
    // The LVL server response code for "not licensed" (Policy.NOT_LICENSED).
    private const int NOT_LICENSED = 0x1;

    public bool pleaseDoLicenseCheckFlag;
    public bool m_LVL_Received;
    public string m_ResponseCode_Received = string.Empty;

    // A requested check is answered on the next frame, as the server's reply would arrive.
    private void Update()
    {
        if (pleaseDoLicenseCheckFlag)
        {
            pleaseDoLicenseCheckFlag = false;
            m_ResponseCode_Received = NOT_LICENSED.ToString();
            m_LVL_Received = true;
        }
    }
}
