namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// An attribute used on fields that will be invisible from the inspector and call a method
    /// instead of modifying their value directly. This is used by per-platform settings to override
    /// settings that should only used on certain platform.
    /// </summary>
    public sealed class GetSetAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the method to call when the field is changed.
        /// </summary>
        public readonly string name;

        /// <summary>
        /// True if the method should be called even if the value hasn't been changed.
        /// </summary>
        public bool dirty;

        /// <summary>
        /// Creates a new <see cref="GetSetAttribute"/> instance.
        /// </summary>
        /// <param name="name">The name of the method to call when the field is changed</param>
        public GetSetAttribute(string name)
        {
            // Stored as a plain string and not checked here, so renaming the target method without
            // updating this name breaks the link.
            this.name = name;
        }
    }
}
