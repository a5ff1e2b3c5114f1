namespace BravaRex.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Values and capabilities of a single tuning control
    /// </summary>
    public class TuningControlData
    {
        /// <summary>
        /// Gets or sets the identifier of the control
        /// </summary>
        public uint ControlId { get; set; }

        /// <summary>
        /// Gets or sets the active config value
        /// </summary>
        public decimal Active { get; set; }

        /// <summary>
        /// Gets or sets the default value of the control
        /// </summary>
        public decimal Default { get; set; }

        /// <summary>
        /// Gets or sets the value the control would be at boot
        /// </summary>
        public decimal AtBoot { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the control needs a reboot to change
        /// </summary>
        public bool RebootRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the control can be set
        /// </summary>
        public bool Settable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the control supports dynamic mode
        /// </summary>
        public bool SupportsDynamicMode { get; set; }

        /// <summary>
        /// Gets or sets a value containing the list of supported values for this control on this platform
        /// </summary>
        public IEnumerable<decimal> SupportedValues { get; set; }

        /// <summary>
        /// Get or sets a value indicating whether this control is for the favored core frequency point
        /// </summary>
        public bool IsFavoredCore { get; set; }
    }
}
