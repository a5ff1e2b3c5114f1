namespace BravaRex.Common
{
    public enum BucketingStyle
    {
        /// <summary>
        /// NoBuckets is 0, so a default or unset BucketingStyle means buckets are not used at all.
        /// </summary>
        NoBuckets,

        /// <summary>
        /// Appropriate to use on chips where the value of GetMaximumBucketFrequencyIndex dictates
        /// how to use the buckets, and the chip is not early enough in its life that the governing microcode
        /// is ignoring the GetMaximumBucketFrequencyIndex value.
        /// </summary>
        UseBuckets,

        /// <summary>
        /// Appropriate to use on chips where the governing microcode is early in its life and is known to ignore
        /// whatever GetMaximumBucketFrequencyIndex returns.
        /// </summary>
        UseBucketsProgramAllTRLs
    }
}
