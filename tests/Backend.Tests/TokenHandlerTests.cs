/*
 * Checks DocusignTokenHandler against the shared running app: password sign-in, account lookup,
 * error reporting and revocation. xUnit passes the fixture to the constructor, and because the
 * tests share the collection, they run one after another and never in parallel.
 */
namespace Backend.Tests
{
    using Xunit;

    [Collection("stand-in")]
    public class TokenHandlerTests
    {
        private const string EnvironmentURL = StandInFixture.EnvironmentURL;
        private readonly StandInFixture _standIn;

        public TokenHandlerTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public void GetsTokenByPasswordAndReportsTheApisError()
        {
            var handler = _standIn.TokenHandler();

            string token = handler.getDocusignOauth2Token("ana.sender@example.com", "ana-password", EnvironmentURL);
            Assert.Equal("Ana Sender", handler.getAccountInformation(token, EnvironmentURL).loginAccounts[0].userName);

            // A failed sign-in returns an empty string instead of throwing, and ErrorMessage holds
            // the error code invalid_grant followed by the description.
            Assert.Equal("", handler.getDocusignOauth2Token("ana.sender@example.com", "wrong-password", EnvironmentURL));
            Assert.Equal("invalid_grant_The user name or password is wrong.", handler.ErrorMessage);
        }

        [Fact]
        public void RevokesKnownTokensOnly()
        {
            var handler = _standIn.TokenHandler();
            // The plus sign and ampersand must survive request encoding for this sign-in to
            // succeed.
            string token = handler.getDocusignOauth2Token("bo.behalf@example.com", "bo+pass&word", EnvironmentURL);

            // Revoke returns 0 when it succeeds; afterwards the token gets null account details,
            // and revoking it again returns 1.
            Assert.Equal(0, handler.revokeDocusignOauth2Token(token, EnvironmentURL));
            Assert.Null(handler.getAccountInformation(token, EnvironmentURL));
            Assert.Equal(1, handler.revokeDocusignOauth2Token(token, EnvironmentURL));
        }
    }
}
