namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// An attribute used on color fields to use a trackball property drawer.
    /// </summary>
    public sealed class TrackballAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the method used to draw the trackball.
        /// </summary>
        public readonly string method;

        /// <summary>
        /// Creates a new <see cref="TrackballAttribute"/> instance.
        /// </summary>
        /// <param name="method">The name of the method used to draw the trackball</param>
        public TrackballAttribute(string method)
        {
            // A plain string not checked here, so it must match the drawing method's name exactly.
            this.method = method;
        }
    }
}
