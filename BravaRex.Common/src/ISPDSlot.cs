/*
 * Read-only view of one memory slot's SPD data: module and DRAM identity, manufacture date, size,
 * minimum frequency, DRAM type and the XMP profile names.
 */
using System;
using System.Collections.Generic;

namespace BravaRex.Common
{
    public interface ISPDSlot
    {
        SpdVersion SpdVersion
        {
            get;
        }

        string DRAMTypeName
        {
            get;
        }

        /// <summary>
        /// Alongside the DRAMTypeName string, the type is also given as the DRAMType enum.
        /// </summary>
        BravaRex.Common.DRAMType DRAMType
        {
            get;
        }

        double SizeGb
        {
            get;
        }

        int MinFrequency
        {
            get;
        }

        string ModuleManufacturer
        {
            get;
        }

        int WeekManufactured
        {
            get;
        }

        int YearManufactured
        {
            get;
        }

        string SerialNumber
        {
            get;
        }

        string PartNumber
        {
            get;
        }

        string DRAMManufacturer
        {
            get;
        }

        string DRAMStepping
        {
            get;
        }

        /// <summary>
        /// This is a method rather than a property, and it returns the XMP names keyed by a uint.
        /// </summary>
        Dictionary<uint, string> GetXmpNames();

        byte Index
        {
            get;
        }
    }
}
