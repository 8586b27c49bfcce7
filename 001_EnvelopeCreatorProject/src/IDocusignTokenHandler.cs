/*
 * Contract for getting and revoking an OAuth2 token and for reading account details against an
 * environment URL, with an ErrorMessage property.
 */
namespace EnvelopeCreatorProject
{
    using DocusignAPI;
    using Models;

    public interface IDocusignTokenHandler
    {
        string ErrorMessage { get; set; }
        string getDocusignOauth2Token(string DocusignUsername, string DocusignPassword, string environmentURL);
        int revokeDocusignOauth2Token(string DocusignToken, string environmentURL);
        DocusignAccountInformation getAccountInformation(string token, string environmentURL);
    }
}
