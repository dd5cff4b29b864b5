// Stand-in for JaldeNo's remote server, on this machine only:
// - POST /Destek88, /Destek88Mobil, /SyrivikMobil: runs the body (SQL) on the MariaDB that veritabani.sh starts and
//   answers rows joined by '\n', columns by '|', NULL as empty, DATETIME as yyyy-MM-dd HH:mm:ss; a statement with no
//   result set answers the rows it changed;
// - GET /mobil/AnaokuluSoruGorsel/<no>.jpg and /mobil/AnaokuluSoruSes/<no>.gif: blank placeholders from medya/;
// - on port 9587, the SMS operators' API: POST /sms/create with Basic auth checked against smsoperatorleri; each
//   message is kept and printed, and GET /sms lists them ("number|text" a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.FileProviders;
using MySqlConnector;

var port = Environment.GetEnvironmentVariable("SUNUCU_PORT") ?? "8088";
var baglanti = Environment.GetEnvironmentVariable("SELLARA_DB")
    ?? "Server=127.0.0.1;Port=3307;User ID=sellara;Password=sellara;Database=sellara";
baglanti += ";UseAffectedRows=true;AllowZeroDateTime=true;CharacterSet=utf8mb4";

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
builder.Logging.ClearProviders();
builder.WebHost.UseUrls("http://127.0.0.1:" + port, "http://127.0.0.1:9587");
var app = builder.Build();
var mesajlar = new List<string>();

async Task<string> Calistir(string sql)
{
    await using var db = new MySqlConnection(baglanti);
    await db.OpenAsync();
    await using (var kip = new MySqlCommand("SET SESSION sql_mode=''", db)) await kip.ExecuteNonQueryAsync();
    await using var komut = new MySqlCommand(sql, db);
    await using var okuyucu = await komut.ExecuteReaderAsync();
    if (okuyucu.FieldCount == 0) return okuyucu.RecordsAffected.ToString(CultureInfo.InvariantCulture);
    var satirlar = new List<string>();
    while (await okuyucu.ReadAsync())
    {
        var hucreler = new string[okuyucu.FieldCount];
        for (int i = 0; i < hucreler.Length; i++)
        {
            var d = okuyucu.IsDBNull(i) ? null : okuyucu.GetValue(i);
            hucreler[i] = d switch
            {
                null => "",
                DateTime t => t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                MySqlDateTime t => t.IsValidDateTime ? t.GetDateTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : "0000-00-00 00:00:00",
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                _ => d.ToString(),
            };
        }
        satirlar.Add(string.Join("|", hucreler));
    }
    return string.Join("\n", satirlar);
}

bool Port(HttpContext c, int p) => c.Connection.LocalPort == p;

foreach (var servis in new[] { "Destek88", "Destek88Mobil", "SyrivikMobil" })
{
    app.MapPost("/" + servis, async (HttpContext c) =>
    {
        if (Port(c, 9587)) return Results.NotFound();
        var sql = await new StreamReader(c.Request.Body, Encoding.UTF8).ReadToEndAsync();
        try
        {
            return Results.Text(await Calistir(sql), "text/plain", Encoding.UTF8);
        }
        catch (MySqlException e)
        {
            Console.WriteLine(servis + " SQL hatası: " + e.Message);
            return Results.Text(e.Message, "text/plain", Encoding.UTF8, 500);
        }
    });
}

app.MapPost("/sms/create", async (HttpContext c) =>
{
    if (!Port(c, 9587)) return Results.NotFound();
    var yetki = c.Request.Headers.Authorization.ToString();
    var kimlik = yetki.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(yetki.Substring(6))).Split(':', 2) : new string[0];
    var gecerli = kimlik.Length == 2 && await Calistir("select operator from smsoperatorleri where kullanici='" + kimlik[0].Replace("'", "''")
        + "' and parola='" + kimlik[1].Replace("'", "''") + "'") != "";
    if (!gecerli)
        return Results.Json(new { err = new { status = 401, code = "Unauthorized", message = "Kullanıcı adı veya parola hatalı" } }, statusCode: 401);
    using var json = await JsonDocument.ParseAsync(c.Request.Body);
    var numara = json.RootElement.GetProperty("number").GetInt64();
    var metin = json.RootElement.GetProperty("content").GetString();
    int no;
    lock (mesajlar) { mesajlar.Add(numara + "|" + metin); no = mesajlar.Count; }
    Console.WriteLine("SMS " + numara + ": " + metin);
    return Results.Json(new { data = new { pkgID = no } });
});

app.MapGet("/sms", (HttpContext c) =>
{
    lock (mesajlar) return Port(c, 9587) ? Results.Text(string.Join("\n", mesajlar), "text/plain", Encoding.UTF8) : Results.NotFound();
});

app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "medya")),
    RequestPath = "/mobil",
    ServeUnknownFileTypes = true,
});

Console.WriteLine("Sunucu: http://127.0.0.1:" + port + " (web servis, medya), http://127.0.0.1:9587 (SMS)");
app.Run();
