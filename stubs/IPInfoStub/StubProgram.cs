// Stand-in for the outside IP information service, which cannot be had here. GET /{ip} answers
// {ip, country, region, city, org} from the address ranges in ranges.csv beside it: 404 for an
// address in no range, 400 for text that is no address.
using System.Net;

namespace IPInfoStub;

public class StubProgram
{
    public static void Main(string[] args) => Create(args).Run();

    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.Create(args);
        var ranges = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ranges.csv")).Skip(1).Select(x => x.Split(',')).ToList();
        app.MapGet("/{ip}", (string ip) =>
        {
            if (!IPAddress.TryParse(ip, out _)) return Results.BadRequest();
            var range = ranges.FirstOrDefault(x => Number(x[0]) <= Number(ip) && Number(ip) <= Number(x[1]));
            return range == null ? Results.NotFound() : Results.Ok(new { ip, country = range[2], region = range[3], city = range[4], org = range[5] });
        });
        return app;
    }

    static UInt128 Number(string ip) => IPAddress.Parse(ip).MapToIPv6().GetAddressBytes().Aggregate(UInt128.Zero, (n, b) => n << 8 | b);
}
