using UnityEngine;

[ExecuteInEditMode]
public class CauseErrorSpam : MonoBehaviour
{
	
// Update is called once per frame
public void Update ()
{
    Debug.LogError("ERRRROR");
}
}
