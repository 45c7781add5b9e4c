/*
 * One row of the NPC panel that mirrors a single actor. SetTarget moves the slot's observer
 * registrations to the new actor and its NPC. Each frame, Update redraws the name colour and
 * status icon, and refreshes the command buttons while the slot is expanded. UpdateInfo collects
 * its icon choices into pending fields and a dictionary, where later checks overwrite earlier
 * ones, and applies them once at the end. Selection events from the actor switch between the
 * expanded and collapsed layouts, and coroutines tween the height change.
 */
using TalvaTix.Localisation;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class PDTMenuViewSlot : ExtendedBehavior, IObserver<ActorEventArgs>, IObserver<NPCEventArgs>
    {
        public ActorController AttachedActor { get; private set; }
        public NPC AttachedNPC { get; private set; }
		public Text NameText;

        public GameObject SelectedMode;
        public GameObject UnselectedMode;

		public CommandButton StopGoCommandButton;
		public CommandButton RunCommandButton;
		public CommandButton HideCommandButton;

        public Image Fill;
        public Image border;

        public bool Transparent;

        public Image StatusIcon;

		/// <summary>
		/// Prefers the name of the objective's location, falls back to the objective's own name,
		/// and returns "No target" when there is no objective.
		/// </summary>
		public string TaskName
        {
            get
            {
				if (AttachedActor.CurrentObjective != null)
				{
					if (AttachedActor.CurrentObjective.Location != null)
					{
						return AttachedActor.CurrentObjective.Location.name;
					}
					else
					{
						return AttachedActor.CurrentObjective.name;
					}
				}

                return "No target";
            }
        }

        public PDTMenuView ParentView { get; set; }

        /// <summary>
        /// ActuallyNothing is the blank sprite used while a special icon object is showing. Nothing
        /// is the default sprite, and choosing it also resets the special icon to None.
        /// </summary>
        [Serializable]
        public class NPCStateIcons
        {
            public Sprite Stop;
            public Sprite Hurry;
            public Sprite Normal;
            public Sprite Hide;
            public Sprite Scared;
            public Sprite Deceased;
            public Sprite NeedDirections;
            public Sprite Working;
            public Sprite Nothing;
            public Sprite ActuallyNothing;
        }

		public bool shouldBeBlinking;

		#region char icons
		public NPCStateIcons StateIcons;

		/// <summary>
		/// Indexed by SpecialStateIcon value: element 0 is shown for None, 1 for Working and 2 for
		/// Dead. Only the element whose index matches the chosen value is switched on.
		/// </summary>
		public GameObject[] specialIconsGOS;
		
		public BPMVisualizer BPMVisualizer;

        /// <summary>
        /// Canvas groups whose alpha eases toward the blink curve while shouldBeBlinking is set,
        /// and back to 1 otherwise.
        /// </summary>
        public CanvasGroup[] statusIconBlinkers;

		public AnimationCurve iconAlphaBlinkCurve;

		public Color greyColorForNotPlayerCommanded;
		#endregion

		#region highlight
		public AnimationCurve iconHighLightCurve;

		public float iconHighLightAnimLen = 1f;

		#endregion

        /// <summary>
        /// Expanded and collapsed heights used as tween targets when switching modes.
        /// </summary>
        private float openSize = 340;
        private float closedSize = 170;

        private void Update()
        {
            if (AttachedActor == null) return;

            UpdateInfo();

            // The command buttons live on the expanded layout, so their labels and interactability
            // are refreshed only while that layout is active.
            if (SelectedMode.activeSelf)
                UpdateCommands();

            float iconTargetAlpha = 1;
			if (shouldBeBlinking )
            {
                // The curve is read at absolute game time, so every blinking slot shares the same
                // phase.
                iconTargetAlpha = iconAlphaBlinkCurve.Evaluate(Time.time);
			}

            foreach (var item in statusIconBlinkers)
            {
                // Alpha moves at most 5 per second toward its target, so a change from 1 to 0
                // takes 0.2 s. This smooths both the curve and the return to 1.
                var newVal = Mathf.MoveTowards(item.alpha, iconTargetAlpha, Time.deltaTime * 5);

                // Skips the assignment once the alpha has settled.
                if ( ! Mathf.Approximately(item.alpha, newVal))
                {
					item.alpha = newVal;
                }
            }
        }

        protected override void OnEnable ()
        {
            base.OnEnable();

            // The parent view stamps frameCount in its Update, so a gap under 5 frames means the
            // panel was already running. In that case the slot grows from 0 height; otherwise it
            // snaps straight to its full height.
            bool wasAlive = Time.frameCount - GetComponentInParent<PDTMenuView>().lastFrameWasAlive < 5;

            float heightTo = SelectedMode.activeSelf ? openSize : closedSize;
            if (wasAlive)
            {
                rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
                StartCoroutine(VerticalSizeChanging(heightTo));
            }
            else
            {
                rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, heightTo);
            }
        }
    
        private RectTransform rectTrans => transform as RectTransform;

        /// <summary>
        /// Swaps the visible layout immediately and tweens the height to 340 or 170. Coroutines
        /// need an active object, so an inactive slot only swaps layouts, and OnEnable sizes it
        /// later.
        /// </summary>
        public void SelectSlot(bool selected)
        {
            if (selected)
            {
                SelectedMode.SetActive(true);
                UnselectedMode.SetActive(false);
                if(isActiveAndEnabled)
                StartCoroutine(VerticalSizeChanging(openSize));
            }
            else
            {
                SelectedMode.SetActive(false);
                UnselectedMode.SetActive(true);

                if (isActiveAndEnabled)
                StartCoroutine(VerticalSizeChanging(closedSize));
            }
        }

        public void Disable() { StartCoroutine(Disabling()); }

        /// <summary>
        /// Collapses to zero height first and deactivates only after that tween has finished.
        /// </summary>
        IEnumerator Disabling()
        {
            yield return StartCoroutine(VerticalSizeChanging(0));
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts from the current rect height, so a new tween continues smoothly from wherever an
        /// earlier one left the size, over 0.2 s.
        /// </summary>
        IEnumerator VerticalSizeChanging(float to)
        {
            float from = rectTrans.rect.height;

            yield return StartCoroutine(DrarenixMendelUtils.TweenValueAndIterate(from, to, 0.2f, (x) =>
            {
                rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, x);
            }));

        }

        /// <summary>
        /// Selection is ignored while the NPC is running away, or when the actor is dead or
        /// unavailable.
        /// </summary>
        public void SelectCharacter()
        {
            if (AttachedNPC.State != NPC.NPCState.RunningAway)
            if (AttachedActor != null && AttachedActor.IsAlive && AttachedActor.Available)
                AttachedActor.SelectActor();
        }

        public void GiveRunCommand()
		{
			if (AttachedNPC != null)
			{
				AttachedActor.GiveRunCommand();
			}
		}

		/// <summary>
		/// The flag set below fades the hide button out in UpdateInfo. While the NPC is hiding, it
		/// also counts as a reason to disable that button in UpdateCommands.
		/// </summary>
		public void GiveHideCommand()
        {
            if (AttachedActor != null)
            {
                AttachedActor.GiveHideCommand();
            }
            AttachedActor.hideCommandButtonPressUnProcessed = true;
        }

        public void GiveMoveStopCommand()
        {
            if (AttachedActor != null)
            {
                AttachedActor.GiveStopGoCommand();
            }
        }

        /// <summary>
        /// Detaches the actor observer from the previous actor before attaching to the new one.
        /// Passing null also releases the NPC and clears the BPM visualizer.
        /// </summary>
        public void SetTarget(ActorController actorController)
        {
            if (AttachedActor != null)
                AttachedActor.Detach(this);

            AttachedActor = actorController;

            if (AttachedActor != null)
            {
                AttachedActor.Attach(this);
                AttachedNPC = AttachedActor.AIController as NPC;
                // The cast selects the NPCEventArgs overload of Attach, since the slot observes
                // both event types.
                AttachedNPC.Attach((IObserver<NPCEventArgs>)this);

                if (BPMVisualizer != null && AttachedNPC != null)
                    BPMVisualizer.SetActor(AttachedNPC);
            }
            else
            {
                if (AttachedNPC != null)
                    AttachedNPC.Detach((IObserver<NPCEventArgs>)this);

                AttachedNPC = null;

                if (BPMVisualizer != null)
                    BPMVisualizer.SetActor(null);
            }
        }

        /// <summary>
        /// Compares against the last colour written here, so the text and border are not rewritten
        /// every frame.
        /// </summary>
        private void SetHeaderColor(Color inColor)
        {
            if (!DrarenixMendelUtils.ColorEquals(inColor, headerColorLastBeenSetTo))
            {
                headerColorLastBeenSetTo = inColor;
                NameText.color = inColor;
                border.color = inColor;
            }
        }

        /// <summary>
        /// The checks run in a fixed order, and each later match overwrites the icon, blink and
        /// tint chosen before it. For example, a stopped NPC that is running away ends up with the
        /// blinking Scared icon, while the white tint from the Stop branch remains unless a later
        /// branch changes it.
        /// </summary>
        public void UpdateInfo()
        {
			// The name is rebuilt only when the character changes. The sentinel starting value
			// makes the first comparison differ.
			if (AttachedActor.Character != lastSetNameToChar)
			{
                lastSetNameToChar = AttachedActor.Character;
				ChangeName(AttachedActor.Character.ToString());
            }

			var nametextTargetColor = AttachedActor.IsAlive ? Color.white : greyColorForNotPlayerCommanded;
			if (AttachedActor.Highlighted)
			{
                // While highlighted, the name and border turn white, with alpha read from the
                // curve at unscaled time divided by iconHighLightAnimLen. At 2.5 s with a length
                // of 1, the curve is read at 2.5, and it keeps animating while timeScale is 0.
                nametextTargetColor = new Color(1, 1, 1,iconHighLightCurve.Evaluate(Time.unscaledTime / iconHighLightAnimLen));
            }
   			SetHeaderColor(nametextTargetColor);

			// The defaults are reset every frame before the state checks override them.
			ChangeIconStatusBySimpleSPrite(StateIcons.Nothing);

			shouldBeBlinking = false;

			SetIsFromPlayerCommandViz(false);

			if (AttachedActor.IsAlive)
			{
				if (AttachedNPC.Stopped)
				{
					ChangeIconStatusBySimpleSPrite(StateIcons.Stop);

					SetIsFromPlayerCommandViz(true);
				}

				if (AttachedNPC.NpcContext.recentHidingThought != null)
				{
					ChangeIconStatusBySimpleSPrite(StateIcons.Hide);

					// Blinks while the NPC is on its way to hide and stops once it is in the spot.
					shouldBeBlinking = !AttachedNPC.NpcContext.recentHidingThought.InTheHidingSpot;

					SetIsFromPlayerCommandViz(AttachedNPC.HideCommandFromPCActive);
				}

				if (AttachedActor.TargetWorkable != null)
				{
                    // Blinks only while this actor is the current worker and the work is in
                    // progress.
                    shouldBeBlinking = AttachedActor.TargetWorkable.CurrenWorker == AttachedActor && AttachedActor.TargetWorkable.InProgress;
					ChangeIconStatusBySpecialIconType(SpecialStateIcon.Working);
				}
				else if (AttachedNPC.State == NPC.NPCState.OnTask || AttachedNPC.Instructions.Count > 0)
                {
					// A stopped or already hidden NPC keeps the icon chosen earlier instead of
					// Hurry or Normal.
					if (!AttachedNPC.Stopped && !AttachedNPC.IsInHidingSpot)
					{
						if (AttachedNPC.Running)
						{
							ChangeIconStatusBySimpleSPrite(StateIcons.Hurry);
						}
						else
						{
							ChangeIconStatusBySimpleSPrite(StateIcons.Normal);
						}
						
						// The tint is white only when instructions are queued.
						SetIsFromPlayerCommandViz(AttachedNPC.Instructions.Count > 0);
					}
				}

				if (AttachedNPC.isLost || AttachedNPC.RecentlyBlockedByDoor)
				{
                    SetIsFromPlayerCommandViz(true);
                    shouldBeBlinking = true;
					ChangeIconStatusBySimpleSPrite(StateIcons.NeedDirections);
				}

				if (AttachedNPC.State == NPC.NPCState.RunningAway)
				{
                    ChangeIconStatusBySimpleSPrite(StateIcons.Scared);
					shouldBeBlinking = true;

                }
            }
            else
            {
				// Dead uses a special icon object rather than a status sprite.
				ChangeIconStatusBySpecialIconType(SpecialStateIcon.Dead);
				SetIsFromPlayerCommandViz(false);
			}

			// The canvas group is added on the first update and reused afterwards.
			if (hideCommandButtonFader == null)
			{
                hideCommandButtonFader = HideCommandButton.gameObject.AddComponent<CanvasGroup>();
            }

            var targetHideCommandButtonFadeAlpha = !AttachedActor.hideCommandButtonPressUnProcessed;

            // Fades at 2 per second, so a full fade takes 0.5 s.
            hideCommandButtonFader.alpha = Mathf.MoveTowards(hideCommandButtonFader.alpha, targetHideCommandButtonFadeAlpha ? 1 : 0, Time.deltaTime * 2);

            // Because SetGOActiveDeferred overwrites by key, only the last request per object this
            // frame takes effect, and each object is toggled at most once.
            ApplytDeferredGOActiveStates();

			if (statusIconToSetThisFrame != null &&  StatusIcon.sprite != statusIconToSetThisFrame)
			{
                StatusIcon.sprite = statusIconToSetThisFrame;
            }
        }

		private Characters lastSetNameToChar = (Characters)(-1);

        private CanvasGroup hideCommandButtonFader;

        private void ApplytDeferredGOActiveStates()
        {
            foreach (var item in activeStatesToSetThisFrame)
            {
                if(item.Key.activeSelf != item.Value)
					item.Key.SetActive(item.Value);
            }
            activeStatesToSetThisFrame.Clear();
        }

        private void SetIsFromPlayerCommandViz(bool isFromPlayerCommand)
        {
            if (StatusIcon)
            {
				StatusIcon.color = isFromPlayerCommand ? Color.white : greyColorForNotPlayerCommanded;
            }
        }

        private Color headerColorLastBeenSetTo = Color.black;



		/// <summary>
		/// Choosing a real special icon blanks the sprite. The loop then activates only the object
		/// whose index equals the enum value.
		/// </summary>
		private void ChangeIconStatusBySpecialIconType(SpecialStateIcon inSpecialIconType)
		{
            if (inSpecialIconType != SpecialStateIcon.None)
            {
                ChangeIconStatusBySimpleSPrite(StateIcons.ActuallyNothing);
            }



			for (int i = 0; i < specialIconsGOS.Length; i++)
			{
				int currType = (int)(inSpecialIconType);

				SetGOActiveDeferred(specialIconsGOS[i], i == currType);
			}
        }

        private Dictionary<GameObject, bool> activeStatesToSetThisFrame = new Dictionary<GameObject, bool>();
        
        private void SetGOActiveDeferred(GameObject inGO, bool v)
        {
            DrarenixMendelUtils.AddOrSetValue(activeStatesToSetThisFrame, inGO, v);
        }

        private Sprite statusIconToSetThisFrame;

        /// <summary>
        /// Any sprite other than ActuallyNothing resets the special icon to None, so the sprite and
        /// the special objects replace each other. That check also stops this method and
        /// ChangeIconStatusBySpecialIconType from calling each other endlessly.
        /// </summary>
        private void ChangeIconStatusBySimpleSPrite(Sprite statusSprite)
        {
            statusIconToSetThisFrame = statusSprite;

            if (statusSprite != StateIcons.ActuallyNothing) ChangeIconStatusBySpecialIconType(SpecialStateIcon.None);
        }


		private string lastChangedNameToUnAltered = string.Empty;

		/// <summary>
		/// The cache holds the text before uppercasing, so converting a changed name does not
		/// defeat the comparison.
		/// </summary>
		void ChangeName(string text)
        {
            if (string.Equals(text, lastChangedNameToUnAltered))
            {
                return;
            }

            lastChangedNameToUnAltered = text;

            if (!string.IsNullOrEmpty(text))
            {
                //Unity text transform has uppercase transform option but it doesn't wor for 
                text = text.ToUpper();
            }

            NameText.text = text;
        }

        public void UpdateCommands()
        {
            bool isHiding = AttachedNPC.NpcContext.recentHidingThought != null;
            bool inHidingSpot = isHiding ? AttachedNPC.NpcContext.recentHidingThought.InTheHidingSpot : false;

            if (isHiding)
            {
                if (inHidingSpot)
                {
                    HideCommandButton.ChangeText(Localize.FromID("Command.ComeOut"));
                }
                else if (HideCommandButton.Button.interactable) // only change if different than current text
                {
                    HideCommandButton.ChangeText(Localize.FromID("Command.DontHide"));
                }

                bool cantHideGlow = false;

                // The button is locked while the NPC is heading to a hiding spot on a thought not
                // flagged as command-driven. Once the NPC is in the spot, this lock lifts and the
                // button offers to come out.
                bool lockCantHide = !AttachedNPC.NpcContext.recentHidingThought.gotThoughBecauseAmandaCommand && !AttachedNPC.NpcContext.recentHidingThought.InTheHidingSpot;

                if (lockCantHide)
                    cantHideGlow = true;

                if (AttachedActor.hideCommandButtonPressUnProcessed)
                    cantHideGlow = true;

                if (! AttachedActor.HideCommandAvailable)
                    cantHideGlow = true;

                if (! AttachedActor.hideCommandGreySolved)
                    cantHideGlow = true;

                // Any one of the four conditions disables the button.
                if (cantHideGlow)
                    HideCommandButton.Button.interactable = false;

                else HideCommandButton.Button.interactable = true;
            }
            else
            {
                HideCommandButton.ChangeText(Localize.FromID("Command.Hide"));

                // When the NPC is not hiding, availability alone decides.
                HideCommandButton.Button.interactable = AttachedActor.HideCommandAvailable;
            }



            // Each label offers the opposite of the current state: a running NPC offers Sneak, and
            // a stopped one offers Go.
            if (AttachedNPC.Running)
            {
                RunCommandButton.ChangeText(Localize.FromID("Command.Sneak"));
            }
            else
            {
                RunCommandButton.ChangeText(Localize.FromID("Command.HurryUp"));
            }

            if (AttachedNPC.Stopped)
            {
                StopGoCommandButton.ChangeText(Localize.FromID("Command.Go"));
            }
            else
            {
                StopGoCommandButton.ChangeText(Localize.FromID("Command.Stop"));
            }

            //Hack
            StopGoCommandButton.Button.interactable = AttachedActor.StopGoCommandAvailable;
            RunCommandButton.Button.interactable = AttachedActor.StopGoCommandAvailable;
        }

        /// <summary>
        /// Any actor event reapplies the layout from IsSelected, which restarts the height tween
        /// even when the selection has not changed.
        /// </summary>
        public void HandleEvent(object sender, ActorEventArgs args)
        {
            if (ApplicationQuitting) return;

            if (AttachedActor.IsSelected)
            {
                SelectSlot(true);
            }
            else
            {
                SelectSlot(false);
            }
        }

        /// <summary>
        /// Required by the NPC observer interface; NPC events change nothing here.
        /// </summary>
        public void HandleEvent(object sender, NPCEventArgs args)
        {
        }
    }

    /// <summary>
    /// The values double as indices into specialIconsGOS.
    /// </summary>
    public enum SpecialStateIcon
    {
        None,
        Working,
        Dead
    }
}
