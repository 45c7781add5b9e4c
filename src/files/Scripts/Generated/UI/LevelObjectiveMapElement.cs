// An available objective's marker on the map, at the objective's location; tapping it (or ending a drawn route on it) highlights the objective.
using PMobile.MultiTouch;
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class LevelObjectiveMapElement : TouchableElement
    {
        public Text NameText;

        /// <summary>
        /// Captured in Awake; LateUpdate multiplies it by the pool's zoom every frame, so the zoom
        /// never compounds.
        /// </summary>
        Vector3 _baseScale = Vector3.one;
        MapElementPool _pool;

        public LevelObjective Target { get; private set; }

        void Awake()
        {
            _baseScale = transform.localScale;
            _pool = GetComponentInParent<MapElementPool>();
        }

        public void SetTarget(LevelObjective objective)
        {
            Target = objective;
            gameObject.SetActive(objective != null);
            if (objective == null)
                return;
            // The position is set only here, once. Unlike ActorMapElement, this marker does not
            // follow its target afterwards, and an objective with no Location leaves the marker
            // where it was.
            if (objective.Location != null)
                transform.position = objective.Location.TargetPosition;
            if (NameText != null)
                NameText.text = objective.name;
        }

        void LateUpdate()
        {
            if (_pool != null)
                transform.localScale = _baseScale * _pool.Zoom;
        }

        public override void OnTapped(TouchTracker touch)
        {
            // Taps are ignored when there is no target or Interactable is false; a valid tap only
            // turns the highlight on and never turns it off.
            if (Target == null || !Interactable)
                return;
            Debug.Log(LogText.Gameplay("Objective tapped on map: " + Target.name));
            Target.SetHighlight(true);
        }
    }
}
