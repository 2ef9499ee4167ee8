/*
 * Compares the app version stored in the current user's registry with one fetched over HTTP,
 * reporting an update when they differ; without a stored version, no request is made.
 */
using System.Net.Http.Json;
using GARLELIN.Passport.Api.Model;
using GARLELIN.Passport.Service.Utility;
using Microsoft.Win32;

namespace GARLELIN.Passport.Service;
public class UpdateCheck
{
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Uses the named client, so the relative request path depends on the base address configured
    /// for that name.
    /// </summary>
    public UpdateCheck(IHttpClientFactory httpFactory) { _httpClient = httpFactory.CreateClient("GARLELIN_Passport"); }
    public async Task<bool> IsUpdateAvailable()
    {
        using var key = Registry.CurrentUser.OpenSubKey(@"Software\GARLELIN.Passport");
        var version = key?.GetValue("app_version")?.ToString();
        if (version != null)
        {
            var updateVersion = await GetUpdateVersion().ConfigureAwait(false);
            if (updateVersion != null)
            {
                // Exact string comparison: any difference, even an older or differently formatted
                // server version, counts as an update.
                if (updateVersion.version != version) { return true; }
            }
        }
        return false;
    }
    private async Task<Api.Model.Version> GetUpdateVersion()
    {
        using var result = await _httpClient.GetAsync("/passport_update.php").ConfigureAwait(false);
        if (!result.IsSuccessStatusCode) { return null; }

        var body = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
        if (string.IsNullOrEmpty(body)) { return null; }

        return System.Text.Json.JsonSerializer.Deserialize<Api.Model.Version>(body);
    }
}
