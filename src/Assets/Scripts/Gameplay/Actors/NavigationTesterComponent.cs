// Debug (ActorController "StartNavTargetTesting"): sends its actor to a random point around where it started, a new one every few seconds.
using UnityEngine;

namespace TalvaTix
{
    public class NavigationTesterComponent : MonoBehaviour
    {
        public float Radius = 5f;
        public float Interval = 4f;

        ActorController _actor;
        Vector3 _origin;
        float _nextTargetTime;

        public Vector3 CurrentTarget { get; private set; }

        void Start()
        {
            _actor = GetComponent<ActorController>();
            // The origin is fixed at Start, so targets stay around the starting point, not the
            // current position.
            _origin = transform.position;
        }

        void Update()
        {
            // _nextTargetTime starts at 0, so the first target is picked on the first Update.
            if (_actor == null || Time.time < _nextTargetTime)
                return;
            _nextTargetTime = Time.time + Interval;

            float angle = Random.Range(0f, 2f * Mathf.PI);
            // Distance is uniform along the radius, so targets cluster near the origin: with
            // Radius 5, half fall within 2.5.
            float distance = Random.Range(0f, Radius);
            // Height stays that of the origin; the point lies on a flat circle in the XZ plane.
            CurrentTarget = _origin + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * distance;
            Debug.Log(LogText.Gameplay("NavigationTester: " + _actor.name + " to " + CurrentTarget));
            _actor.SetNavigationTarget(CurrentTarget);
        }
    }
}
