// The backend replacement's start: serves the company's PHP paths on this machine.
// Usage: dotnet run --project stubs/Server [URL]   (default http://127.0.0.1:5080)
using Backend;

string url = args.Length > 0 ? args[0] : (Environment.GetEnvironmentVariable("CYVIMEX_BACKEND") ?? "http://127.0.0.1:5080");
var app = BackendApp.Build(url);
app.Run();
