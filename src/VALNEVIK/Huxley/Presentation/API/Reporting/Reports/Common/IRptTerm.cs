using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    /// <summary>
    /// A document's payment terms.
    /// </summary>
    public interface IRptTerm
    {
        TermsPaymentType PaymentType { get; }
        int NumberOfDaysForBalanceDue { get; }
    }
}
