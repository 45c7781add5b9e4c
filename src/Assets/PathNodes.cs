using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using TalvaTix;

public class PathNodes : MonoBehaviour, IValidatable {
    private List<Transform> _nodes = new List<Transform>();

    public void AssertVariableDataIsValid() { }

    void Start() {
        foreach (Transform node in transform) {
            _nodes.Add(node);
        }
        _nodes.Sort((a, b) => { return a.name.CompareTo(b.name); });
    }

    public Vector3? GetClosestPoint(Vector3 position, int areaMask) {
        // start by finding the closest accessible node
        int i = 0;
        for (; i < _nodes.Count; ++i) {
            NavMeshHit hit;
            bool blocked = DrarenixMendelUtils.WrappedNavMeshRayCast(position, _nodes[i].position + Vector3.up * 0.1f, out hit, areaMask, true);
            if (!blocked) break;
        }
        if (i >= _nodes.Count) {
            return null;
        }
        else if (i == 0) {
            return _nodes[i].position;
        }
        else {
            // now step forward to whichever point amongst the first accessible point and its adjacent
            // is closest to the provided point. we'll do a binary search until its fine enough to choose directly
            // between the base node and the step point, which is roughly what we'll return
            Vector3 a = _nodes[i].position + Vector3.up * 0.1f;
            Vector3 b = _nodes[i - 1].position + Vector3.up * 0.1f;

            Vector3 baseNode = a;
            for (int j = 0; j < 4; ++j) {
                var s = (a + b) * 0.5f;
                NavMeshHit hit;
                bool blocked = DrarenixMendelUtils.WrappedNavMeshRayCast(position, s, out hit, areaMask, true);

                if (blocked)
                    b = s;
                else
                    a = s;
            }
            return Vector3.Lerp(baseNode, a, 0.1f);
        }
    }
}
