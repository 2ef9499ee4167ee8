// Stand-in for WMI off Windows: the instances of class C are the objects in the JSON array $WMI_ROOT/C.json,
// and a query gives the properties that it selects. The scope is not read.
using System.Text.Json;
using System.Text.RegularExpressions;

namespace System.Management;
public class ManagementScope { public ManagementScope(string path) { } }
public class ObjectQuery(string query) { public string QueryString => query; }
public class PropertyData(string name, object value) { public string Name => name; public object Value => value; }
public class ManagementBaseObject(List<PropertyData> properties)
{
    public List<PropertyData> Properties => properties;
    /// <summary>
    /// A name the instance lacks gives null in this stub, whereas System.Management throws a
    /// ManagementException.
    /// </summary>
    public object this[string name] => properties.Find(p => p.Name == name)?.Value;
}
public class ManagementObjectCollection : List<ManagementBaseObject>, IDisposable { public void Dispose() { } }
public class ManagementClass(string path) : IDisposable { public void Dispose() { } public ManagementObjectCollection GetInstances() => new ManagementObjectSearcher($"SELECT * FROM {path}").Get(); }
public class ManagementObjectSearcher(string query) : IDisposable
{
    public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) : this(query.QueryString) { }
    public void Dispose() { }
    public ManagementObjectCollection Get()
    {
        var m = Regex.Match(query, @"^SELECT (.+) FROM (\w+)$", RegexOptions.IgnoreCase);
        var selected = m.Groups[1].Value.Split(',', StringSplitOptions.TrimEntries);
        var file = Path.Combine(Environment.GetEnvironmentVariable("WMI_ROOT") ?? "", m.Groups[2].Value + ".json");
        var instances = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>[]>(File.ReadAllText(file)) : [];
        var result = new ManagementObjectCollection();
        result.AddRange(instances.Select(o => new ManagementBaseObject(o.Where(p => selected[0] == "*" || selected.Contains(p.Key)).Select(p => new PropertyData(p.Key, Value(p.Value))).ToList())));
        return result;
    }
    /// <summary>
    /// Numbers always come back as double, and arrays or objects as null, in this stub, unlike WMI,
    /// which gives each property its own CIM type.
    /// </summary>
    private static object Value(JsonElement e) => e.ValueKind switch { JsonValueKind.String => e.GetString(), JsonValueKind.Number => e.GetDouble(), JsonValueKind.True or JsonValueKind.False => e.GetBoolean(), _ => null };
}
