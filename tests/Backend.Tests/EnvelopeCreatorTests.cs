namespace Backend.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.Json.Nodes;
    using EnvelopeCreator.DocusignAPI;
    using EnvelopeCreatorProject;
    using EnvelopeCreatorProject.DocusignAPI;
    using EnvelopeCreatorProject.DocusignAPI.Authentication;
    using EnvelopeCreatorProject.DocusignAPI.RecipientType;
    using EnvelopeCreatorProject.Exceptions;
    using EnvelopeCreatorProject.Models;
    using EnvelopeCreatorProject.Models.Recipients.IdentityCheck;
    using EnvelopeCreatorProject.Models.Signers;
    using Microsoft.Extensions.Logging.Abstractions;
    using Xunit;

    [Collection("stand-in")]
    public class EnvelopeCreatorTests
    {
        private readonly StandInFixture _standIn;
        private readonly string _anaToken;

        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets a fresh token for the
        /// sender user.
        /// </summary>
        public EnvelopeCreatorTests(StandInFixture standIn)
        {
            _standIn = standIn;
            _anaToken = standIn.Token("ana.sender@example.com", "ana-password");
        }

        private EnvelopeResult Create(EnvelopeData data, AccountAuthentication authentication = null)
            => new EnvelopeTransporterCreator(_standIn.Store.Settings.IntegratorKey, "v2", NullLogger<OAuthSigner>.Instance, NullLogger<DocusignTokenHandler>.Instance)
                .CreateEnvelope(authentication ?? Authentication(), data);

        /// <summary>
        /// A null accountId leaves the choice of account to the code under test;
        /// UsesTheGivenAccountOrElseTheDefault expects the default account then.
        /// </summary>
        private AccountAuthentication Authentication(int? accountId = null)
            => new AccountAuthentication { AuthToken = _anaToken, SenderToken = "", EnvironmentURL = StandInFixture.EnvironmentURL, AccountID = accountId };

        private static EnvelopeData Envelope(params Recipient[] recipients)
        {
            var data = new EnvelopeData { MailSubject = "Contract", MailBody = "Please sign the contract." };
            data.Documents.Add(new DocusignDocument { ID = 1, FileName = "contract.pdf", PDF = Encoding.ASCII.GetBytes("%PDF-1.4 contract"), Order = 1 });
            data.Documents.Add(new DocusignDocument { ID = 2, FileName = "annex.pdf", PDF = Encoding.ASCII.GetBytes("%PDF-1.4 annex"), Order = 2 });
            data.Recipients.AddRange(recipients);
            return data;
        }

        private static Recipient Person(string id, BaseRecipientType type)
            => new Recipient { ID = id, UserName = "Person " + id, Email = "person" + id + "@example.com", RoutingOrder = int.Parse(id), RecipientType = type };

        /// <summary>
        /// Every tab made here sits on document 1, page 1, at 100/200.
        /// </summary>
        private static Tab Place(string recipientId, TabTypeCode type = TabTypeCode.SignHere)
            => new Tab { RecipientID = recipientId, DocumentID = "1", PageNumber = "1", XPosition = "100", YPosition = "200", Type = type };

        [Fact]
        public void CreatesEnvelopeWithSignerTabsAndCarbonCopy()
        {
            // A signer without SignatureInfo; the last assertion expects signers[1] to have no
            // signatureInfo. It is index 1 because the carbon copy goes to carbonCopies, leaving
            // persons 1 and 3 in signers.
            var unsigned = Person("3", new Signer());
            unsigned.SignatureInfo = null;
            var data = Envelope(Person("1", new Signer()), Person("2", new CarbonCopy()), unsigned);
            // A quote and a newline in the body check that emailBlurb round-trips unchanged
            // through the JSON.
            data.MailBody = "Please sign the \"Contract\".\nThank you.";
            data.Tabs.Add(Place("1"));
            data.Tabs.Add(Place("1", TabTypeCode.InitialHere));
            data.DateSignedFields.Add(Place("1", TabTypeCode.DateSigned));
            data.TextTabs.Add(new HtmlTab { RecipientID = "1", DocumentID = "2", PageNumber = "1", TabLabel = "Address", Value = "1 Main St" });
            data.CheckboxTabs.Add(new HtmlTab { RecipientID = "1", DocumentID = "2", PageNumber = "1", TabLabel = "Agree", Selected = true });
            data.RadioGroupTabs.Add(new RadioGroupTab
            {
                RecipientID = "1", DocumentID = "2", FieldName = "Plan",
                Radios = new[] { new RadioTab { PageNumber = "1", Value = "basic" }, new RadioTab { PageNumber = "1", Value = "full", Selected = true } }
            });

            var result = Create(data);

            Assert.Equal(ErrorCode.Success, result.ErrorCode);
            var stored = _standIn.Stored(result.EnvelopeResponse);
            Assert.Equal("ana.sender@example.com", stored.SenderEmail);
            Assert.Equal(data.Documents[1].PDF, stored.Documents["2"]);
            var definition = JsonNode.Parse(stored.Definition);
            Assert.Equal(data.MailBody, definition["emailBlurb"].ToString());
            Assert.Equal(new[] { "1", "2" }, definition["documents"].AsArray().Select(d => d["documentId"].ToString()));
            var signer = definition["recipients"]["signers"][0];
            Assert.Equal("person1@example.com", signer["email"].ToString());
            // The tab kinds are expected in exactly this order, and only those kinds that hold
            // tabs.
            Assert.Equal(
                new[] { "signHereTabs", "initialHereTabs", "dateSignedTabs", "textTabs", "checkboxTabs", "radioGroupTabs" },
                signer["tabs"].AsObject().Select(t => t.Key));
            Assert.Equal("1 Main St", signer["tabs"]["textTabs"][0]["value"].ToString());
            Assert.Equal(new[] { "basic", "full" }, signer["tabs"]["radioGroupTabs"][0]["radios"].AsArray().Select(r => r["value"].ToString()));
            Assert.Equal("person2@example.com", definition["recipients"]["carbonCopies"][0]["email"].ToString());
            Assert.Null(definition["recipients"]["signers"][1]["signatureInfo"]);
        }

        [Fact]
        public void SendsOnBehalfOfTheSenderTokensUser()
        {
            var authentication = Authentication();
            authentication.SOBOFlag = true;
            authentication.SenderToken = _standIn.Token("bo.behalf@example.com", "bo+pass&word");

            var result = Create(Envelope(Person("1", new Signer())), authentication);

            Assert.Equal(ErrorCode.Success, result.ErrorCode);
            Assert.Equal("bo.behalf@example.com", _standIn.Stored(result.EnvelopeResponse).SenderEmail);
        }

        [Fact]
        public void UsesTheGivenAccountOrElseTheDefault()
        {
            // An explicit account 1002 is expected to be used, and without one the default 1001.
            // Account 1003 is expected to fail with OAuthError, not DocusignError.
            Assert.Equal("1002", _standIn.Stored(Create(Envelope(Person("1", new Signer())), Authentication(1002)).EnvelopeResponse).AccountId);
            Assert.Equal("1001", _standIn.Stored(Create(Envelope(Person("1", new Signer()))).EnvelopeResponse).AccountId);

            var foreignAccount = Create(Envelope(Person("1", new Signer())), Authentication(1003));
            Assert.Equal(ErrorCode.OAuthError, foreignAccount.ErrorCode);
        }

        [Fact]
        public void MapsEachFailureToItsErrorCode()
        {
            // A recipient with no type is expected to fail before sending, with a message that
            // names the recipient's email.
            var untyped = Create(Envelope(Person("1", null)));
            Assert.Equal(ErrorCode.InvalidRecipientType, untyped.ErrorCode);
            Assert.Contains("person1@example.com", untyped.Message);

            // An in-person signer is expected to need a host; none is set here, so the result is
            // InvalidSignerHost.
            Assert.Equal(ErrorCode.InvalidSignerHost, Create(Envelope(Person("1", new InPersonSigner()))).ErrorCode);

            var unknownToken = Authentication();
            unknownToken.AuthToken = "unknown-token";
            Assert.Equal(ErrorCode.OAuthError, Create(Envelope(Person("1", new Signer())), unknownToken).ErrorCode);

            var refused = Create(Envelope());
            Assert.Equal(ErrorCode.DocusignError, refused.ErrorCode);
            Assert.Equal("INVALID_REQUEST_BODY", JsonNode.Parse(refused.EnvelopeResponse)["errorCode"].ToString());
        }

        [Fact]
        public void SendsTheOtherRecipientKindsAndIdentityChecks()
        {
            // Covers the remaining recipient kinds, each with a different identity check: plain,
            // SMS and phone authentication, a configuration name alone, and in-person signers with
            // a host.
            var agent = Person("1", new Agent { CanEditEmail = true });
            agent.RecipientAuthentication = new RecipientAuthentication { IDCheckConfigurationName = "ID Check $", RequireIDLookup = true };
            var editor = Person("2", new Editor());
            editor.RecipientAuthentication = new SmsRecipientAuthentication { IDCheckConfigurationName = "SMS Auth $", SenderProvidedNumbers = new List<string> { "+1 555-1234" } };
            var intermediary = Person("3", new Intermediary { CanEditName = true });
            intermediary.RecipientAuthentication = new PhoneRecipientAuthentication { IDCheckConfigurationName = "Phone Auth $", SenderProvidedNumbers = new[] { "+1 555-9876" }, RecordVoicePrint = true };
            var certifiedDelivery = Person("4", new CertifiedDelivery());
            certifiedDelivery.RecipientAuthentication = new RecipientAuthentication { IDCheckConfigurationName = "Google" };
            var unsignedInPerson = Person("6", new InPersonSigner());
            unsignedInPerson.SignatureInfo = null;
            var data = Envelope(agent, editor, intermediary, certifiedDelivery, Person("5", new InPersonSigner()), unsignedInPerson);
            data.Host = new HostSigner { HostName = "Hugo Host", HostEmail = "hugo.host@example.com" };
            data.Tabs.Add(Place("5"));

            var result = Create(data);

            Assert.Equal(ErrorCode.Success, result.ErrorCode);
            var recipients = JsonNode.Parse(_standIn.Stored(result.EnvelopeResponse).Definition)["recipients"];
            Assert.Equal("ID Check $", recipients["agents"][0]["idCheckConfigurationName"].ToString());
            Assert.Equal("+1 555-1234", recipients["editors"][0]["smsAuthentication"]["senderProvidedNumbers"][0].ToString());
            Assert.Equal("+1 555-9876", recipients["intermediaries"][0]["phoneAuthentication"]["senderProvidedNumbers"][0].ToString());
            // The text True is what bool.ToString gives. JsonNode.ToString returns it unchanged
            // only for a JSON string, since a JSON true would read as true.
            Assert.Equal("True", recipients["intermediaries"][0]["phoneAuthentication"]["recordVoicePrint"].ToString());
            Assert.Equal("Google", recipients["certifiedDeliveries"][0]["idCheckConfigurationName"].ToString());
            Assert.Equal("hugo.host@example.com", recipients["inPersonSigners"][0]["hostEmail"].ToString());
            // The tab placed for recipient 5 is expected only under that in-person signer's
            // signHereTabs.
            Assert.Single(recipients["inPersonSigners"][0]["tabs"]["signHereTabs"].AsArray());
            // Index 1 is person 6, the in-person signer created without SignatureInfo.
            Assert.Null(recipients["inPersonSigners"][1]["signatureInfo"]);
        }
    }
}
