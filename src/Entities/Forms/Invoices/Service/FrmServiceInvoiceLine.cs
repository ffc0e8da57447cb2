/*
 * Holds one printable line of a service invoice, with an ex-tax amount, line tax, job and tax code
 * in home and foreign currency. It has no parameterless constructor, so each line must be created
 * from a business event, sale order or sale quote line type. That type fixes LineType. Ex-tax
 * amounts use the same zero-to-null mapping as item lines. Inc-tax amounts are not stored; they
 * are computed as the ex-tax amount plus the line tax.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Service;
using IFrmInvoiceLineBase = VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base.IFrmInvoiceLineBase;
using IFrmServiceInvoiceLines = VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Service.IFrmServiceInvoiceLines;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Service
{
    [Serializable]
    public class FrmServiceInvoiceLine : IFrmServiceInvoiceLines, IFrmTaxInvoiceLineBase
    {
        #region Fields

        private decimal _exAmount;
        private decimal _exAmountForeign;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Heading maps to Heading and TotalLabel maps to SubTotal; every other value, including
        /// any added later to the enum, falls through to Item.
        /// </summary>
        public FrmServiceInvoiceLine(BusinessEventLineTypes type)
        {
            switch (type)
            {
                case BusinessEventLineTypes.Heading:
                    LineType = InvLineType.Heading;
                    break;
                case BusinessEventLineTypes.TotalLabel:
                    LineType = InvLineType.SubTotal;
                    break;
                default:
                    LineType = InvLineType.Item;
                    break;
            }
        }

        /// <summary>
        /// Same mapping for sale order line types: Heading becomes Heading, TotalLabel becomes
        /// SubTotal, and anything else becomes Item.
        /// </summary>
        public FrmServiceInvoiceLine(SaleOrderLineTypes type)
        {
            switch (type)
            {
                case SaleOrderLineTypes.Heading:
                    LineType = InvLineType.Heading;
                    break;
                case SaleOrderLineTypes.TotalLabel:
                    LineType = InvLineType.SubTotal;
                    break;
                default:
                    LineType = InvLineType.Item;
                    break;
            }
        }

        /// <summary>
        /// Same mapping for sale quote line types.
        /// </summary>
        public FrmServiceInvoiceLine(SaleQuoteLineTypes type)
        {
            switch (type)
            {
                case SaleQuoteLineTypes.Heading:
                    LineType = InvLineType.Heading;
                    break;
                case SaleQuoteLineTypes.TotalLabel:
                    LineType = InvLineType.SubTotal;
                    break;
                default:
                    LineType = InvLineType.Item;
                    break;
            }
        }

        #endregion

        #region Properties

        public int Id { get; set; }

        public string Description { get; set; }

        public decimal? ExAmount
        {
            // Writing null or 0 stores 0, and 0 reads back as null.
            get { return _exAmount == 0 ? null : (decimal?)_exAmount; }
            set { _exAmount = value ?? 0; }
        }

        public decimal? ExAmountForeign
        {
            get { return _exAmountForeign == 0 ? null : (decimal?)_exAmountForeign; }
            set { _exAmountForeign = value ?? 0; }
        }

        public decimal? IncAmount
        {
            // Example: ExAmount 100 and LineTax 10 give 110; ExAmount 100 with no LineTax gives
            // 100; ExAmount 0 gives null even when LineTax is 10.
            get { return _exAmount == 0 ? null : (decimal?)(_exAmount + LineTax.GetValueOrDefault()); }
            // Values written here are discarded, because the getter always recomputes from the
            // ex-tax amount and LineTax.
            set { }
        }

        public decimal? IncAmountForeign
        {
            // Read-only foreign counterpart of IncAmount, computed the same way from the foreign
            // fields.
            get { return _exAmountForeign == 0 ? null : (decimal?)(_exAmountForeign + LineTaxForeign.GetValueOrDefault()); }
        }

        public string JobDescription { get; set; }

        public string JobName { get; set; }

        public string JobNumber { get; set; }

        /// <summary>
        /// Stored as given; a null here counts as 0 in the inc-tax sums.
        /// </summary>
        public decimal? LineTax { get; set; }

        public decimal? LineTaxForeign { get; set; }

        public string TaxCode { get; set; }

        public int LineNumber { get; set; }

        /// <summary>
        /// A plain nullable value here, so unlike the item line, 0 stays 0.
        /// </summary>
        public int? ForeignCurrencyId { get; set; }

        public InvLineType LineType { get; set; }

        #endregion
    }
}
