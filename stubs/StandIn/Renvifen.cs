// Stand-in for the internal Renvifen system (not the real service): its token endpoint and the
// self-service endpoint that hands the web API the envelope data of a request. It answers indented,
// multi-line JSON.
namespace Stubs
{
    using System;
    using System.IO;
    using System.Text.Json;
    using System.Text.Json.Nodes;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Http;

    internal static class Renvifen
    {
        private static readonly JsonSerializerOptions Indented = new JsonSerializerOptions { WriteIndented = true };

        internal static void Map(WebApplication app)
        {
            app.MapPost("/renvifen/oauth/token", Token);
            app.MapPost("/renvifen/selfservice", SelfService);
        }

        private static async Task Token(HttpContext context, StandInStore store)
        {
            var form = await context.Request.ReadFormAsync();
            var user = store.Settings.Renvifen;
            if (form["grant_type"] != "password" || form["username"] != user.UserName || form["password"] != user.Password)
            {
                await StandIn.Send(context, 400, new { error = "invalid_grant" }, Indented);
                return;
            }

            string token = Guid.NewGuid().ToString("N");
            store.RenvifenTokens[token] = user.UserName;
            await StandIn.Send(context, 200, new { access_token = token }, Indented);
        }

        /// <summary>
        /// Answers the request's own EnvelopeData when it has at least one document.
        /// </summary>
        private static async Task SelfService(HttpContext context, StandInStore store)
        {
            if (!store.RenvifenTokens.ContainsKey(StandIn.BearerToken(context.Request)))
            {
                context.Response.StatusCode = 401;
                return;
            }

            JsonObject envelopeData = null;
            try
            {
                string body = await new StreamReader(context.Request.Body).ReadToEndAsync();
                envelopeData = JsonNode.Parse(body)?["EnvelopeData"] as JsonObject;
            }
            catch (JsonException)
            {
            }

            if (envelopeData?["Documents"] is JsonArray documents && documents.Count > 0)
                await StandIn.Send(context, 200, new JsonObject
                {
                    ["ErrorCode"] = 0,
                    ["ResultData"] = new JsonObject { ["EnvelopeData"] = envelopeData.DeepClone() }
                }, Indented);
            else
                await StandIn.Send(context, 200, new JsonObject
                {
                    ["ErrorCode"] = 1,
                    ["Message"] = "The request holds no envelope data with a document."
                }, Indented);
        }
    }
}
