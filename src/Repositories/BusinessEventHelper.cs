using System;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class BusinessEventHelper
    {
        /// <summary>
        /// The day a document falls due under its terms: the days for the balance after its date
        /// (NumberOfDays) or after the end of its month (NumberOfDaysEom, DiscountEom), or that day of
        /// its month, of the next month when it is past (Discount); prepaid, C.O.D. and documents
        /// without terms are due on their date.
        /// </summary>
        public static DateTime? GetDueDate(TermsPaymentType? paymentType, int numberOfDaysForBalanceDue, DateTime dateOccurred)
        {
            switch (paymentType)
            {
                case TermsPaymentType.NumberOfDays:
                    return dateOccurred.Date.AddDays(numberOfDaysForBalanceDue);
                case TermsPaymentType.Discount:
                    var month = new DateTime(dateOccurred.Year, dateOccurred.Month, 1).AddMonths(numberOfDaysForBalanceDue < dateOccurred.Day ? 1 : 0);
                    return month.AddDays(Math.Min(numberOfDaysForBalanceDue, DateTime.DaysInMonth(month.Year, month.Month)) - 1);
                case TermsPaymentType.NumberOfDaysEom:
                case TermsPaymentType.DiscountEom:
                    return new DateTime(dateOccurred.Year, dateOccurred.Month, 1).AddMonths(1).AddDays(numberOfDaysForBalanceDue - 1);
                default:
                    return dateOccurred.Date;
            }
        }
    }
}
