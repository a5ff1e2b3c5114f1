namespace BravaRex.Common.Structs
{
    /// <summary>
    /// Holds register values obtained from calling cpuid command
    /// </summary>
    public class CpuidInfo
    {
        /// <summary>
        /// eax value
        /// </summary>
        public uint eax;
        /// <summary>
        /// ebx value
        /// </summary>
        public uint ebx;
        /// <summary>
        /// ecx value
        /// </summary>
        public uint ecx;
        /// <summary>
        /// edx value
        /// </summary>
        public uint edx;
    }
}
