/*
 * Contract that produces an EnvelopeResult from envelope data alone.
 */
namespace EnvelopeCreatorProject.Interfaces
{
    using Models;

    public interface ISigner
    {
        EnvelopeResult GenerateEnvelope(EnvelopeData envelopeData);
    }
}
