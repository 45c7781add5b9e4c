/*
 * Builds an AI's path of navigable nodes from a pointer drag across scene objects. Each drag
 * starts by clearing the AI's instruction list. Each drag event finds the node in the parents of
 * the object under the pointer. The first node is added only when a navmesh raycast from the actor
 * to it returns false. Later nodes are appended when they neighbor the last one, and dragging back
 * onto the second-to-last node removes the last. Nothing runs until Initialize confirms an AI is
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using static MendelTools;

namespace TalvaTix
{
    public class OnDragSetAIInstructions : ExtendedBehavior,
    IBeginDragHandler,
    IDragHandler,
    IEndDragHandler
    {
        public AIController AI;
        /// <summary>
        /// Last object under the pointer, so repeated drag events over the same object skip the
        /// parent lookup.
        /// </summary>
        GameObject _previousGameObject;
        /// <summary>
        /// Last node seen, so moving between child objects of one node does not process that node
        /// twice.
        /// </summary>
        NavigableNode _previousNavArea;

        public override void Initialize()
        {
            if (AI == null)
            {
                Debug.LogError("Missing AI Component, unable to provide instructions.", this);
                return;
            }
            // Left false when AI is missing, which makes every drag handler return early.
            Initialized = true;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!Initialized)
                return;

            Debug.Log("Being Drag");

            _previousGameObject = null;
            _previousNavArea = null;
            AI.Instructions.Clear();
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!Initialized)
                return;

            if (eventData.pointerCurrentRaycast.gameObject != null)
            {
                if (_previousGameObject == null || _previousGameObject != eventData.pointerCurrentRaycast.gameObject)
                {
                    _previousGameObject = eventData.pointerCurrentRaycast.gameObject;
                    NavigableNode target = _previousGameObject.GetComponentInParent<NavigableNode>();
                    Debug.Log("pointing new gameobject");
                    if(target != null)
                    {
                        Debug.Log("nav area found: " + target);
                    }
                    if (target != null && target != _previousNavArea)
                    {
                        Debug.Log("New navArea " + target);
                        _previousNavArea = target;
                        if (AI.Instructions.Count == 0)
                        {
                            if(target == null)
                            {
                                Debug.LogError("nav area was null ?!?!");
                            }
                            UnityEngine.AI.NavMeshHit navMeshHit;
                            // If this returns true nothing is added, and the next new node is
                            // tried again as the first one.
                            if (!DrarenixMendelUtils.WrappedNavMeshRayCast(AI.Actor.transform.position, target.transform.position, out navMeshHit, -1, true))
                            {
                                Debug.Log(target.name);
                                AI.Instructions.Add(target);
                            }
                        }
                        else
                        {
                            Debug.Log(" previous " + AI.Instructions[AI.Instructions.Count - 1].name + " current" + target.name);

                            // Backtracking: with [A,B,C], returning to B removes C and leaves
                            // [A,B].
                            if (AI.Instructions.Count > 1 && AI.Instructions[AI.Instructions.Count - 2] == target)
                            {
                                AI.Instructions.RemoveAt(AI.Instructions.Count - 1);
                            }
                            else if (AI.Instructions[AI.Instructions.Count - 1].Neighbors.Contains(target))
                            {
                                AI.Instructions.Add(target);
                            }
                        }
                    }
                }
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!Initialized)
                return;
            Debug.Log("End Drag");
        }
    }
}
