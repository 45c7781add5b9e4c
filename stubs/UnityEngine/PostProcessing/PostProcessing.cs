// Stand-in for UnityEngine.PostProcessing (post-processing stack v1): a behaviour holding a profile of effect models; nothing is rendered.
using System;

namespace UnityEngine.PostProcessing
{
    [Serializable]
    public abstract class PostProcessingModel
    {
        public bool enabled;
    }

    [Serializable]
    public class GrainModel : PostProcessingModel
    {
        [Serializable]
        public struct Settings
        {
            public float intensity;
        }

        public Settings settings;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public GrainModel grain = new GrainModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
