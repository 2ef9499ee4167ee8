/*
 * Reads WMI data: Query runs a query on local root\cimv2 and returns each result as a
 * name-to-value dictionary; SimpleQuery reads one property from a class's first instance.
 */
using System.Management;

namespace GARLELIN.Passport.Service.Utility;
public static class WmiQuery
{
    public static IEnumerable<object> Query(string query)
    {
        using var searcher = new ManagementObjectSearcher(new ManagementScope(@"\\.\root\cimv2"), new ObjectQuery(query));
        var items = new List<object>();
        using var results = searcher.Get();
        foreach (var entity in results)
        {
            var properties = new Dictionary<string, Object>();
            foreach (var property in entity.Properties)
            {
                properties[property.Name] = property.Value;
            }
            items.Add(properties);
        }
        // Results are copied out before the searcher is disposed, so callers can enumerate after
        // return.
        return items.ToArray();
    }
    public static string SimpleQuery(string wmiClass, string wmiProperty)
    {
        using var mc = new ManagementClass(wmiClass);

        using (var collection = mc.GetInstances())
        {
            foreach (var instance in collection)
            {
                if (instance is null) { continue; }
                // Only the first non-null instance is read; an absent value gives null.
                return instance[wmiProperty]?.ToString();
            }
            return null;
        }
    }
}
