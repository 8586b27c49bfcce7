// Stand-in for the e-signature REST API (not the real service): the OAuth token and revoke
// calls, login information and envelope creation, as DocusignTokenHandler and the signers of
// EnvelopeCreatorProject call them.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.Json;
    using System.Text.Json.Nodes;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.WebUtilities;
    using Microsoft.Net.Http.Headers;

    internal static class Esignature
    {
        internal static void Map(WebApplication app)
        {
            var api = app.MapGroup("/restapi/v2");
            api.MapPost("/oauth2/token", Token);
            api.MapPost("/oauth2/revoke", Revoke);
            api.MapGet("/login_information", LoginInformation);
            api.MapPost("/accounts/{accountId}/envelopes", CreateEnvelope);
        }

        private static async Task Token(HttpContext context, StandInStore store)
        {
            var form = await context.Request.ReadFormAsync();
            var user = store.Settings.Users.FirstOrDefault(u => u.Email == form["username"] && u.Password == form["password"]);
            if (form["grant_type"] != "password")
                await StandIn.Send(context, 400, OAuthError("unsupported_grant_type", "Only the password grant is served."));
            else if (form["client_id"] != store.Settings.IntegratorKey)
                await StandIn.Send(context, 400, OAuthError("invalid_client", "The integrator key is unknown."));
            else if (user == null)
                await StandIn.Send(context, 400, OAuthError("invalid_grant", "The user name or password is wrong."));
            else
            {
                string token = Guid.NewGuid().ToString("N");
                store.Tokens[token] = user;
                await StandIn.Send(context, 200, new { access_token = token, token_type = "bearer" });
            }
        }

        private static async Task Revoke(HttpContext context, StandInStore store)
        {
            var form = await context.Request.ReadFormAsync();
            if (store.Tokens.TryRemove(form["token"].ToString(), out _))
                context.Response.StatusCode = 200;
            else
                await StandIn.Send(context, 400, OAuthError("invalid_request", "The token is unknown."));
        }

        private static async Task LoginInformation(HttpContext context, StandInStore store)
        {
            if (!store.Tokens.TryGetValue(StandIn.BearerToken(context.Request), out var user))
            {
                await StandIn.Send(context, 401, ApiError("USER_AUTHENTICATION_FAILED", "The access token is unknown."));
                return;
            }

            var accounts = user.Accounts.Select(id => new
            {
                name = store.Settings.Accounts.Single(a => a.Id == id).Name,
                accountId = id,
                baseUrl = $"https://{context.Request.Host}/restapi/v2/accounts/{id}",
                isDefault = id == user.DefaultAccount ? "true" : "false",
                userName = user.UserName,
                userId = user.UserId,
                email = user.Email,
                siteDescription = ""
            });
            await StandIn.Send(context, 200, new { loginAccounts = accounts });
        }

        private static async Task CreateEnvelope(HttpContext context, string accountId, StandInStore store)
        {
            if (!store.Tokens.TryGetValue(StandIn.BearerToken(context.Request), out var user) || !user.Accounts.Contains(accountId))
            {
                await StandIn.Send(context, 401, ApiError("USER_AUTHENTICATION_FAILED", "The access token is unknown or not valid for account " + accountId + "."));
                return;
            }

            string sender = user.Email;
            string actAsUser = context.Request.Headers["X-DocuSign-Act-As-User"];
            if (!string.IsNullOrEmpty(actAsUser))
            {
                if (!store.Settings.Users.Any(u => u.Email == actAsUser && u.Accounts.Contains(accountId)))
                {
                    await StandIn.Send(context, 400, ApiError("UNKNOWN_ACT_AS_USER", actAsUser + " is not a user of account " + accountId + "."));
                    return;
                }
                sender = actAsUser;
            }

            var (definitionText, documents) = await ReadMultipart(context.Request);
            string error = Validate(definitionText, documents, out var definition);
            if (error != null)
            {
                await StandIn.Send(context, 400, ApiError("INVALID_REQUEST_BODY", error));
                return;
            }

            string envelopeId = Guid.NewGuid().ToString();
            string status = definition["status"].ToString();
            store.Envelopes[envelopeId] = new StoredEnvelope(envelopeId, accountId, sender, definitionText, documents);
            await StandIn.Send(context, 201, new
            {
                envelopeId,
                uri = "/envelopes/" + envelopeId,
                statusDateTime = DateTime.UtcNow.ToString("o"),
                status
            });
        }

        /// <summary>
        /// The JSON part is the one whose Content-Type is application/json; every part whose
        /// Content-Disposition has a documentid parameter is that document's file.
        /// </summary>
        private static async Task<(string, Dictionary<string, byte[]>)> ReadMultipart(HttpRequest request)
        {
            string definitionText = null;
            var documents = new Dictionary<string, byte[]>();
            if (!MediaTypeHeaderValue.TryParse(request.ContentType, out var contentType) || contentType.Boundary.Length == 0)
                return (definitionText, documents);

            var reader = new MultipartReader(HeaderUtilities.RemoveQuotes(contentType.Boundary).Value, request.Body);
            for (var section = await reader.ReadNextSectionAsync(); section != null; section = await reader.ReadNextSectionAsync())
            {
                using var body = new MemoryStream();
                await section.Body.CopyToAsync(body);
                if (section.ContentType?.StartsWith("application/json") == true)
                    definitionText = System.Text.Encoding.UTF8.GetString(body.ToArray());
                else if (ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var disposition))
                {
                    var documentId = disposition.Parameters.FirstOrDefault(p => p.Name.Equals("documentid", StringComparison.OrdinalIgnoreCase));
                    if (documentId != null)
                        documents[documentId.Value.ToString()] = body.ToArray();
                }
            }
            return (definitionText, documents);
        }

        /// <summary>
        /// The real API rejects far more, for example a recipient without a valid email address;
        /// this checks only the status, one recipient for a sent envelope and a file part for each
        /// document.
        /// </summary>
        private static string Validate(string definitionText, Dictionary<string, byte[]> documents, out JsonObject definition)
        {
            definition = null;
            if (definitionText == null)
                return "The request has no application/json part.";
            try
            {
                definition = JsonNode.Parse(definitionText) as JsonObject;
            }
            catch (JsonException ex)
            {
                return "The envelope definition is not valid JSON: " + ex.Message;
            }
            if (definition == null)
                return "The envelope definition is not a JSON object.";

            string status = definition["status"]?.ToString();
            if (status != "sent" && status != "created")
                return "The status must be sent or created.";

            int recipientCount = (definition["recipients"] as JsonObject ?? new JsonObject())
                .Sum(kind => (kind.Value as JsonArray)?.Count ?? 0);
            if (status == "sent" && recipientCount == 0)
                return "An envelope that is sent needs at least one recipient.";

            foreach (var document in definition["documents"] as JsonArray ?? new JsonArray())
            {
                string documentId = document?["documentId"]?.ToString();
                if (documentId == null || !documents.ContainsKey(documentId))
                    return "Document " + documentId + " has no file part.";
            }
            return null;
        }

        private static object OAuthError(string error, string description)
            => new { error, error_description = description };

        private static object ApiError(string errorCode, string message)
            => new { errorCode, message };
    }
}
