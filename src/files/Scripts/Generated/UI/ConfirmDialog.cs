/*
 * A modal yes/no dialog. ShowDialog locks the menu view controller, fills the texts, stores both
 * callbacks and shows the view. Confirm or cancel picks a callback and hides the view; the chosen
 * callback runs only from BecameHidden, after the hide finishes. Escape and an optional countdown
 * both act as cancel, and the countdown's seconds are shown after the message.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TalvaTix.Audio;
using TalvaTix.Utilities;

namespace TalvaTix.UI
{
    public class ConfirmDialog : AnimatedMenuView
    {
        public Text MessageText;

        public Text ConfirmText;
        public Text CancelText;

        Action _cancelCallBack;
        Action _confirmCallBack;

        /// <summary>
        /// Callback waiting for the hide to finish; it is cleared after running so it fires once.
        /// </summary>
        Action onHidden;

        /// <summary>
        /// The timer is ticked with unscaled delta time, so it keeps counting while the game's time
        /// scale is zero.
        /// </summary>
        TickTimer safetyTimer = new TickTimer();

        public GameObject bgFader;

        string _message = string.Empty;

        /// <summary>
        /// A safetyTimerDuration of zero or less disables the countdown, while a duration of 10
        /// cancels the dialog after ten seconds unless it is answered. fadeBG only has an effect
        /// when bgFader is assigned.
        /// </summary>
        public void ShowDialog(string message, Action confirmCallBack, Action cancelCallBack, string confirm = "CONFIRM", string cancel = "CANCEL", float safetyTimerDuration = -1f, bool fadeBG = false)
        {
            MendelTools.MenuViewController.Lock();
            _message = message;
            if(bgFader != null)
            {
                bgFader.SetActive(fadeBG);
            }
            else
            {
                if (fadeBG)
                {
                    DrarenixImportantLog.Log("CONFIRMDIALOG: ASKED TO FADE BUT NO FADER!");
                }
            }
            

            if (MessageText != null)
            {
                MessageText.text = message;
            }
            if (ConfirmText != null)
            {
                ConfirmText.text = confirm;
            }
            if (CancelText != null)
            {
                CancelText.text = cancel;
            }

            _cancelCallBack = cancelCallBack;
            _confirmCallBack = confirmCallBack;

            if (safetyTimerDuration > 0)
            {
                if(MessageText != null)
                {
                    MessageText.text = _message + " ( " + safetyTimer.RemainingSeconds + " ) ";
                }
                safetyTimer.Start(safetyTimerDuration);
            }
            else
            {
                safetyTimer.Reset();
            }

            Show();
        }

        void Update()
        {
            if (!MendelTools.UIManager.Initialized)
                return;

            // Escape is ignored while Visible is false, and that includes the time the show
            // animation is running.
            if (Input.GetKeyUp(KeyCode.Escape) && Visible)
            {
                BackButtonPressed();
            }

            if (safetyTimer.Running)
            {
                if(MessageText != null)
                {
                    MessageText.text = _message + " ( " + safetyTimer.RemainingSeconds + " ) ";
                }

                // Tick returns true when the time runs out; the timer is reset first so the cancel
                // fires only once.
                if (safetyTimer.Tick(Time.unscaledDeltaTime))
                {
                    safetyTimer.Reset();
                    BackButtonPressed();
                }
            }
        }

        public void OnConfirmPressed()
        {
            if (_confirmCallBack != null)
            {
                // A null callback leaves onHidden unchanged, so the dialog simply closes.
                onHidden = _confirmCallBack;
            }
            MendelTools.MenuViewController.Unlock();
            Hide();
        }

        public void OnCancelPressed()
        {
            if (_cancelCallBack != null)
            {
                onHidden = _cancelCallBack;
            }
            MendelTools.MenuViewController.Unlock();
            Hide();
        }

        /// <summary>
        /// Closes the dialog without running either callback.
        /// </summary>
        public void OnPressedGoAwayOutside()
        {
            MendelTools.MenuViewController.Unlock();
            Hide();
        }

        public void BackButtonPressed()
        {
            MendelTools.MenuViewController.Unlock();
            OnCancelPressed();
        }

        public override void BecameHidden()
        {
            base.BecameHidden();
            if (onHidden != null)
            {
                onHidden.Invoke();
                onHidden = null;
            }
        }
    }
}
