namespace Backend.Tests
{
    using System;
    using System.Text.Json.Nodes;
    using EnvelopeCreatorProject;
    using EnvelopeCreatorProject.Models;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Logging.Abstractions;
    using Stubs;
    using Xunit;

    /// <summary>
    /// Runs the stand-in for the e-signature API and Renvifen on localhost:5443 for the whole run.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        public const string EnvironmentURL = "localhost:5443";

        private readonly WebApplication _standIn;

        public StandInFixture()
        {
            // The command-line style argument raises the default log level to Warning, which keeps
            // routine request logging out of test output.
            _standIn = StandIn.Build(new[] { "--Logging:LogLevel:Default=Warning" });
            _standIn.Start();
            Store = _standIn.Services.GetRequiredService<StandInStore>();
        }

        public StandInStore Store { get; }

        /// <summary>
        /// Each call builds a fresh handler, so ErrorMessage never carries over between tests; the
        /// integrator key is read from the app's own settings.
        /// </summary>
        public DocusignTokenHandler TokenHandler()
            => new DocusignTokenHandler(Store.Settings.IntegratorKey, "v2", NullLogger<DocusignTokenHandler>.Instance);

        public string Token(string email, string password)
            => TokenHandler().getDocusignOauth2Token(email, password, EnvironmentURL);

        /// <summary>
        /// A response without envelopeId makes the ToString call fail before any lookup happens.
        /// </summary>
        public StoredEnvelope Stored(string envelopeResponse)
            => Store.Envelopes[JsonNode.Parse(envelopeResponse)["envelopeId"].ToString()];

        public void Dispose()
            => _standIn.StopAsync().GetAwaiter().GetResult();
    }

    /// <summary>
    /// Test classes join this fixture by naming this same string in their Collection attribute.
    /// </summary>
    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
