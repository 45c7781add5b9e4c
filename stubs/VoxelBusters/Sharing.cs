// Stand-in for the VoxelBusters.NativePlugins share sheet and NPBinding (Voxel Busters Native Plugins): there is no share service, so sharing reports it was closed.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult
    {
        CLOSED
    }

    public class ShareSheet
    {
        public string Text { get; set; }
        public byte[] ImageData { get; set; }
        public Texture2D Image { get; private set; }

        public void AttachImage(Texture2D texture)
        {
            Image = texture;
        }
    }

    public class Sharing
    {
        public delegate void SharingCompletion(eShareResult result);

        public void ShowView(ShareSheet shareSheet, SharingCompletion onCompletion)
        {
            // The callback runs at once, inside ShowView and before it returns; the plugin's
            // native share view reports its result only once the user dismisses it.
            onCompletion?.Invoke(eShareResult.CLOSED);
        }
    }

    public class UI
    {
        public Vector3 PopoverPoint { get; private set; }

        public void SetPopoverPointAtLastTouchPosition()
        {
            PopoverPoint = Input.mousePosition;
        }
    }

    public static class NPBinding
    {
        public static GameServices GameServices { get; } = new GameServices();
        public static Sharing Sharing { get; } = new Sharing();
        public static UI UI { get; } = new UI();
    }
}
