/*
 * Settable, serializable implementation of IRptTerm that holds a TermsPaymentType and a whole
 * number of days until the balance is due.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales
{
    [Serializable]
    public class RptTerm : IRptTerm
    {
        public TermsPaymentType PaymentType { get; set; }
        public int NumberOfDaysForBalanceDue { get; set; }
    }
}
