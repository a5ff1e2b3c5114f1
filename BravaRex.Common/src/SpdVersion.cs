namespace BravaRex.Common
{
    /// <summary>
    /// The SPD revision byte a memory module reports; no revision is named here.
    /// </summary>
    public enum SpdVersion : byte
    {
    }
}
