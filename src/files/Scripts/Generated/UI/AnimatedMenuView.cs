/*
 * Drives a menu view's visibility through an Animator's Visible bool. Show and Hide only set the
 * parameter and block input, and the four MenuView...Event methods then mark the start and end of
 * each transition. Those methods update InTransition, Visible and the canvas group, and they
 * notify the handler. Visible becomes true only in MenuViewShowDoneEvent, but it becomes false as
 * soon as Hide is called.
 */
using UnityEngine;

namespace TalvaTix.UI
{
    public class AnimatedMenuView : MenuView
    {
        /// <summary>
        /// True between a start event and its matching done event.
        /// </summary>
        public bool InTransition { get; private set; }
        public Animator ViewAnimator;
        public CanvasGroup ViewCanvasGroup;

        /// <summary>
        /// Hashed once so each SetBool call skips the string-to-id conversion.
        /// </summary>
        protected readonly int VISIBLE_PARAMETER = Animator.StringToHash("Visible");

        [ContextMenu("Show")]
        public override void Show()
        {
            // Visible is still false while the show animation runs, so a second Show during that
            // time sets the parameter again instead of logging.
            if (!Visible)
            {
                // An inactive object cannot run its Animator, so it is activated before the
                // parameter is set; MenuViewHideDoneEvent deactivates it again.
                if (!gameObject.activeInHierarchy)
                    gameObject.SetActive(true);

                Debug.Log(LogText.UIEvent("Showing " + name + " Menuview"));
                ViewAnimator.SetBool(VISIBLE_PARAMETER, true);
                // During the transition the group catches raycasts but ignores clicks, until
                // MenuViewShowDoneEvent makes it interactable.
                SetGroupToNotInterract();
            }
            else
            {
                Debug.Log(LogText.UIEvent(name + " MenuView is already visible"));
            }
        }

        [ContextMenu("Hide")]
        public override void Hide()
        {
            if (Visible)
            {
                // Visible drops at once, so a Show called while the view is hiding is accepted.
                Visible = false;
                ViewAnimator.SetBool(VISIBLE_PARAMETER, false);
                Debug.Log(LogText.UIEvent("Hiding " + name + " Menuview"));

                SetGroupToNotInterract();
            }
            else
            {
                Debug.Log(LogText.UIEvent(name + " MenuView is already hidden"));
            }
        }

        public override void Initialize()
        {
            Initialized = true;
        }

        /// <summary>
        /// A null view is logged and ignored rather than dereferenced.
        /// </summary>
        protected override void ShowMenuView(MenuView view, bool value)
        {
            if (view != null)
            {
                if (value)
                {
                    view.Show();
                }
                else
                {
                    view.Hide();
                }
            }
            else
            {
                Debug.LogError(LogText.SystemError("Given View was null."));
                return;
            }
        }

        /// <summary>
        /// Set groupt to interact state.
        /// </summary>
        public void SetGroupToInterract()
        {
            if(ViewCanvasGroup)
            { 
                ViewCanvasGroup.interactable = true;
                ViewCanvasGroup.blocksRaycasts = true;
            }
        }
        /// <summary>
        /// /// Set group to non interacting state.
        /// </summary>
        public void SetGroupToNotInterract()
        {
            if (ViewCanvasGroup)
            {
                ViewCanvasGroup.interactable = false;
                // Raycasts stay blocked so clicks do not fall through to views underneath while
                // this one ignores input.
                ViewCanvasGroup.blocksRaycasts = true;
            }
        }
        public void SetGroupToIgnoreInteractionAndRaycast()
        {
            if (ViewCanvasGroup)
            {
                ViewCanvasGroup.interactable = false;
                // The view is now fully transparent to input; this state is used once the hide has
                // finished.
                ViewCanvasGroup.blocksRaycasts = false;
            }
        }

        public void MenuViewHideEvent()
        {
            InTransition = true;
            if (handler != null)
                handler.Invoke(this, MenuViewEventArgs.Hiding());
        }

        public void MenuViewHideDoneEvent()
        {
            InTransition = false;
            SetGroupToIgnoreInteractionAndRaycast();
            // Deactivation happens before BecameHidden, so subclass hooks run on an inactive
            // object.
            gameObject.SetActive(false);
            BecameHidden();
            if (handler != null)
                handler.Invoke(this, MenuViewEventArgs.Hidden());
        }

        public void MenuViewShowEvent()
        {
            InTransition = true;
            if (handler != null)
                handler.Invoke(this, MenuViewEventArgs.Showing());
        }

        public void MenuViewShowDoneEvent()
        {
            // This is the only place Visible becomes true, after the show animation ends.
            Visible = true;
            InTransition = false;
            SetGroupToInterract();
            BecameVisible();
            if (handler != null)
                handler.Invoke(this, MenuViewEventArgs.Visible());
        }

        /// <summary>
        /// These overridable hooks run after the view state is final but before the handler hears
        /// Visible or Hidden.
        /// </summary>
        public virtual void BecameVisible()
        {
        }

        public virtual void BecameHidden()
        {
        }
    }
}
