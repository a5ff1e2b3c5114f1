namespace BravaRex.Common
{
    /// <summary>
    /// SDK representation of the CPU SKU classification.
    /// </summary>
    public enum PlatformType
    {
        /// <summary>
        /// None is 0, so a default or unset value reads as None rather than as Client.
        /// </summary>
        None = 0,

        /// <summary>
        /// Mainstream components are used on this platform, which is usually a PC.
        /// </summary>
        Client = 1,

        /// <summary>
        /// Server components are used on this platform.
        /// </summary>
        Server = 2,
    }
}
