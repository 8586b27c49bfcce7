/*
 * Contract for parts that append their own text to a shared StringBuilder.
 */
namespace EnvelopeCreatorProject.Models.Builders
{
    using System.Text;
    public interface IEnvelopeBuilder
    {
        void BuildTo(StringBuilder strBuilder);
    }
}
