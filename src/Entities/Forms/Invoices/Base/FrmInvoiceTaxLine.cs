/*
 * Serializable data holder for one tax-code summary line of an invoice form, carrying the code's
 * description, rate, tax total and sales value, each amount in both home and foreign currency.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base
{
    [Serializable]
    public class FrmInvoiceTaxLine : IFrmInvoiceTaxLine
    {
        #region Properties

        public int Id { get; set; }

        public string TaxCodeDescription { get; set; }

        public string TaxCodeImportConsolidated { get; set; }

        /// <summary>
        /// The rate is a double while the amounts are decimals, and every figure is nullable, so a
        /// line can leave any of them unset.
        /// </summary>
        public double? TaxRate { get; set; }

        public decimal? TaxTotal { get; set; }

        public decimal? TaxTotalForeign { get; set; }

        public decimal? SalesValue { get; set; }

        public decimal? SalesValueForeign { get; set; }

        public short? TaxCodeType { get; set; }

        public int? ForeignCurrencyId { get; set; }

        #endregion
    }
}
