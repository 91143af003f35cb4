// Stand-in for the post-processing stack: a behaviour holding a profile whose model fields the scripts swap; nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel { }
    public class DepthOfFieldModel : PostProcessingModel { }
    public class AntialiasingModel : PostProcessingModel { }
    public class AmbientOcclusionModel : PostProcessingModel { }
    public class BloomModel : PostProcessingModel { }
    public class MotionBlurModel : PostProcessingModel { }
    public class ScreenSpaceReflectionModel : PostProcessingModel { }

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
