// Stand-in for the update server: GET /passport_update.php answers {"version":"V"}, V from --version.
#:sdk Microsoft.NET.Sdk.Web
#:property PublishAot=false
var app = WebApplication.Create(args);
app.MapGet("/passport_update.php", () => new { version = app.Configuration["version"] });
app.Run();
