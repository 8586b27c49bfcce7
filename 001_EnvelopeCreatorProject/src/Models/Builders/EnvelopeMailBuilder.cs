/*
 * Appends the emailBlurb and emailSubject properties to the envelope JSON in the shared
 * StringBuilder. Each value is JSON-escaped with JsonConvert.ToString and followed by a comma.
 */
using System.Text;
using Newtonsoft.Json;

namespace EnvelopeCreatorProject.Models.Builders
{
	internal class EnvelopeMailBuilder : IEnvelopeBuilder {
		private readonly string _body;
		private readonly string _subject;

        internal EnvelopeMailBuilder(string body, string subject)
        {
            _body = body;
            _subject = subject;          
        }


        public void BuildTo(StringBuilder strBuilder) {

			strBuilder.AppendLine("\"emailBlurb\":" + JsonConvert.ToString(_body) +",");

			strBuilder.AppendLine("\"emailSubject\":" + JsonConvert.ToString(_subject) +",");

		}
	}
}
