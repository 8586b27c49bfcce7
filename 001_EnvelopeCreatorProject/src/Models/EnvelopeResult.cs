/*
 * Outcome of CreateEnvelope, carrying the response text, an ErrorCode and a message. Error results
 * built in EnvelopeTransporterCreator leave EnvelopeResponse null.
 */
using EnvelopeCreatorProject.Exceptions;

namespace EnvelopeCreatorProject.Models
{
    public class EnvelopeResult
    {
        public string EnvelopeResponse { get; set; }
        public ErrorCode ErrorCode { get; set; }
        public string Message { get; set; }
    }
}
