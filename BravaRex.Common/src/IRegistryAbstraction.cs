using System.Linq;

namespace BravaRex.Common
{
    /// <summary>
    /// Access to registry read operations that may be needed
    /// by many parts of XTU.
    /// </summary>
    public interface IRegistryAbstraction
    {
        /// <summary>
        /// Every member here is a getter. This interface gives no way to write these values back.
        /// </summary>
        string XmlAcpiStub
        {
            get;
        }

        string XmlSmiStub
        {
            get;
        }

        /// <summary>
        /// Despite the Get prefix, this and the two watchdog members are properties, so read them
        /// without parentheses.
        /// </summary>
        bool GetSsdTuningEnable
        {
            get;
        }

        /// <summary>
        /// Overrides the HWBot submission URL in the OC Scanner.
        /// </summary>
        string OverrideHWBOTUrl
        {
            get;
        }

        /// <summary>
        /// Returns true if Midnight Canyon should be present in the
        /// Tuning Client.
        /// </summary>
        bool EnableMidnightCanyon
        {
            get;
        }

        /// <summary>
        /// Gets the OCMailbox watch dog reboot timeout from registry.
        /// </summary>
        uint GetWatchdogRebootTimeOut
        {
            // Both watchdog timeouts are uint, so zero is the lowest value that can come back. No
            // negative value can mean unset.
            get;
        }

        /// <summary>
        /// Gets the OCMailbox watch dog run time timeout from registry.
        /// </summary>
        uint GetWatchdogRuntimeTimeout
        {
            get;
        }

        /// <summary>
        /// Returns true if the watch dog timer is disabled.
        /// </summary>
        bool DisableWatchdogTimer
        {
            get;
        }

        uint UIInterfaceLevelOverride
        {
            get;
        }

        string IpfNullOverride
        {
            get;
        }

        /// <summary>
        /// Read the timeout in milliseconds that Get-IpfVersionInformation should
        /// be executed with when the cmdlet is wrapped by the common Xtu library.
        /// </summary>
        /// <remarks>
        /// On microarchitectures &lt; 12GEN the timeout has to be extended to meet the needs
        /// of the IPF service, which delays execution by 30+ seconds (actually ~50), specifically
        /// during the WinRM init phase.
        /// </remarks>
        bool ShortIpfTimeout
        {
            get;
        }
    }
}
