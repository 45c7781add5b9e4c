using UnityEngine;

public class SendGameCompletedEventOnStart : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        MendelAnalytics.instance.RecordGameComplete();
    }

}
