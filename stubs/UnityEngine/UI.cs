// Stand-in for the Unity engine's UI and for the post-processing package's profile, not the real
// thing: only what the game's scripts and MaterialFactory use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;

        /// <summary>The object's transform, which must be a RectTransform.</summary>
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : Object
    {
        public VignetteModel vignette = new VignetteModel();
    }

    public class VignetteModel
    {
        public struct Settings
        {
            public float intensity;
        }

        public Settings settings { get; set; }
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
