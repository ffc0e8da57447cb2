using System;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class BusinessEventHelper
    {
        /// <summary>
        /// The day a document falls due under its terms: the days for the balance after its date
        /// (NumberOfDays, Discount) or after the end of its month (NumberOfDaysEom, DiscountEom);
        /// prepaid, C.O.D. and documents without terms are due on their date.
        /// </summary>
        public static DateTime? GetDueDate(TermsPaymentType? paymentType, int numberOfDaysForBalanceDue, DateTime dateOccurred)
        {
            switch (paymentType)
            {
                case TermsPaymentType.NumberOfDays:
                case TermsPaymentType.Discount:
                    return dateOccurred.Date.AddDays(numberOfDaysForBalanceDue);
                case TermsPaymentType.NumberOfDaysEom:
                case TermsPaymentType.DiscountEom:
                    return new DateTime(dateOccurred.Year, dateOccurred.Month, 1).AddMonths(1).AddDays(numberOfDaysForBalanceDue - 1);
                default:
                    return dateOccurred.Date;
            }
        }
    }
}
