/*
 * Holds a private NavMeshAgent reference and defines no methods.
 */
using UnityEngine;

public class EditorNavmeshAgentPositionSolver : MonoBehaviour
{
    UnityEngine.AI.NavMeshAgent navMeshAgent;
}
