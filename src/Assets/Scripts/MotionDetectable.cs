// Something the motion trackers show on the map as a blip; its blip takes another color in hardcore mode.
using UnityEngine;

namespace TalvaTix
{
    public class MotionDetectable : MonoBehaviour
    {
        public SpriteRenderer[] Blips;
        public Color NormalColor = Color.white;
        public Color HardcoreColor = Color.red;

        public void SetHardcoreColor(bool hardcore)
        {
            for (int i = 0; i < Blips.Length; i++)
            {
                if (Blips[i] != null)
                {
                    Blips[i].color = hardcore ? HardcoreColor : NormalColor;
                }
            }
        }
    }
}
