/*
 * Holds the identity-lookup settings that the recipient authentication variants share; the
 * constructor starts the configuration name as empty instead of null.
 */
namespace EnvelopeCreatorProject.DocusignAPI.Authentication
{
    using System.ComponentModel;

    public class RecipientAuthentication
    {
        public RecipientAuthentication()
        {
            IDCheckConfigurationName = string.Empty;
        }

        [DefaultValue("")]
        public string IDCheckConfigurationName { get; set; }

        public bool RequireIDLookup { get; set; }
    }
}
