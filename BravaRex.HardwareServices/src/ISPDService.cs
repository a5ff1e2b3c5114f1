/*
 * Lists memory module slots and their XMP profiles and writes XMP profile bytes to a slot.
 */
using BravaRex.Common;
using System.Collections.Generic;

namespace BravaRex.HardwareServices
{
    public interface ISPDService
    {
        void Initialize();
        IEnumerable<ISPDSlot> Slots
        {
            get;
        }

        IEnumerable<IXMPSlot> XmpSlots
        {
            get;
        }

        /// <summary>
        /// Takes a slot index, a profile index and the bytes to write, and returns a bool.
        /// </summary>
        bool WriteXmp(uint slotIndex, uint profileIndex, IEnumerable<byte> bytes);
    }
}
