/*
 * Lists the two envelope states, Sent and Created.
 */
namespace EnvelopeCreator.Models
{
    public enum EnvelopeStatus
    {
        Sent,
        Created
    }
}
