/*
 * Re-exposes the presentation-layer card address contract here and adds no members.
 */
namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IFrmCardAddress : Presentation.API.Reporting.Forms.Card.IFrmCardAddress
    {
    }
}
