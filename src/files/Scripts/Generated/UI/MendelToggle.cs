/*
 * An on/off control toggled by pointer clicks. Each click flips Value, switches which of the two
 * graphics is active and raises OnChanged.
 */
using UnityEngine;
using TalvaTix.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace TalvaTix.UI
{
    public class MendelToggle : MonoBehaviour, IPointerClickHandler
    {
        [System.Serializable]
        public class OnValueChanged : UnityEvent<bool> { }

        public bool Value { get; private set; }
        public GameObject OnGraphic;
        public GameObject OffGraphic;

        public OnValueChanged OnChanged;

        /// <summary>
        /// Syncs the graphics again on enable without raising OnChanged.
        /// </summary>
        public void OnEnable()
        {
            UpdateValue();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SetValue(!Value);
        }

        /// <summary>
        /// Raises OnChanged on every call, even when the value is unchanged, so code that sets the
        /// toggle also triggers its listeners.
        /// </summary>
        public void SetValue(bool value)
        {
            Value = value;
            UpdateValue();
            if (OnChanged != null)
            {
                OnChanged.Invoke(Value);
            }
        }
        /// <summary>
        /// Either graphic may be unassigned; only the assigned ones are switched.
        /// </summary>
        private void UpdateValue()
        {
            if (Value)
            {
                if (OnGraphic != null)
                {
                    OnGraphic.SetActive(true);
                }
                if (OffGraphic != null)
                {
                    OffGraphic.SetActive(false);
                }
            }
            else
            {
                if (OnGraphic != null)
                {
                    OnGraphic.SetActive(false);
                }
                if (OffGraphic != null)
                {
                    OffGraphic.SetActive(true);
                }
            }
        }

    }
}
