namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// An attribute used to group multiple trackball fields together.
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {}
}
