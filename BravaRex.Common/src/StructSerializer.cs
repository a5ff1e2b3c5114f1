namespace BravaRex.Common
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Class for serializing structures directly
    /// </summary>
    public class StructSerializer
    {
        /// <summary>
        /// Deserialize a struct from a raw stream of bytes and serialize it to the appropriate struct
        /// </summary>
        /// <typeparam name="T">Struct to convert to</typeparam>
        /// <param name="position">Offset into rawData to decode from</param>
        /// <param name="rawData">Raw class definition to convert</param>
        /// <returns>rawData converted to the struct indicated</returns>
        public static T RawDeserialize<T>(byte[] rawData, int position)
        {
            // rawData must hold at least the marshalled size of T starting at position; too short
            // a buffer gives default(T).
            int rawsize = Marshal.SizeOf(typeof(T));
            Contract.Assert(rawData != null, "Input data buffer was null");
            if (rawData == null || rawData.Length - position < rawsize)
            {
                return default(T);
            }

            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            object retobj;
            try
            {
                Marshal.Copy(rawData, position, buffer, rawsize);
                retobj = Marshal.PtrToStructure(buffer, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            return (T)retobj;
        }

        /// <summary>
        /// Seriale the incoming struct/class to a raw byte stream
        /// </summary>
        /// <param name="anything">Thing to send to serializer</param>
        /// <returns>Raw byte stream for input</returns>
        public static byte[] RawSerialize(object anything)
        {
            int rawSize = Marshal.SizeOf(anything);
            IntPtr buffer = Marshal.AllocHGlobal(rawSize);
            // false because the fresh buffer holds no earlier structure whose contents would need
            // to be released.
            Marshal.StructureToPtr(anything, buffer, false);
            byte[] rawDatas = new byte[rawSize];
            Marshal.Copy(buffer, rawDatas, 0, rawSize);
            Marshal.FreeHGlobal(buffer);
            return rawDatas;
        }
    }
}
