/*
 * Identifies an SDK client by its process id; equality, inequality and hashing look only at
 * ProcessId, so two tokens with the same id compare equal.
 */
using System;
using System.Diagnostics;

namespace BravaRex.Common
{
    public struct SdkClientToken
    {
        public int ProcessId;

        public static SdkClientToken Default
        {
            get
            {
                return _default;
            }
        }

        public static bool operator == ( SdkClientToken obj1, SdkClientToken obj2 )
        {
            return ( obj1.ProcessId == obj2.ProcessId );
        }

        public static bool operator != ( SdkClientToken obj1, SdkClientToken obj2 )
        {
            return ( obj1.ProcessId != obj2.ProcessId );
        }

        public override bool Equals( Object obj )
        { 
            if( obj is SdkClientToken )
            {
                return( ProcessId == ( ( SdkClientToken )obj ).ProcessId );
            }

            return false;
        }

        public override int GetHashCode()
        {
            return ProcessId.GetHashCode();
        }

        /// <summary>
        /// Captured once at type initialization from the current process, and each read of Default
        /// returns a copy of this struct.
        /// </summary>
        private static SdkClientToken _default = new SdkClientToken() { ProcessId = Process.GetCurrentProcess().Id };
    }
}
