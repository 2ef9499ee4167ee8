/*
 * Decides whether the machine is virtual by matching the Win32_ComputerSystem manufacturer against
 * known vendor names, case-insensitively, returning true on the first substring match.
 */
using System.Management;

namespace GARLELIN.Passport.Service;
public class VirtualDetector
{
    /// <summary>
    /// Entries are lowercased at comparison time, so their casing here does not matter.
    /// </summary>
    private readonly string[] _virtualMachineIdentifiers = ["Microsoft Corporation", "VMware", "VirtualBox", "KVM", "Xen", "Parallels", "QEMU", "oracle corporation"];
    public bool IsVirtualMachine()
    {
        using var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
        using var results = searcher.Get();
        foreach (var o in results)
        {
            var manufacturer = o["Manufacturer"]?.ToString()?.ToLower();
            foreach (var identifier in _virtualMachineIdentifiers)
            {
                if (manufacturer != null && manufacturer.Contains(identifier.ToLower()))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
