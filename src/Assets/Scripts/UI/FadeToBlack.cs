// The full-screen black Image that fades in when no game view is shown and out when one is entered.
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class FadeToBlack : ExtendedBehavior
    {
        public float FadeDuration = 0.5f;

        Image _image;
        float _targetAlpha;

        /// <summary>
        /// True as soon as a fade to black is requested, before the image reaches full alpha.
        /// </summary>
        public bool Faded { get { return _targetAlpha >= 1f; } }

        public override void Initialize()
        {
            _image = GetComponent<Image>();
            // The starting target is the image's current alpha, so nothing animates until SetFade
            // is called.
            _targetAlpha = _image != null ? _image.color.a : 0f;
            Initialized = true;
        }

        public void SetFade(bool toBlack)
        {
            _targetAlpha = toBlack ? 1f : 0f;
        }

        void Update()
        {
            if (_image == null)
                return;

            Color color = _image.color;
            if (color.a == _targetAlpha)
                return;
            // Unscaled time keeps the fade running while the game is paused; a FadeDuration of 0
            // or less jumps in one frame, and 0.5 s at 60 fps moves alpha about 0.033 per frame.
            float step = FadeDuration > 0f ? Time.unscaledDeltaTime / FadeDuration : 1f;
            color.a = Mathf.MoveTowards(color.a, _targetAlpha, step);
            _image.color = color;
        }
    }
}
