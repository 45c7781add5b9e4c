/*
 * Shows a PoweredMachine's state on assigned renderers and outlines. Each of the four looks
 * (powered, unpowered, locked, offline) puts that state's material on every mesh renderer and a
 * color on every sprite renderer and outline. The color comes from global game settings unless the
 * matching override flag is set. On enable the visualizer observes both the machine and the power
 * system. Any event other than the three "can't power" refusals recomputes the look from the
 * machine's current state and the power pool.
 */
using Articy.Pelvebex;
using static MendelTools;
using UnityEngine;

namespace TalvaTix
{
    public class PoweredVisualizer : ExtendedBehavior, IObserver<PoweredMachineEventArgs>, IValidatable
    {
        /// <summary>
        /// One flag and color pair per state. A flag left false means the global settings color is
        /// used for that state.
        /// </summary>
        [System.Serializable]
        public class ColorOverrides
        {
            public bool OverridePowered;
            public Color PoweredColor;
            public bool OverrideUnpowered;
            public Color UnpoweredColor;
            public bool OverrideLocked;
            public Color LockedColor;
            public bool OverrideOffline;
            public Color OfflineColor;
        }



        /// <summary>
        /// Without a machine, OnEnable attaches to nothing, so nothing is ever redrawn.
        /// </summary>
        public PoweredMachine TargetMachine;

        [Header("Sets colors / materials of given components")]
        public MeshRenderer[] MeshRenderers;
        public SpriteRenderer[] SpriteRenderers;
        public QuickOutline[] Outlines;

        [Header("Materials for different states")]
        public Material PoweredMaterial;
        public Material UnpoweredMaterial;
        public Material LockedMaterial;
        public Material OfflineMaterial;

        /// <summary>
        /// Created inline so the overrides object exists as soon as the component does.
        /// </summary>
        public ColorOverrides Overrides = new ColorOverrides();

        /// <summary>
        /// Read from global settings on every access, so a change there shows up at the next
        /// redraw.
        /// </summary>
        public Color PoweredColor { get { return GlobalGameSettings.PoweredColor; } }
        public Color UnpoweredColor { get { return GlobalGameSettings.UnpoweredColor; } }
        public Color LockedColor { get { return GlobalGameSettings.LockedColor; } }
        public Color OfflineColor { get { return GlobalGameSettings.OfflineColor; } }

        protected override void OnEnable()
        {
            base.OnEnable();

            if(TargetMachine != null)
            {
                TargetMachine.Attach(this);
                // The power system is observed as well, so changes in the shared pool also reach
                // HandleEvent and cause a redraw.
                PowerSystem.Attach(this);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if(TargetMachine != null)
            {
                TargetMachine.Detach(this);
                PowerSystem.Detach(this);
            }
        }

        /// <summary>
        /// All three arrays must be non-null. Mesh renderer entries are used without a null check,
        /// while null sprite renderer and outline entries are skipped.
        /// </summary>
        public void SetPowered()
        {
            for (int i = 0; i < MeshRenderers.Length; i++)
            {
                MeshRenderers[i].material = PoweredMaterial;
            }
            for (int i = 0; i < SpriteRenderers.Length; i++)
            {
                if (SpriteRenderers[i] == null)
                    continue;

                // Example: when OverridePowered is true, the sprite gets Overrides.PoweredColor;
                // otherwise it gets GlobalGameSettings.PoweredColor.
                if(!Overrides.OverridePowered)
                {
                    SpriteRenderers[i].color = PoweredColor;
                }
                else
                {
                    SpriteRenderers[i].color = Overrides.PoweredColor;
                }
            }
            for (int i = 0; i < Outlines.Length; i++)
            {
                if (Outlines[i] == null)
                    continue;

                if (!Overrides.OverridePowered)
                {
                    Outlines[i].OutlineColor = PoweredColor;
                }
                else
                {
                    Outlines[i].OutlineColor = Overrides.PoweredColor;
                }
            }
        }

        /// <summary>
        /// Same pattern as SetPowered, using the unpowered material, color and override.
        /// </summary>
        public void SetUnpowered()
        {
            for (int i = 0; i < MeshRenderers.Length; i++)
            {
                MeshRenderers[i].material = UnpoweredMaterial;
            }
            for (int i = 0; i < SpriteRenderers.Length; i++)
            {
                if (SpriteRenderers[i] == null)
                    continue;

                if (!Overrides.OverrideUnpowered)
                {
                    SpriteRenderers[i].color = UnpoweredColor;
                }
                else
                {
                    SpriteRenderers[i].color = Overrides.UnpoweredColor;
                }
            }
            for (int i = 0; i < Outlines.Length; i++)
            {
                if (Outlines[i] == null)
                    continue;

                if (!Overrides.OverrideUnpowered)
                {
                    Outlines[i].OutlineColor = UnpoweredColor;
                }
                else
                {
                    Outlines[i].OutlineColor = Overrides.UnpoweredColor;
                }
            }
        }

        /// <summary>
        /// Same pattern, using the locked material, color and override.
        /// </summary>
        public void SetLocked()
        {
            for (int i = 0; i < MeshRenderers.Length; i++)
            {
                MeshRenderers[i].material = LockedMaterial;
            }
            for (int i = 0; i < SpriteRenderers.Length; i++)
            {
                if (SpriteRenderers[i] == null)
                    continue;

                if (!Overrides.OverrideLocked)
                {
                    SpriteRenderers[i].color = LockedColor;
                }
                else
                {
                    SpriteRenderers[i].color = Overrides.LockedColor;
                }
            }
            for (int i = 0; i < Outlines.Length; i++)
            {
                if (Outlines[i] == null)
                    continue;

                if (!Overrides.OverrideLocked)
                {
                    Outlines[i].OutlineColor = LockedColor;
                }
                else
                {
                    Outlines[i].OutlineColor = Overrides.LockedColor;
                }
            }
        }

        /// <summary>
        /// Same pattern, using the offline material, color and override.
        /// </summary>
        public void SetOffline()
        {
            for (int i = 0; i < MeshRenderers.Length; i++)
            {
                MeshRenderers[i].material = OfflineMaterial;
            }
            for (int i = 0; i < SpriteRenderers.Length; i++)
            {
                if (SpriteRenderers[i] == null)
                    continue;

                if (!Overrides.OverrideOffline)
                {
                    SpriteRenderers[i].color = OfflineColor;
                }
                else
                {
                    SpriteRenderers[i].color = Overrides.OfflineColor;
                }
            }
            for (int i = 0; i < Outlines.Length; i++)
            {
                if (Outlines[i] == null)
                    continue;

                if (!Overrides.OverrideOffline)
                {
                    Outlines[i].OutlineColor = OfflineColor;
                }
                else
                {
                    Outlines[i].OutlineColor = Overrides.OfflineColor;
                }
            }
        }

        /// <summary>
        /// The resulting look follows these rules. Online and powered gives Powered. Online and
        /// unpowered gives Unpowered while the pool has remaining power above 0 and a maximum above
        /// 0. Online and unpowered gives Offline when either pool value is 0. Offline and Locked
        /// machines get their own looks. Any other state leaves the visuals unchanged.
        /// </summary>
        private void UpdateMachineVisual()
        {
            switch (TargetMachine.CurrentState)
            {
                case MachineState.Online:
                    if (TargetMachine.IsPowered)
                    {
                        SetPowered();
                    }
                    else
                    {
                        // This is a complicated check.. test if we have NO power ON the device.. but there is power in the system overall, in that case stay powered
                        // But in the case where there previously NO power to this device and in the global pool power between 0 and max, then we want the device to become turned off
                        if ((PowerSystem.RemainingPower > 0 && PowerSystem.MaxiniumPower > 0))
                        {
                            switch (TargetMachine.CurrentState)
                            {
                                case MachineState.Online:
                                    SetUnpowered();
                                    break;
                                case MachineState.Offline:
                                    SetOffline();
                                    break;
                                case MachineState.Locked:
                                    SetLocked();
                                    break;
                            }
                        }
                        else
                        {
                            switch (TargetMachine.CurrentState)
                            {
                                case MachineState.Online:
                                    if (TargetMachine.IsPowered)
                                    {
                                        SetPowered();
                                    }
                                    else
                                    {
                                        SetOffline();
                                    }
                                    break;
                                case MachineState.Offline:
                                    SetOffline();
                                    break;
                                case MachineState.Locked:
                                    SetLocked();
                                    break;
                            }
                        }
                    }
                    break;
                case MachineState.Offline:
                    SetOffline();
                    break;
                case MachineState.Locked:
                    SetLocked();
                    break;
            }
        }

        public void HandleEvent(object sender, PoweredMachineEventArgs args)
        {
            // These refusal events do not change the visuals. Every other event redraws from the
            // machine's current state rather than from the event's contents.
            if (args.Event == PoweredMachineEventArgs.EventType.LockedCantPower ||
                args.Event == PoweredMachineEventArgs.EventType.OfflineCantPower ||
                args.Event == PoweredMachineEventArgs.EventType.InsuffientPower)
                return;

            UpdateMachineVisual();
        }

        public void AssertVariableDataIsValid()
        {
            // Without a machine the type-specific checks are impossible, so validation stops here.
            if(TargetMachine == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference for target machine", this);
                return;
            }

            // A MotionTrackerZone needs both outlines and mesh renderers; a door needs sprite
            // renderers.
            if(TargetMachine.Type == MachineType.MotionTrackerZone)
            {
                if(Outlines == null || Outlines.Length == 0)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssue("MotionTrackerZone Missing reference for child outlines, it needs these to display correct color", this);
                }
                if (MeshRenderers == null || MeshRenderers.Length == 0)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssue("MotionTrackerZone Missing reference for child MeshRenderers, it needs these to display correct color", this);
                }
            }
            else if (TargetMachine.Type == MachineType.Door)
            {
                if (SpriteRenderers == null || SpriteRenderers.Length == 0)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssue("MotionTrackerZone Missing reference for child SpriteRenderers, it needs these to display correct color", this);
                }
            }
        }
    }
}
