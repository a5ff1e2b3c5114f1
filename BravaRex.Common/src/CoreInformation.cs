namespace BravaRex.Common
{
    /// <summary>
    /// One physical core as IPlatformCores lists it.
    /// </summary>
    public class CoreInformation
    {
        /// <summary>
        /// The tile (CCP index) that holds the core.
        /// </summary>
        public int Tile { get; set; }
    }
}
