/*
 * Prints whether an update is available, using an HTTP client whose base address is the first
 * argument, and whether this machine is virtual.
 */
#:project ../src/Program.csproj
#:property PublishAot=false
using GARLELIN.Passport.Service;
using Microsoft.Extensions.DependencyInjection;

var services = new ServiceCollection();
services.AddHttpClient("GARLELIN_Passport", c => c.BaseAddress = new Uri(args[0]));
var updateCheck = new UpdateCheck(services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>());
Console.WriteLine($"Update available: {await updateCheck.IsUpdateAvailable()}");
Console.WriteLine($"Virtual machine: {new VirtualDetector().IsVirtualMachine()}");
