using System;
using System.Linq;

namespace BravaRex.Common
{
    /// <summary>
    /// Every control value travels as a decimal, including on/off controls such as
    /// DoubleRefreshEnabled. When TryGetValue returns false, the out value is undefined: do not use
    /// it, even when it reads as zero. SetValue returns false both when the control is not in the
    /// UEFI configuration and when the write fails, so a false result does not say which.
    /// IsProposedValueValid answers one way only. False means the value can never be accepted; true
    /// means it might be, and a later Apply can still refuse it. Its result depends on the
    /// frequency passed in, so give it the profile's current frequency, for example the one read
    /// through TryGetValue with XmpControls.Frequency. Before setting a control, check
    /// IsControlSupportedByXMPRevision with the owning slot's XMPRevision. Then check
    /// IsProposedValueValid, call SetValue, and finish with WriteXMPProfile. WriteXMPProfile is the
    /// step that writes to the CPU, and its bool reports whether that was stored.
    /// </summary>
    public interface IXmpProfile
    {
        /// <summary>
        /// A uint, the same key type that ISPDSlot.GetXmpNames uses for profile names.
        /// </summary>
        uint Index
        {
            get;
        }

        string Name
        {
            get;
        }

        /// <summary>
        /// A uint here, while IXMPSlot.Index and ISPDSlot.Index are bytes. Convert before matching
        /// a profile to its slot.
        /// </summary>
        uint Slot
        {
            get;
        }

        /// <summary>
        /// Try to get a named value from an XMP profile.
        /// </summary>
        /// <param name="valueType">
        /// <para>The type of XMP value to get</para>
        /// Frequency = ControlIdHelper.XmpControls.Frequency
        /// Cas = ControlIdHelper.XmpControls.Cas
        /// Trcd = ControlIdHelper.XmpControls.Trcd
        /// Trp = ControlIdHelper.XmpControls.Trp
        /// Tras = ControlIdHelper.XmpControls.Tras
        /// Trc = ControlIdHelper.XmpControls.Trc
        /// Command rate = ControlIdHelper.XmpControls.CommandRate
        /// Tfaw = ControlIdHelper.XmpControls.Tfaw
        /// Vmain = ControlIdHelper.XmpControls.Vmain
        /// Voltage vSA = ControlIdHelper.XmpControls.VoltageVsa
        /// Voltage vIO = ControlIdHelper.XmpControls.VoltageVio
        /// Trfc = ControlIdHelper.XmpControls.Trfc
        /// Trefi = ControlIdHelper.XmpControls.Trefi
        /// TrefiDdr5 = ControlIdHelper.XmpControls.TrefiDdr5
        /// Trfm = ControlIdHelper.XmpControls.Trfm
        /// Trrds1 = ControlIdHelper.XmpControls.Trrds1
        /// Trrds2 = ControlIdHelper.XmpControls.Trrds2
        /// Trrds3 = ControlIdHelper.XmpControls.Trrds3
        /// Trrds4 = ControlIdHelper.XmpControls.Trrds4
        /// Trrds5 = ControlIdHelper.XmpControls.Trrds5
        /// Trrde1 = ControlIdHelper.XmpControls.Trrde1
        /// Trrde2 = ControlIdHelper.XmpControls.Trrde2
        /// Trrde3 = ControlIdHelper.XmpControls.Trrde3
        /// Trrde4 = ControlIdHelper.XmpControls.Trrde4
        /// Trrde5 = ControlIdHelper.XmpControls.Trrde5
        /// Trrddlr1 = ControlIdHelper.XmpControls.Trrddlr1
        /// Trrddlr2 = ControlIdHelper.XmpControls.Trrddlr2
        /// Trrddlr3 = ControlIdHelper.XmpControls.Trrddlr3
        /// Trrddlr4 = ControlIdHelper.XmpControls.Trrddlr4
        /// Trrddlr5 = ControlIdHelper.XmpControls.Trrddlr5
        /// Trwrds1 = ControlIdHelper.XmpControls.Trwrds1
        /// Trwrds2 = ControlIdHelper.XmpControls.Trwrds2
        /// Trwrds3 = ControlIdHelper.XmpControls.Trwrds3
        /// Trwrds4 = ControlIdHelper.XmpControls.Trwrds4
        /// Trwrds5 = ControlIdHelper.XmpControls.Trwrds5
        /// Trwrde1 = ControlIdHelper.XmpControls.Trwrde1
        /// Trwrde2 = ControlIdHelper.XmpControls.Trwrde2
        /// Trwrde3 = ControlIdHelper.XmpControls.Trwrde3
        /// Trwrde4 = ControlIdHelper.XmpControls.Trwrde4
        /// Trwrde5 = ControlIdHelper.XmpControls.Trwrde5
        /// Trwrddlr1 = ControlIdHelper.XmpControls.Trwrddlr1
        /// Trwrddlr2 = ControlIdHelper.XmpControls.Trwrddlr2
        /// Trwrddlr3 = ControlIdHelper.XmpControls.Trwrddlr3
        /// Trwrddlr4 = ControlIdHelper.XmpControls.Trwrddlr4
        /// Trwrddlr5 = ControlIdHelper.XmpControls.Trwrddlr5
        /// TrwrssG = ControlIdHelper.XmpControls.TrwrssG
        /// TrwrsdG = ControlIdHelper.XmpControls.TrwrsdG
        /// TrwrsdrG = ControlIdHelper.XmpControls.TrwrsdrG
        /// TrwrdrG = ControlIdHelper.XmpControls.TrwrdrG
        /// TrwrddrG = ControlIdHelper.XmpControls.TrwrddrG
        /// TrwrdsG = ControlIdHelper.XmpControls.TrwrdsG
        /// Trdwds1 = ControlIdHelper.XmpControls.Trdwds1
        /// Trdwds2 = ControlIdHelper.XmpControls.Trdwds2
        /// Trdwds3 = ControlIdHelper.XmpControls.Trdwds3
        /// Trdwds4 = ControlIdHelper.XmpControls.Trdwds4
        /// Trdwds5 = ControlIdHelper.XmpControls.Trdwds5
        /// Trdwde1 = ControlIdHelper.XmpControls.Trdwde1
        /// Trdwde2 = ControlIdHelper.XmpControls.Trdwde2
        /// Trdwde3 = ControlIdHelper.XmpControls.Trdwde3
        /// Trdwde4 = ControlIdHelper.XmpControls.Trdwde4
        /// Trdwde5 = ControlIdHelper.XmpControls.Trdwde5
        /// Trdwddlr1 = ControlIdHelper.XmpControls.Trdwddlr1
        /// Trdwddlr2 = ControlIdHelper.XmpControls.Trdwddlr2
        /// Trdwddlr3 = ControlIdHelper.XmpControls.Trdwddlr3
        /// Trdwddlr4 = ControlIdHelper.XmpControls.Trdwddlr4
        /// Trdwddlr5 = ControlIdHelper.XmpControls.Trdwddlr5
        /// TrdwssG = ControlIdHelper.XmpControls.TrdwssG
        /// TrdwsdG = ControlIdHelper.XmpControls.TrdwsdG
        /// TrdwsdrG = ControlIdHelper.XmpControls.TrdwsdrG
        /// TrdwdrG = ControlIdHelper.XmpControls.TrdwdrG
        /// TrdwdsG = ControlIdHelper.XmpControls.TrdwdsG
        /// TrdwddrG = ControlIdHelper.XmpControls.TrdwddrG
        /// Trdrds1 = ControlIdHelper.XmpControls.Trdrds1
        /// Trdrds2 = ControlIdHelper.XmpControls.Trdrds2
        /// Trdrds3 = ControlIdHelper.XmpControls.Trdrds3
        /// Trdrds4 = ControlIdHelper.XmpControls.Trdrds4
        /// Trdrds5 = ControlIdHelper.XmpControls.Trdrds5
        /// Trdrde1 = ControlIdHelper.XmpControls.Trdrde1
        /// Trdrde2 = ControlIdHelper.XmpControls.Trdrde2
        /// Trdrde3 = ControlIdHelper.XmpControls.Trdrde3
        /// Trdrde4 = ControlIdHelper.XmpControls.Trdrde4
        /// Trdrde5 = ControlIdHelper.XmpControls.Trdrde5
        /// Trdrddlr1 = ControlIdHelper.XmpControls.Trdrddlr1
        /// Trdrddlr2 = ControlIdHelper.XmpControls.Trdrddlr2
        /// Trdrddlr3 = ControlIdHelper.XmpControls.Trdrddlr3
        /// Trdrddlr4 = ControlIdHelper.XmpControls.Trdrddlr4
        /// Trdrddlr5 = ControlIdHelper.XmpControls.Trdrddlr5
        /// TrdrssG = ControlIdHelper.XmpControls.TrdrssG
        /// TrdrsdG = ControlIdHelper.XmpControls.TrdrsdG
        /// TrdrsdrG = ControlIdHelper.XmpControls.TrdrsdrG
        /// TrdrdrG = ControlIdHelper.XmpControls.TrdrdrG
        /// TrdrdsG = ControlIdHelper.XmpControls.TrdrdsG
        /// TrdrddrG = ControlIdHelper.XmpControls.TrdrddrG
        /// MCHREFRESH = ControlIdHelper.XmpControls.MCHREFRESH
        /// APD = ControlIdHelper.XmpControls.APD
        /// PD = ControlIdHelper.XmpControls.PD
        /// BGF = ControlIdHelper.XmpControls.BGF
        /// Double Refresh Enabled = ControlIdHelper.XmpControls.DoubleRefreshEnabled
        /// SBR = ControlIdHelper.XmpControls.Sbr
        /// SR = ControlIdHelper.XmpControls.Sr
        /// SR SRE = ControlIdHelper.XmpControls.SrSre
        /// SR ASR = ControlIdHelper.XmpControls.SrAsr
        /// SR ETR ENABLE = ControlIdHelper.XmpControls.SrEtrEnable
        /// CMD CLK Pulsing = ControlIdHelper.XmpControls.CmdClkPulsing
        /// CS SIGNAL GRP MODE = ControlIdHelper.XmpControls.CsSignalGrpMode
        /// SAGVField = ControlIdHelper.XmpControls.SagvField
        ///</param>
        /// <param name="value">
        /// The value for the specified control type, or an undefined value if the function returns false.
        /// </param>
        /// <returns>
        /// Returns true if the result is defined, false if not.
        /// </returns>
        bool TryGetValue(ControlIdHelper.XmpControls valueType, out decimal value);

        /// <summary>
        /// Assign a value to an XMP name in this profile.
        /// </summary>
        /// <param name="valueType">
        /// The edit control to get/set.
        /// </param>
        /// <param name="value">
        /// The value to assign.
        /// </param>
        /// <returns>
        /// True if the edit control exists in the UEFI configuration. False, if any errors
        /// trying to set the value or if the value isn't in an XMP block.
        /// </returns>
        bool SetValue(ControlIdHelper.XmpControls valueType, decimal value);

        /// <summary>
        /// Check for validity constraints and return a true response if the value is valid. If changing the XMP value doesn't change the rule
        /// evaluation, this should return true but the value won't necessarily get accepted on subsequent Apply steps.
        /// </summary>
        /// <remarks>
        /// Mathematically, this method determines whether one could scale frequency down to a viable ratio and increase the voltage level and
        /// be fine with the proposal. Hence why we include the frequency as a parameter here.
        /// </remarks>
        /// <param name="valueType">
        /// The xmp control to evaluate validity against
        /// </param>
        /// <param name="value">
        /// The proposed value change.
        /// </param>
        /// <param name="frequency">
        /// The xmp profile frequency
        /// </param>
        /// <returns>
        /// True if the value could feasibly be set. False if it definitely cannot be.
        /// </returns>
        bool IsProposedValueValid(ControlIdHelper.XmpControls valueType, decimal value, decimal frequency);

        /// <summary>
        /// Write these XMP settings to the CPU.
        /// </summary>
        /// <returns>
        /// True if the settings were successfully stored, false if not.
        /// </returns>
        bool WriteXMPProfile();

        /// <summary>
        /// Return true if the specified XMP revision has a mapping for the named control. False if not.
        /// </summary>
        bool IsControlSupportedByXMPRevision(int xmpRevision, ControlIdHelper.XmpControls xmpControl);
    }
}
