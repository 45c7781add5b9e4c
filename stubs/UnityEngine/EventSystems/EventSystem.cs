// Stand-in for UnityEngine.EventSystems (Unity engine): UIBehaviour, the EventSystem (selection, simulated clicks), StandaloneInputModule.
using System;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start()
        {
        }

        protected virtual void OnRectTransformDimensionsChange()
        {
        }

        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class StandaloneInputModule : UIBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// The latest enabled system becomes current here, and disabling it leaves current null;
        /// Unity keeps the first enabled system as current and falls back to another when it is
        /// disabled.
        /// </summary>
        void OnEnable()
        {
            current = this;
        }

        void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            // The new selection is stored before deselect handlers run in this stub; Unity sends
            // deselect while the old object is still currentSelectedGameObject.
            GameObject old = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            BaseEventData data = new BaseEventData(this);
            if (old != null)
            {
                Execute<IDeselectHandler>(old, h => h.OnDeselect(data));
            }
            if (selected != null)
            {
                Execute<ISelectHandler>(selected, h => h.OnSelect(data));
            }
        }

        // A tap on a UI element: pointer down, up and click, each to the first handlers on target or its parents.
        public static void SimulateClick(GameObject target)
        {
            if (!target.activeInHierarchy)
            {
                return;
            }
            foreach (CanvasGroup group in target.GetComponentsInParent<CanvasGroup>())
            {
                if (group.enabled && !group.blocksRaycasts)
                {
                    return;
                }
            }
            PointerEventData data = new PointerEventData(current);
            data.pointerCurrentRaycast.gameObject = target;
            ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            ExecuteHierarchy<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            ExecuteHierarchy<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        static bool Execute<T>(GameObject target, Action<T> send) where T : class
        {
            bool sent = false;
            foreach (Component c in target.GetComponents<Component>())
            {
                T handler = c as T;
                if (handler != null && (!(c is Behaviour b) || (b.enabled && b.gameObject.activeInHierarchy)))
                {
                    send(handler);
                    sent = true;
                }
            }
            return sent;
        }

        static void ExecuteHierarchy<T>(GameObject target, Action<T> send) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, send))
                {
                    return;
                }
            }
        }
    }
}
