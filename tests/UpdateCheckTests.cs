/*
 * Tests UpdateCheck against a fake registry folder and an HTTP handler that returns a fixed status
 * and body. Check stores the installed version as app_version under
 * HKEY_CURRENT_USER/Software/GARLELIN.Passport and points REGISTRY_ROOT at that folder. It then
 * routes the named client's requests to Handler, which counts each call in _requests.
 */
using System.Net;
using System.Text.Json;
using GARLELIN.Passport.Service;
using Microsoft.Extensions.DependencyInjection;

namespace GARLELIN.Passport.Tests;
public class UpdateCheckTests
{
    /// <summary>
    /// xUnit creates a new instance for each test case, so this count starts at zero in every test.
    /// </summary>
    private int _requests;
    private class Handler(Func<HttpResponseMessage> respond) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token) => Task.FromResult(respond());
    }
    private Task<bool> Check(string installed, HttpStatusCode status, string body)
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        var key = Directory.CreateDirectory(Path.Combine(root, "HKEY_CURRENT_USER/Software/GARLELIN.Passport")).FullName;
        // With a null version the key folder stays empty, so the stub reads app_version as null;
        // the registry stub trims the trailing newline.
        if (installed != null) { File.WriteAllText(Path.Combine(key, "app_version"), installed + "\n"); }
        Environment.SetEnvironmentVariable("REGISTRY_ROOT", root);
        var services = new ServiceCollection();
        services.AddHttpClient("GARLELIN_Passport", c => c.BaseAddress = new Uri("http://localhost"))
            .ConfigurePrimaryHttpMessageHandler(() => new Handler(() => { _requests++; return new(status) { Content = new StringContent(body) }; }));
        return new UpdateCheck(services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>()).IsUpdateAvailable();
    }
    [Theory]
    [InlineData("1.1.0", true)]
    [InlineData("1.0.0", false)]
    public async Task ComparesServerVersionWithInstalled(string server, bool expected)
    {
        Assert.Equal(expected, await Check("1.0.0", HttpStatusCode.OK, $$"""{"version":"{{server}}"}"""));
    }
    [Fact]
    public async Task NoInstalledVersionMakesNoRequest()
    {
        Assert.False(await Check(null, HttpStatusCode.OK, """{"version":"1.1.0"}"""));
        Assert.Equal(0, _requests);
    }
    /// <summary>
    /// A failing status, an empty body and a JSON null are each expected to give false rather than
    /// throw.
    /// </summary>
    [Theory]
    [InlineData(HttpStatusCode.InternalServerError, """{"version":"1.1.0"}""")]
    [InlineData(HttpStatusCode.OK, "")]
    [InlineData(HttpStatusCode.OK, "null")]
    public async Task NoServerVersionGivesFalse(HttpStatusCode status, string body)
    {
        Assert.False(await Check("1.0.0", status, body));
    }
    [Fact]
    public Task MalformedJsonThrows() => Assert.ThrowsAsync<JsonException>(() => Check("1.0.0", HttpStatusCode.OK, "{"));
}
