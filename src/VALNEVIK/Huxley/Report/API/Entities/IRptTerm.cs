using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// A document's payment terms.
    /// </summary>
    public interface IRptTerm
    {
        TermsPaymentType? PaymentType { get; }
        int NumberOfDaysForBalanceDue { get; }
    }
}
