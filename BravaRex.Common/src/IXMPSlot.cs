using System;
using System.Collections.Generic;
using System.Linq;

namespace BravaRex.Common
{
    public interface IXMPSlot
    {
        IEnumerable<double> SupportedCLValues
        {
            get;
        }

        DRAMType DRAMType
        {
            get;
        }

        /// <summary>
        /// Enumerate over the set XMP profiles from the current set of memory read from SPD.
        /// You can uses obj.IsAssigned and not worry about not-set XMP profiles in the response.
        /// </summary>
        /// <remarks>
        /// The enumeration order represents … whatever received in SPD → the value from IPF,
        /// or potentially offset slightly if we desire to place a custom default first in the list.
        /// </remarks>
        IEnumerable<IXmpProfile> XmpProfiles
        {
            get;
        }

        /// <summary>
        /// A byte from 0 to 255, the same type as ISPDSlot.Index.
        /// </summary>
        byte Index
        {
            get;
        }

        /// <summary>
        /// An int, the same type as the xmpRevision parameter of
        /// IXmpProfile.IsControlSupportedByXMPRevision, so this value can be passed straight
        /// through.
        /// </summary>
        int XMPRevision
        {
            get;
        }
    }
}
