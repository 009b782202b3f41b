// The start: dotnet run --project stubs/Device [-- --backend URL --device ID --lat LAT --lng LNG --data DIR --open LINK --share TEXT]
// Reads commands from standard input, one a line, and prints the screen after each.
using System;
using System.Globalization;
using Device;

var settings = new PhoneSettings();
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--backend": settings.BackendUrl = args[i + 1]; break;
        case "--device": settings.DeviceId = args[i + 1]; break;
        case "--lat": settings.Latitude = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
        case "--lng": settings.Longitude = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
        case "--data": settings.DataDir = args[i + 1]; break;
        case "--open": settings.Open = args[i + 1]; break;
        case "--share": settings.Share = args[i + 1]; break;
    }
}
Console.OutputEncoding = System.Text.Encoding.UTF8;
var phone = new Phone(settings);
Console.Write(phone.Start());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit") break;
    Console.WriteLine("$ " + line);
    Console.Write(phone.Run(line));
}
