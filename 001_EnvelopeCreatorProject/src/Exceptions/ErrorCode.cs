/*
 * Result codes carried in EnvelopeResult; 0 means success and 999 marks unexpected failures.
 */
namespace EnvelopeCreatorProject.Exceptions
{
    public enum ErrorCode
    {
        Success = 0,
        InvalidParameter = 1,
        DocusignError = 2,
        OAuthError = 3,
        InvalidRecipientType = 4,
        InvalidSignerHost = 5,
        Unknown = 999
    }
}
