/*
 * Holds error messages; ToString joins them, one per line.
 */
namespace GARLELIN.Passport.Api.Model;
public record Error { public string[] errors { get; set; } public override string ToString() { return String.Join(Environment.NewLine, errors); } }
