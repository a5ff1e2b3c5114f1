/*
 * WCF service contract for sending device I/O control codes to a driver and checking its handle.
 */
using System;
using System.ServiceModel;

namespace BravaRex.Common
{
    [ServiceContract]
    public interface IDriverWrapper
    {
        [OperationContract]
        long DeviceIoControl(
            uint function,
            byte[] inputBuffer,
            uint inputBufferLength,
            ref byte[] outBuffer,
            uint outBufferLength,
            ref uint bytesReturned,
            IntPtr overlapped);

        /// <summary>
        /// OperationContract sits on the getter because WCF exposes only methods as operations.
        /// </summary>
        bool IsValid
        {
            [OperationContract]
            get;
        }

        [OperationContract]
        bool IsDriverHandleValid();
    }
}
