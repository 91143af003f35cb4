namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// An attribute used to specify the minimum value of a number field.
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// The minimum value this field will clamp to.
        /// </summary>
        public readonly float min;

        /// <summary>
        /// Creates a new <see cref="MinAttribute"/> instance.
        /// </summary>
        /// <param name="min">The minimum value this field will clamp to</param>
        public MinAttribute(float min)
        {
            // Only the bound is stored, and this class does no clamping itself.
            this.min = min;
        }
    }
}
