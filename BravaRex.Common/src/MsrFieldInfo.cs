using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravaRex.Common
{
    /// <summary>
    /// Static data table of known MSRs and associated metadata.
    /// </summary>
    public class MsrFieldInfo : FieldInfoBase<MsrFieldInfo>
    {
        /// <summary>
        /// Dummy property to facilitate grammar of using functions as a "builder" funcitons.
        /// </summary>
        public static MsrFieldInfo DescribedAs
        {
            // Each read builds a fresh instance, so every builder chain starts its own entry and
            // never alters one already in the table.
            get
            {
                // Until a setter runs, Address, Length and Offset stay 0, Name stays null and
                // IsRealTime stays false.
                return new MsrFieldInfo();
            }
        }

        #region Properties defining field properties

        public ulong Address { get; private set; } // MSR address for this field.
        public byte Length { get; private set; } // number of bits this field should be.
        public byte Offset { get; private set; } // Location of 0th MSR bit in data word.
        public MsrFieldId Id { get; private set; } // The ID value to match this field information via GenericMsrField.
        public string Name { get; private set; } // Friendly name to show if someone does a GetAttributes
        public bool IsRealTime { get; private set; } // Is this field (if supported) useful for real-time monitoring

        /// <summary>
        /// Each setter returns the same instance so calls can chain; calling one twice keeps the
        /// last value.
        /// </summary>
        public MsrFieldInfo IdIs(MsrFieldId value)
        {
            Id = value;
            return this;
        }

        public MsrFieldInfo AddressIs(ulong value)
        {
            Address = value;
            return this;
        }

        public MsrFieldInfo OffsetIs(byte value)
        {
            Offset = value;
            return this;
        }

        public MsrFieldInfo LengthIs(byte value)
        {
            Length = value;
            return this;
        }

        public MsrFieldInfo NameIs(string value)
        {
            Name = value;
            return this;
        }

        public MsrFieldInfo RealTimeIs(bool value)
        {
            IsRealTime = value;
            return this;
        }
        #endregion


        /// <summary>
        /// The order is significant: index 0 holds TurboRatio1, so index i maps to TurboRatio(i +
        /// 1). For example, index 9 holds TurboRatio10.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Security",
            "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes",
            Justification = "IReadOnlyList<MsrFieldId> is immutable")]
        public static readonly IReadOnlyList<MsrFieldId> TurboRatio = new List<MsrFieldId>()
        {
            MsrFieldId.TurboRatio1,
            MsrFieldId.TurboRatio2,
            MsrFieldId.TurboRatio3,
            MsrFieldId.TurboRatio4,
            MsrFieldId.TurboRatio5,
            MsrFieldId.TurboRatio6,
            MsrFieldId.TurboRatio7,
            MsrFieldId.TurboRatio8,
            MsrFieldId.TurboRatio9,
            MsrFieldId.TurboRatio10
        };

        /// <summary>
        /// This list has eight entries against ten in TurboRatio, so code walking both lists by the
        /// same index must stop at each list's own Count.
        /// </summary>
        public static readonly IReadOnlyList<MsrFieldId> EfficientCoreTurboRatios = new List<MsrFieldId>()
        {
            MsrFieldId.EfficientCoreTurboRatio1,
            MsrFieldId.EfficientCoreTurboRatio2,
            MsrFieldId.EfficientCoreTurboRatio3,
            MsrFieldId.EfficientCoreTurboRatio4,
            MsrFieldId.EfficientCoreTurboRatio5,
            MsrFieldId.EfficientCoreTurboRatio6,
            MsrFieldId.EfficientCoreTurboRatio7,
            MsrFieldId.EfficientCoreTurboRatio8
        };
    }
}
