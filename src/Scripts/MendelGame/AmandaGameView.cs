/*
 * Player-character game view: initialization tags it with the AmandaView type and marks it
 * initialized. A spotlight toggle switches the head light object on or off. Two properties fetch
 * the first-person camera and barks components from the same GameObject on first use and cache
 * them.
 */
using UnityEngine;
using static MendelTools;

namespace TalvaTix
{
    public class AmandaGameView : GameView
    {
        public override void Initialize()
        {
            base.Initialize();
            Type = GameViewTypes.AmandaView;
            Initialized = true;
        }

        public void ActivateSpotlight(bool value)
        {
            // Head light is optional; the log line still runs when it is missing.
            if(HeadLight != null)
            {
                HeadLight.gameObject.SetActive(value);
            }
            Debug.Log(LogText.Gameplay("Headlight set active " + value));
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the inspector, so the type is
        /// already set in the editor before Initialize runs.
        /// </summary>
        private void Reset()
        {
            Type = GameViewTypes.AmandaView;
        }

        public GameObject HeadLight;

        private FirstPersonCamera _firstPersonCamera;
        public FirstPersonCamera FirstPersonCamera
        {
            get
            {
                // The result is cached once found; while the component is missing, GetComponent
                // runs again on every access.
                if (_firstPersonCamera == null)
                {
                    _firstPersonCamera = GetComponent<FirstPersonCamera>();
                }
                return _firstPersonCamera;
            }
        }

        private AmandaBarksModule _barks;
        public AmandaBarksModule Barks
        {
            get
            {
                if (_barks == null)
                {
                    _barks = GetComponent<AmandaBarksModule>();
                }
                return _barks;
            }
        }
    }
}
