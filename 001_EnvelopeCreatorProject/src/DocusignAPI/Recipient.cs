/*
 * Describes one envelope recipient and turns its role name into a concrete BaseRecipientType.
 * During deserialization SendType is set first. BuildRecipient then parses that string as a
 * RecipientTypeCode name and takes the matching object from a per-recipient table. GetType later
 * exposes the code and throws when no role was resolved. The SendType getter prefers the resolved
 * role over the stored string, so the two stay in step once a role is built.
 */
namespace EnvelopeCreatorProject.DocusignAPI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Authentication;
    using Exceptions;
    using global::EnvelopeCreator.Converters;
    using Newtonsoft.Json;
    using RecipientType;

    [JsonConverter(typeof(RecipientConverter))]
    public class Recipient
    {
        private string _sendType;

        public Recipient()
        {
            this.Email = string.Empty;
            this.UserName = string.Empty;
            this.ID = string.Empty;
            this.SignatureInfo = new RecipientSignatureInfo();
            this.AccessCode = string.Empty;
            this.RoleName = string.Empty;
            this.RecipientAuthentication = new RecipientAuthentication();
        }

        /// <summary>
        /// Built per Recipient instance, so flags set on the Agent or Intermediary object picked
        /// from here belong to this recipient only.
        /// </summary>
        private Dictionary<RecipientTypeCode, BaseRecipientType> typesToRecipient = new Dictionary<RecipientTypeCode, BaseRecipientType>()
        {            
            { RecipientTypeCode.Agent, new Agent() },
            { RecipientTypeCode.CarbonCopy, new CarbonCopy() },
            { RecipientTypeCode.Signer, new Signer() },
            { RecipientTypeCode.InPersonSigner, new InPersonSigner() },
            { RecipientTypeCode.CertifiedDelivery, new CertifiedDelivery() },
            { RecipientTypeCode.Editor, new Editor() },
            { RecipientTypeCode.Intermediary, new Intermediary() }
        };

        [DefaultValue("")]
        public string ID { get; set; }

        [DefaultValue("")]
        public string UserName { get; set; }

        [DefaultValue("")]
        public string Email { get; set; }

        public int RoutingOrder { get; set; }

        [DefaultValue("")]
        public string RoleName { get; set; }

        public BaseRecipientType RecipientType { get; set; }

        public string SendType
        {
            get
            {
                // This calls the overridden enum accessor, not object.GetType, so the result is a
                // code name such as "Signer" that BuildRecipient can parse back.
                var output = RecipientType?.GetType().ToString();
                if(!string.IsNullOrEmpty(output))
                {
                    return output;
                }
                else if(!string.IsNullOrEmpty(this._sendType))
                {
                    return _sendType;
                }

               // With neither a role nor a stored string, SendType is null; BuildRecipient then
               // fails to parse it and throws.
               return null;
            }

            set => _sendType = value;
        }

        [DefaultValue("")]
        public string AccessCode { get; set; }

        public RecipientAuthentication RecipientAuthentication { get; set; }

        public RecipientSignatureInfo SignatureInfo { get; set; }

        public bool InheritEmailNotificationConfiguration { get; set; }

        /// <summary>
        /// Hides object.GetType within the assembly, and throws RecipientTypeNullException instead
        /// of returning a default code when no role is set.
        /// </summary>
        internal RecipientTypeCode GetType()
        {
            if(this.RecipientType == null)
            {
                throw new RecipientTypeNullException(this);
            }

            return this.RecipientType.GetType();
        }

        public void BuildRecipient()
        {
            // Replaces RecipientType with the table's instance for the current SendType. If a role
            // object was already set, its code is kept, but the object is swapped, which drops any
            // flags set on the old one.
            this.RecipientType = BuildRecipient(SendType);
        }

        private BaseRecipientType BuildRecipient(string recipientType)
        {
            // Enum.TryParse here is case-sensitive and also accepts numbers: "1" resolves to
            // Signer, while "99" parses but has no table entry. Both that case and null or unknown
            // names throw the same exception.
            if(!Enum.TryParse<RecipientTypeCode>(recipientType, out var code) || !this.typesToRecipient.TryGetValue(code, out var requestedRecipient))
            {
                throw new RecipientTypeNullException(this);
            }

            return requestedRecipient;
        }        
    }
}
