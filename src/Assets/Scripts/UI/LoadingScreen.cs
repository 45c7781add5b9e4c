// The loading screen (prefab UI/LoadingScreen): fades in before the scene loader swaps scenes, shows the loader's progress, fades out when the level is ready.
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    /// <summary>
    /// Keeps its own alpha and target and moves between them in Update only while InTransition;
    /// Show and Hide set the target, and the object turns itself off once fully faded out, while
    /// progress text follows the loader's process events.
    /// </summary>
    public class LoadingScreen : ExtendedBehavior, IObserver<ProcessUpdateEventArgs>
    {
        public CanvasGroup ViewCanvasGroup;
        public Text ProgressText;
        public float FadeDuration = 0.25f;

        float _alpha;
        float _targetAlpha;

        public LoadingScreenState visibilityState { get; private set; }

        public override void Initialize()
        {
            // The starting state follows whether the object is active: active means fully shown,
            // inactive fully hidden.
            _alpha = gameObject.activeSelf ? 1f : 0f;
            _targetAlpha = _alpha;
            visibilityState = gameObject.activeSelf ? LoadingScreenState.FullyVisible : LoadingScreenState.FullyInVisible;
            ApplyAlpha();
            Initialized = true;
        }

        public void Show()
        {
            // Activated first so that Update runs and can fade it in.
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);
            _targetAlpha = 1f;
            // At full alpha already, the state is left alone; a pending transition then settles to
            // FullyVisible in the next Update.
            if (_alpha < 1f)
                visibilityState = LoadingScreenState.InTransition;
        }

        public void Hide()
        {
            _targetAlpha = 0f;
            // Already transparent, so it is switched off at once instead of fading.
            if (_alpha > 0f)
                visibilityState = LoadingScreenState.InTransition;
            else
                gameObject.SetActive(false);
        }

        void Update()
        {
            if (visibilityState != LoadingScreenState.InTransition)
                return;

            // the game runs its loading with time scale 0, so the fade goes by real time
            float step = FadeDuration > 0f ? Time.unscaledDeltaTime / FadeDuration : 1f;
            // E.g. FadeDuration 0.25 at 60 fps gives a step of about 0.067, so a full fade takes
            // about 15 frames.
            _alpha = Mathf.MoveTowards(_alpha, _targetAlpha, step);
            ApplyAlpha();
            // MoveTowards returns the target exactly once it is within one step, so this equality
            // check ends the fade.
            if (_alpha == _targetAlpha)
            {
                if (_targetAlpha >= 1f)
                {
                    visibilityState = LoadingScreenState.FullyVisible;
                }
                else
                {
                    visibilityState = LoadingScreenState.FullyInVisible;
                    gameObject.SetActive(false);
                }
            }
        }

        void ApplyAlpha()
        {
            if (ViewCanvasGroup != null)
            {
                ViewCanvasGroup.alpha = _alpha;
                // Input is blocked while any part of the screen shows and let through once fully
                // transparent.
                ViewCanvasGroup.blocksRaycasts = _alpha > 0f;
            }
        }

        public void HandleEvent(object sender, ProcessUpdateEventArgs args)
        {
            if (ProgressText == null)
                return;

            switch (args.Event)
            {
                case ProcessUpdateEventArgs.EventType.ProcessStarted:
                    ProgressText.text = "LOADING 0%";
                    break;
                case ProcessUpdateEventArgs.EventType.ProcessUpdate:
                    // Progress is a fraction from 0 to 1; e.g. 0.456 shows LOADING 46%.
                    ProgressText.text = "LOADING " + Mathf.RoundToInt(args.Progress * 100f) + "%";
                    break;
                case ProcessUpdateEventArgs.EventType.ProcessFinished:
                    ProgressText.text = "LOADING 100%";
                    break;
            }
        }
    }
}
