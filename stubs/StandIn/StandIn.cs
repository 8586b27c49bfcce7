// Stand-in for two servers that cannot be had here: the e-signature REST API (see Esignature.cs)
// and the internal Renvifen system (see Renvifen.cs). It is not either real service: it serves
// only the calls that this project makes, over HTTPS on localhost, from the users and accounts
// in standin.json, and keeps tokens and envelopes in memory.
namespace Stubs
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text.Json;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.DependencyInjection;

    public record StandInUser(string Email, string Password, string UserName, string UserId, string[] Accounts, string DefaultAccount);

    public record StandInAccount(string Id, string Name);

    public record StandingToken(string Token, string Email);

    public record RenvifenUser(string UserName, string Password);

    public record StandInSettings(int Port, string CertificateFolder, string IntegratorKey, StandingToken StandingToken,
        StandInAccount[] Accounts, StandInUser[] Users, RenvifenUser Renvifen);

    public record StoredEnvelope(string EnvelopeId, string AccountId, string SenderEmail, string Definition, IReadOnlyDictionary<string, byte[]> Documents);

    public class StandInStore
    {
        public StandInStore(StandInSettings settings)
        {
            Settings = settings;
            Tokens[settings.StandingToken.Token] = settings.Users.Single(u => u.Email == settings.StandingToken.Email);
        }

        public StandInSettings Settings { get; }

        public ConcurrentDictionary<string, StandInUser> Tokens { get; } = new ConcurrentDictionary<string, StandInUser>();

        public ConcurrentDictionary<string, StoredEnvelope> Envelopes { get; } = new ConcurrentDictionary<string, StoredEnvelope>();

        public ConcurrentDictionary<string, string> RenvifenTokens { get; } = new ConcurrentDictionary<string, string>();
    }

    public static class StandIn
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            var settings = JsonSerializer.Deserialize<StandInSettings>(
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "standin.json")));
            var certificate = Certificate(settings.CertificateFolder);

            var builder = WebApplication.CreateBuilder(args);
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(settings.Port, listen => listen.UseHttps(certificate)));
            builder.Services.AddSingleton(new StandInStore(settings));

            var app = builder.Build();
            Esignature.Map(app);
            Renvifen.Map(app);
            return app;
        }

        internal static async Task Send(HttpContext context, int status, object body, JsonSerializerOptions options = null)
        {
            byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(body, options);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            await context.Response.Body.WriteAsync(bytes);
        }

        internal static string BearerToken(HttpRequest request)
        {
            string header = request.Headers.Authorization.ToString();
            return header.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7) : "";
        }

        /// <summary>
        /// A self-signed certificate for localhost, kept in the folder as localhost.pem and
        /// localhost.key and made anew when missing or about to expire. The callers trust it by
        /// having the folder in SSL_CERT_DIR.
        /// </summary>
        private static X509Certificate2 Certificate(string folder)
        {
            string certificatePath = Path.Combine(folder, "localhost.pem");
            string keyPath = Path.Combine(folder, "localhost.key");
            if (File.Exists(certificatePath) && File.Exists(keyPath))
            {
                var existing = X509Certificate2.CreateFromPemFile(certificatePath, keyPath);
                if (existing.NotAfter > DateTime.Now.AddDays(1))
                    return existing;
            }

            Directory.CreateDirectory(folder);
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            names.AddIpAddress(IPAddress.IPv6Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using var created = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            File.WriteAllText(keyPath, key.ExportPkcs8PrivateKeyPem());
            File.WriteAllText(certificatePath, created.ExportCertificatePem());
            return X509Certificate2.CreateFromPemFile(certificatePath, keyPath);
        }
    }
}
