/*
 * Serializes and deserializes Recipient through Json.NET. Writing copies every public property of
 * Recipient into an ExpandoObject and emits it as raw JSON. Reading resolves the role from
 * SendType before the remaining fields are populated, so the RecipientType JSON fills an instance
 * of the right concrete class.
 */
namespace EnvelopeCreator.Converters
{
    using System;
    using System.Linq;
    using System.Dynamic;
    using System.Reflection;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using EnvelopeCreatorProject.DocusignAPI;

    public class RecipientConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var recipient = (Recipient)value;

            dynamic expando = new ExpandoObject();

            var properties = typeof(Recipient).GetProperties().Select(p => new
            {
                p.Name,
                Value = p.GetValue(recipient)
            });
            IDictionary<string, object> dictionary = expando;

            foreach (var pair in properties)
            {
                dictionary.Add(pair.Name, pair.Value);
            }

            // The expando is serialized instead of the Recipient itself, so the class attribute
            // does not route back into this converter; this new call uses default settings, not
            // the outer serializer's.
            string jsonBody = JsonConvert.SerializeObject(expando);
            writer.WriteRawValue(jsonBody);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jObject = JObject.Load(reader);

            var recipient = new Recipient();

            // The role must be resolved before PopulateObject, so that the RecipientType JSON is
            // written into the existing concrete object instead of Json.NET having to create the
            // abstract type.
            recipient.SendType = jObject["SendType"].Value<string>();
            recipient.BuildRecipient();
            
            JsonConvert.PopulateObject(jObject.ToString(), recipient);

            return recipient;
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override bool CanWrite => true;
    }
}
