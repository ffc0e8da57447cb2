/*
 * Serializable record of one payment; FrmInvoiceHeader.Payments copies these fields from the first
 * non-null record it receives.
 */
using System;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base
{
    [Serializable]
    public class PaymentDetail
    {
        public int EventId { get; set; }

        public string CardNumber { get; set; }

        public string ChequeNumber { get; set; }

        public string NameonCard { get; set; }

        public string PaymentNotes { get; set; }

        public string PaymentMethod { get; set; }
    }
}
