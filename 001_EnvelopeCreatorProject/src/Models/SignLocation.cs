/*
 * Lists the two places signing can happen, Online and InPerson.
 */
namespace EnvelopeCreatorProject.Models
{
    public enum SignLocation
    {
        Online, 
        InPerson
    }
}
