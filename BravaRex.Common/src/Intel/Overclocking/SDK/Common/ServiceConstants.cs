namespace Intel.Overclocking.SDK.Common
{
    /// <summary>
    /// Contains constants used by the service.
    /// </summary>
    public static class ServiceConstants
    {
        /// <summary>
        /// The name of the service
        /// </summary>
        public const string ServiceName = "XtuService";
    }
}
