namespace Backend.Tests
{
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Text.Json.Nodes;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Xunit;

    [Collection("stand-in")]
    public class SelfServiceTests : IClassFixture<WebApplicationFactory<galvetix.selfservice.Program>>
    {
        private readonly StandInFixture _standIn;
        private readonly HttpClient _client;

        public SelfServiceTests(StandInFixture standIn, WebApplicationFactory<galvetix.selfservice.Program> factory)
        {
            _standIn = standIn;
            _client = factory.CreateClient();
        }

        private Task<HttpResponseMessage> Post(string request)
            => _client.PostAsync("/sign/selfservice", new StringContent(request, Encoding.UTF8, "application/json"));

        /// <summary>
        /// With $$$, single and double braces stay literal JSON and only {{{...}}} is interpolated.
        /// Only the first recipient's SendType varies; the PDF is Base64 text.
        /// </summary>
        private static string Request(string signerSendType) => $$$"""
            {"EnvelopeData":{"MailSubject":"Self service","MailBody":"Please sign.",
              "Documents":[{"ID":1,"FileName":"form.pdf","PDF":"JVBERi0xLjQgZm9ybQ==","Order":1}],
              "Recipients":[{"ID":"1","UserName":"Carla Client","Email":"carla@example.com","RoutingOrder":1,"SendType":"{{{signerSendType}}}"},
                            {"ID":"2","UserName":"Dan Copy","Email":"dan@example.com","RoutingOrder":2,"SendType":"CarbonCopy"}],
              "Tabs":[{"RecipientID":"1","DocumentID":"1","PageNumber":"1","XPosition":"100","YPosition":"100","Type":"SignHere"}]}}
            """;

        [Fact]
        public async Task CreatesTheEnvelopeThatRenvifenHandsOn()
        {
            var response = await Post(Request("Signer"));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var result = JsonNode.Parse(await response.Content.ReadAsStringAsync());
            Assert.Equal(0, (int)result["errorCode"]);
            var stored = _standIn.Stored(result["envelopeResponse"].ToString());
            Assert.Equal("ana.sender@example.com", stored.SenderEmail);
            var recipients = JsonNode.Parse(stored.Definition)["recipients"];
            Assert.Equal("carla@example.com", recipients["signers"][0]["email"].ToString());
            Assert.Equal("dan@example.com", recipients["carbonCopies"][0]["email"].ToString());
        }

        [Fact]
        public async Task AnswersServerErrorWhenRenvifenHasNoEnvelopeData()
        {
            var response = await Post("{}");

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Equal("An error occurred, please try again or contact the administrator.", await response.Content.ReadAsStringAsync());
            Assert.Contains("\"Message\": \"The request holds no envelope data with a document.\"", response.ReasonPhrase);
        }

        [Fact]
        public async Task AnswersServerErrorForARecipientOfNoKnownKind()
        {
            // "Notary" matches no recipient kind. The reason phrase is expected exactly, with
            // nothing after "name:" and "email:".
            var response = await Post(Request("Notary"));

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Equal("Recipient with name: and email: does not have a Recipient Type specified", response.ReasonPhrase);
        }
    }
}
