// LEVEL_01's parts for the crew's AI: the rooms' walls and the doors' obstacles carved out of the NavMesh (so shut doors stop the
// crew and walls hide the lockers from the Xeno), and the designer GUIDs of the actors' AIs (the AI debug view lists them by it).
using TalvaTix;
using UnityEngine;
using UnityEngine.AI;

namespace Host
{
    static partial class Scenes
    {
        static partial void AddCrewParts(Transform logic)
        {
            Transform walls = Obj("Walls", GameObject.Find("Rooms").transform, 0f, 0f, 0f).transform;
            float[,] plan =
            {
                // x, z, length along x, length along z: Quarters, Corridor, Lab, the hallway and Storage, with the door gaps.
                { -28.5f, 12f, 27f, 0f }, { -28.5f, -12f, 27f, 0f }, { -42f, 0f, 0f, 24f }, { -15f, -7f, 0f, 10f }, { -15f, 7f, 0f, 10f },
                { -8f, 8f, 14f, 0f }, { 8f, 8f, 14f, 0f }, { 0f, -8f, 30f, 0f },
                { 15f, -7f, 0f, 10f }, { 15f, 7f, 0f, 10f }, { 28.5f, 12f, 27f, 0f }, { 28.5f, -12f, 27f, 0f }, { 42f, 0f, 0f, 24f },
                { -1f, 12f, 0f, 8f }, { 1f, 12f, 0f, 8f },
                { -6.5f, 16f, 11f, 0f }, { 6.5f, 16f, 11f, 0f }, { 0f, 42f, 24f, 0f }, { -12f, 29f, 0f, 26f }, { 12f, 29f, 0f, 26f },
            };
            for (int i = 0; i < plan.GetLength(0); i++)
            {
                Carve(Obj("Wall" + i, walls, plan[i, 0], 0f, plan[i, 1]), new Vector3(plan[i, 2] + 0.4f, 3f, plan[i, 3] + 0.4f));
            }
            foreach (BaseDoor door in Object.FindObjectsOfType<BaseDoor>())
            {
                Carve(door.NavMeshObstacle, door.NavMeshObstacle.GetComponent<BoxCollider>().size);
            }
            foreach (AIController ai in Object.FindObjectsOfType<AIController>())
            {
                ai.GUID = "LEVEL_01/" + ai.transform.parent.name + "/" + ai.GetType().Name;
            }
        }

        static void Carve(GameObject go, Vector3 size)
        {
            NavMeshObstacle obstacle = go.AddComponent<NavMeshObstacle>();
            obstacle.size = size;
            obstacle.center = new Vector3(0f, size.y * 0.5f, 0f);
        }
    }
}
