/*
 * A selectable left/right picker over a string array. Left and right navigation step the index,
 * which wraps at both ends, show the chosen string in ValueText and raise OnSelectionChanged.
 * RecordState takes a snapshot of the index so isDirty can report whether it has changed since.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LannovanRandomUtils;
using UnityEngine.EventSystems;

namespace TalvaTix.UI
{
    public class MendelHorizontalSelection : Selectable
    {
        [System.Serializable]
        public class OnValueChanged : UnityEvent<int> { }

        public string[] Options = { "OPTION 1" };

        private int _selected;

        [DrawnNonSerialized(false)]
        public int Selected
        {
            get
            {
                return _selected;
            }
            private set
            {
                _selected = value;
            }
        }

        public Text ValueText;

        public bool selectOnPointerEnter = true;

        public bool sendMessengerEvents = true;

        public UnityEvent OnSelectEvent;
        public OnValueChanged OnSelectionChanged;

        public bool MuteOnce { get; set; }

        /// <summary>
        /// Holds -1 until RecordState runs, so isDirty is true before the first snapshot.
        /// </summary>
        int _recordedState = -1;

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Left and right change the option; every other direction keeps normal navigation.
        /// </summary>
        public override void OnMove(AxisEventData eventData)
        {
            switch (eventData.moveDir)
            {
                case MoveDirection.Left:
                    PreviousOption();
                    break;
                case MoveDirection.Right:
                    NextOption();
                    break;
                default:
                    base.OnMove(eventData);
                    break;
            }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);

            if (OnSelectEvent != null)
                OnSelectEvent.Invoke();
        }

        /// <summary>
        /// Hovering a non-interactable control does nothing; otherwise hovering also selects it
        /// when selectOnPointerEnter is set.
        /// </summary>
        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (!interactable)
                return;
            base.OnPointerEnter(eventData);
            if (selectOnPointerEnter)
                Select();
        }

        /// <summary>
        /// Sets the index without raising OnSelectionChanged; only NextOption and PreviousOption
        /// notify listeners.
        /// </summary>
        public void SetSelection(int newSelection)
        {
            Selected = ClampSelection(newSelection);
            if (ValueText != null)
            {
                ValueText.text = Options[Selected];
            }
        }

        /// <summary>
        /// Wraps rather than clamps, and only to the opposite end: with three options, 3 and 7 both
        /// become 0, and -1 and -5 both become 2.
        /// </summary>
        private int ClampSelection(int newSelection)
        {
            if (newSelection >= Options.Length)
            {
                newSelection = 0;
            }
            else if (newSelection < 0)
            {
                newSelection = Options.Length - 1;
            }
            return newSelection;
        }

        /// <summary>
        /// Applies the current index to the new array again, so an index past the new array's end
        /// wraps to 0.
        /// </summary>
        public void SetOptions(string[] options)
        {
            Options = options;
            SetSelection(Selected);
        }

        public void NextOption()
        {
            if (!interactable)
                return;

            Debug.Log(LogText.UIEvent(GetType().Name + " Next option"));
            // The selection only moves when ValueText is assigned; without it the call just logs.
            if (ValueText != null)
            {
                int nextIndex = Selected + 1;
                SetSelection(nextIndex);
                if (OnSelectionChanged != null)
                    OnSelectionChanged.Invoke(Selected);
            }
        }

        public void PreviousOption()
        {
            if (!interactable)
                return;

            Debug.Log(LogText.UIEvent(GetType().Name + " previous option"));
            if (ValueText != null)
            {
                int nextIndex = Selected - 1;
                SetSelection(nextIndex);
                if (OnSelectionChanged != null)
                    OnSelectionChanged.Invoke(Selected);
            }
        }

        public void RecordState()
        {
            Debug.Log(LogText.UIEvent(GetType().Name + "Recorded state " + Selected + " => " + Options[Selected]));
            _recordedState = Selected;
        }

        [DrawnNonSerialized(false)]
        public int RecordedState
        {
            get
            {
                return _recordedState;
            }
        }

        /// <summary>
        /// Compares with the last recorded index; with nothing recorded it stays true.
        /// </summary>
        public bool isDirty { get { return Selected != _recordedState; } }
    }
}
