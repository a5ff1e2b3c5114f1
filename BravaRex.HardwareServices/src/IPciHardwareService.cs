/*
 * Reads and writes PCI registers chosen by PciAddress rather than by raw address.
 */
namespace BravaRex.HardwareServices
{
    public interface IPciHardwareService
    {
        ulong ReadPciData(PciAddress address);

        uint WritePciData(PciAddress address, ulong value);
    }
}
