// Stand-in for the company's API server, which can't be had here: sign-in, push token, alive
// report and files, under the base path of Settings.API_URL. It serves https with the
// self-signed localhost certificate beside it, reads its users from users.json, keeps them in
// memory and prints each request with its answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class ApiServer
{
    public record Usuario
    {
        public int Usuarioid { get; set; }
        public string ChaveMobile { get; set; }
        public string Cpf { get; set; }
        public string Senha { get; set; }
        public string tokenPush { get; set; }
        public string plataformaToken { get; set; }
        public int AliveReports { get; set; }
    }

    public static List<Usuario> Usuarios { get; private set; }
    public static List<string> Log { get; } = new List<string>();

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "https://localhost:5443").WaitForShutdown();
    }

    public static WebApplication Start(string url)
    {
        var dir = AppContext.BaseDirectory;
        Usuarios = JsonSerializer.Deserialize<List<Usuario>>(File.ReadAllText(Path.Combine(dir, "users.json")));

        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls(url).ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https =>
            https.ServerCertificate = X509Certificate2.CreateFromPemFile(Path.Combine(dir, "localhost.pem"))));
        var app = builder.Build();

        app.Use(async (context, next) =>
        {
            await next();
            var line = $"{context.Request.Method} {context.Request.Path} -> {context.Response.StatusCode}";
            Console.WriteLine(line);
            lock (Log)
                Log.Add(line);
        });
        app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(dir, "files")), RequestPath = "/demoapi/files" });

        var api = app.MapGroup("/demoapi");
        api.MapPost("/Login", (Usuario dados) =>
        {
            var usuario = Usuarios.FirstOrDefault(u => u.ChaveMobile != null && u.Usuarioid == dados.Usuarioid && u.ChaveMobile == dados.ChaveMobile);
            if (usuario == null)
            {
                usuario = Usuarios.FirstOrDefault(u => u.Cpf == dados.Cpf && u.Senha == dados.Senha);
                if (usuario == null)
                    return Results.Text("CPF ou senha incorretos", statusCode: 401);
                usuario.ChaveMobile = Guid.NewGuid().ToString("N");
            }
            return Results.Ok(usuario with { Senha = null });
        });
        Usuario PorChave(Usuario dados) => Usuarios.FirstOrDefault(u => u.ChaveMobile != null && u.ChaveMobile == dados.ChaveMobile);
        api.MapPost("/Token", (Usuario dados) =>
        {
            var usuario = PorChave(dados);
            if (usuario == null)
                return Results.Text("Chave desconhecida", statusCode: 401);
            usuario.tokenPush = dados.tokenPush;
            usuario.plataformaToken = dados.plataformaToken;
            return Results.Ok();
        });
        api.MapPost("/Alive", (Usuario dados) =>
        {
            var usuario = PorChave(dados);
            if (usuario == null)
                return Results.Text("Chave desconhecida", statusCode: 401);
            usuario.AliveReports++;
            return Results.Ok();
        });

        app.Start();
        return app;
    }
}
