/*
 * Tests the virtual machine detector, WMI queries, the hash helpers and error formatting against
 * the WMI stub. Each WMI test writes a fresh temporary folder holding Win32_ComputerSystem.json
 * and points the process-wide WMI_ROOT at it. Because of that shared variable, the assembly
 * attribute turns off parallel test runs.
 */
using GARLELIN.Passport.Service;
using GARLELIN.Passport.Service.Utility;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARLELIN.Passport.Tests;
public class ServiceTests
{
    private static void Wmi(string json)
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(root, "Win32_ComputerSystem.json"), json);
        Environment.SetEnvironmentVariable("WMI_ROOT", root);
    }
    /// <summary>
    /// The first case expects true although only the second instance has a Manufacturer, and it is
    /// written in upper case.
    /// </summary>
    [Theory]
    [InlineData("""[{"Model":"x"},{"Manufacturer":"VMWARE, Inc."}]""", true)]
    [InlineData("""[{"Manufacturer":"Dell Inc."}]""", false)]
    public void VirtualDetectorMatchesManufacturer(string json, bool expected)
    {
        Wmi(json);
        Assert.Equal(expected, new VirtualDetector().IsVirtualMachine());
    }
    [Fact]
    public void WmiQueryReadsInstances()
    {
        Wmi("""[{"Name":"a","Model":"m"},{"Name":"b"}]""");
        var all = WmiQuery.Query("SELECT * FROM Win32_ComputerSystem").Cast<Dictionary<string, object>>().ToArray();
        Assert.Equal(["a", "b"], all.Select(d => d["Name"]));
        Assert.Empty(WmiQuery.Query("SELECT * FROM Win32_BIOS"));
        Assert.Equal("m", WmiQuery.SimpleQuery("Win32_ComputerSystem", "Model"));
        // Domain is absent from the stub's instance, so SimpleQuery is expected to give null
        // rather than throw.
        Assert.Null(WmiQuery.SimpleQuery("Win32_ComputerSystem", "Domain"));
    }
    [Fact]
    public void CryptoGivesUppercaseHex()
    {
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Crypto.CreateMD5Hash("abc"));
        Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", Crypto.CreateSHA256Hash("abc"));
    }
    [Fact]
    public void ErrorPutsEachMessageOnItsOwnLine()
    {
        var error = System.Text.Json.JsonSerializer.Deserialize<Api.Model.Error>("""{"errors":["a","b"]}""");
        Assert.Equal("a" + Environment.NewLine + "b", error.ToString());
    }
}
