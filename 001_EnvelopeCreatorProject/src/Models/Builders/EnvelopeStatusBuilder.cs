/*
 * Writes the envelope's status property as the lowercased enum name followed by a comma; the
 * default Sent gives "status":"sent",.
 */
using System.Text;
using EnvelopeCreator.Models;

namespace EnvelopeCreatorProject.Models.Builders
{
    internal class EnvelopeStatusBuilder : IEnvelopeBuilder
    {
        private EnvelopeStatus _status;

        public EnvelopeStatusBuilder(EnvelopeStatus status = EnvelopeStatus.Sent)
        {
            _status = status;
        }

        public void BuildTo(StringBuilder strBuilder)
        {
            strBuilder.AppendLine($"\"status\":\"{_status.ToString().ToLower()}\",");
        }
    }
}
