// A crew member's marker on the map: follows its actor, sized with the map zoom, and shows its name and state.
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class ActorMapElement : ExtendedBehavior
    {
        public Text NameText;
        public Vector3 Offset = new Vector3(0f, 2f, 0f);

        /// <summary>
        /// The scale from the prefab, captured in Awake; the zoom multiplies this rather than the
        /// current scale, so repeated updates never compound.
        /// </summary>
        Vector3 _baseScale = Vector3.one;
        MapElementPool _pool;

        public ActorController Target { get; private set; }

        void Awake()
        {
            _baseScale = transform.localScale;
            _pool = GetComponentInParent<MapElementPool>();
        }

        public void SetTarget(ActorController actor)
        {
            Target = actor;
            // A null actor hides the marker. Otherwise the marker moves to the actor at once
            // instead of waiting for LateUpdate.
            gameObject.SetActive(actor != null);
            if (actor != null)
                Follow();
        }

        void LateUpdate()
        {
            // Once the target is null, or destroyed (Unity's == also treats that as null), the
            // marker hides itself instead of following.
            if (Target == null)
            {
                gameObject.SetActive(false);
                return;
            }
            Follow();
        }

        void Follow()
        {
            transform.position = Target.transform.position + Offset;
            if (_pool != null)
                transform.localScale = _baseScale * _pool.Zoom;
            if (NameText != null)
                NameText.text = Target.Character + (Target.IsAlive ? string.Empty : " (DEAD)");
        }
    }
}
