/*
 * Wraps a single version string, which ToString returns unchanged.
 */
namespace GARLELIN.Passport.Api.Model;
public record Version { public string version { get; set; } public override string ToString() { return version; } }
