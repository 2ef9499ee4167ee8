// Stand-in for the Windows registry off Windows, read-only: HKEY_CURRENT_USER is the folder
// $REGISTRY_ROOT/HKEY_CURRENT_USER, a subkey is a subfolder and a value is a file holding its text.
namespace Microsoft.Win32;
public static class Registry { public static RegistryKey CurrentUser => new(Path.Combine(Environment.GetEnvironmentVariable("REGISTRY_ROOT") ?? "", "HKEY_CURRENT_USER")); }
public class RegistryKey(string path) : IDisposable
{
    public void Dispose() { }
    public RegistryKey OpenSubKey(string name) { var p = Path.Combine(path, name.Replace('\\', '/')); return Directory.Exists(p) ? new(p) : null; }
    public object GetValue(string name) { var p = Path.Combine(path, name); return File.Exists(p) ? File.ReadAllText(p).TrimEnd('\n') : null; }
}
