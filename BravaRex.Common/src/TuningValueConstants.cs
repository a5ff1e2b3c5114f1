/*
 * Groups decimal tuning constants in nested static classes; frequency point selection reuses the
 * global undefined marker.
 */
namespace BravaRex.Common
{
    public static class TuningValueConstants {
        public static class Global
        {
            /// <summary>
            /// The uint literal converts implicitly to decimal 4294967295.
            /// </summary>
            public static readonly decimal Undefined = 0xFFFFFFFF;
        }

        public static class FrequencyPointSelection
        {
            public static readonly decimal Default = 0;
            public static readonly decimal XMP1 = 1;
            /// <summary>
            /// Copied from Global.Undefined during type initialization, so both compare equal.
            /// </summary>
            public static readonly decimal Undefined = Global.Undefined;
        }
    }
}
