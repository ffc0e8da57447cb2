/*
 * A serializable implementation of IRptForeignCurrency that holds a settable currency id and code.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Common
{
    [Serializable]
    public class RptForeignCurrency : IRptForeignCurrency
    {
        public int ForeignCurrencyId { get; set; }
        public string ForeignCurrencyCode { get; set; }
    }
}
