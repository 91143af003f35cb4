// Stand-in for the post-processing stack: a behaviour holding a profile whose model fields the scripts swap; nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class DepthOfFieldModel { }
    public class AntialiasingModel { }
    public class AmbientOcclusionModel { }
    public class BloomModel { }
    public class MotionBlurModel { }
    public class ScreenSpaceReflectionModel { }

    public class PostProcessingProfile
    {
        public DepthOfFieldModel depthOfField;
        public AntialiasingModel antialiasing;
        public AmbientOcclusionModel ambientOcclusion;
        public BloomModel bloom;
        public MotionBlurModel motionBlur;
        public ScreenSpaceReflectionModel screenSpaceReflection;
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
