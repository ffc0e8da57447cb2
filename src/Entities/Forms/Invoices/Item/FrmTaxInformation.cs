/*
 * Serializable record of one tax transaction's code, description, rate, amount and code type; its
 * numeric members are non-nullable, so unset values read as zero.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Item
{
    [Serializable]
    public class FrmTaxInformation : IFrmTaxInformation
    {
        public int TaxTransactionId { get; set; }
        public string TaxCode { get; set; }
        public string TaxCodeDescription { get; set; }
        public double TaxRate { get; set; }
        public decimal TaxAmount { get; set; }
        public short TaxCodeType { get; set; }
    }
}
