/*
 * An empty MonoBehaviour in the TaldaRix namespace with no fields or methods.
 */
using UnityEngine;


namespace TaldaRix
{
    public class PelvebexIntegrationTestRunner : MonoBehaviour
    {
    }
}
