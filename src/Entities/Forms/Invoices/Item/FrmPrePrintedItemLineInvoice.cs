/*
 * Holds one printable line of an item invoice, with ex-tax and inc-tax prices and amounts in home
 * and foreign currency, quantities, job, tax, unit and item details. Most money and quantity
 * properties are nullable views over plain backing fields. A null write is stored as zero, and a
 * zero is read back as null, so the form sees a zero value and a missing value the same way. Other
 * nullable values, such as the discount and the line tax, are stored exactly as given. Assigning
 * Item also fills the six item custom fields, replacing nulls with empty strings.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item;
using IFrmInvoiceLineBase = VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base.IFrmInvoiceLineBase;
using IFrmItemInvoiceLines = VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item.IFrmItemInvoiceLines;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Item;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Item
{
    [Serializable]
    public class FrmPrePrintedItemLineInvoice : IFrmItemInvoiceLines
    {
        #region Fields

        /// <summary>
        /// These non-nullable fields back the nullable properties below, and zero in any of them
        /// means "no value".
        /// </summary>
        private decimal _exAmount;
        private decimal _exAmountForeign;
        private decimal _exprice;
        private decimal _exPriceForeign;
        private decimal _incAmount;
        private decimal _incPrice;
        private decimal _incPriceForeign;
        private decimal _incAmountForeign;
        private decimal _qtyUnits;
        private decimal _invQtyUnits;
        private int _foreignCurrencyId;
        /// <summary>
        /// The last item summary assigned, kept so the Item getter can return it.
        /// </summary>
        private IRptItemSummary _item;
        
        #endregion

        #region Properties

        public int Id { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Unlike the amounts, this is stored directly, so a discount of 0 reads back as 0, not
        /// null.
        /// </summary>
        public decimal? DiscPercentage { get; set; }

        public decimal? ExAmount
        {
            // Example: setting ExAmount to 0m or to null both leave _exAmount at 0, and the getter
            // then returns null; setting 12.50m returns 12.50.
            get { return _exAmount == 0 ? null : (decimal?) _exAmount; }
            set { _exAmount = value ?? 0; }
        }

        public decimal? ExAmountForeign
        {
            get { return _exAmountForeign == 0 ? null : (decimal?)_exAmountForeign; }
            set { _exAmountForeign = value ?? 0; }
        }

        public decimal? ExPrice
        {
            get { return _exprice == 0 ? null : (decimal?) _exprice; }
            set { _exprice = value ?? 0; }
        }

        public decimal? ExPriceForeign
        {
            get { return _exPriceForeign == 0 ? null : (decimal?)_exPriceForeign; }
            set { _exPriceForeign = value ?? 0; }
        }

        public decimal? IncAmount
        {
            get { return _incAmount == 0 ? null : (decimal?) _incAmount; }
            set { _incAmount = value ?? 0; }
        }

        public decimal? IncPrice
        {
            get { return _incPrice == 0 ? null : (decimal?) _incPrice; }
            set { _incPrice = value ?? 0; }
        }

        public decimal? IncPriceForeign
        {
            get { return _incPriceForeign == 0 ? null : (decimal?)_incPriceForeign; }
            set { _incPriceForeign = value ?? 0; }
        }

        public decimal? IncAmountForeign
        {
            get { return _incAmountForeign == 0 ? null : (decimal?)_incAmountForeign; }
            set { _incAmountForeign = value ?? 0; }
        }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string ItemCustomField1 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string ItemCustomField2 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string ItemCustomField3 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string ItemCustomList1 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string ItemCustomList2 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string ItemCustomList3 { get; set; }

        public string ItemDescription { get; set; }

        /// <summary>
        /// Job column contains desc. Not contents of invoices Job Description field.
        /// </summary>
        public string JobDescription { get; set; }

        public string JobName { get; set; }

        public string JobNumber { get; set; }

        public string TaxCode { get; set; }

        /// <summary>
        /// Stored as given, so a zero tax stays 0 rather than turning into null like the amounts.
        /// </summary>
        public decimal? LineTax { get; set; }

        public decimal? LineTaxForeign { get; set; }

        public string MyItemNo { get; set; }

        /// <summary>
        /// The same zero-to-null mapping applies to quantities, so a line with quantity 0 reads as
        /// having no quantity.
        /// </summary>
        public decimal? Qty_Units
        {
            get { return _qtyUnits == 0 ? null : (decimal?) _qtyUnits; }
            set { _qtyUnits = value ?? 0; }
        }

        public decimal? Inv_Qty_Units
        {
            get { return _invQtyUnits == 0 ? null : (decimal?) _invQtyUnits; }
            set { _invQtyUnits = value ?? 0; }
        }

        public string Unit { get; set; }

        public string ItemNo { get; set; }

        public string PackingItemNo { get; set; }

        public int LineNumber { get; set; }

        public InvLineType LineType { get; set; }

        /// <summary>
        /// A currency id of 0 reads as null, so 0 cannot be used as a real currency id on this
        /// line.
        /// </summary>
        public int? ForeignCurrencyId
        {
            get { return _foreignCurrencyId == 0 ? null : (int?)_foreignCurrencyId; }
            set { _foreignCurrencyId = value ?? 0; }
        }

        public IRptItemSummary Item
        {
            get { return _item; }
            set
            {
                // The reference is stored before the null check, so assigning null clears Item but
                // keeps whatever custom field values were copied earlier.
                _item = value;
                if (_item == null) return;
                // Null custom values become empty strings, so after a non-null assignment all six
                // fields are non-null.
                ItemCustomField1 = _item.CustomField1 ?? string.Empty;
                ItemCustomField2 = _item.CustomField2 ?? string.Empty;
                ItemCustomField3 = _item.CustomField3 ?? string.Empty;
                ItemCustomList1 = _item.CustomList1 ?? string.Empty;
                ItemCustomList2 = _item.CustomList2 ?? string.Empty;
                ItemCustomList3 = _item.CustomList3 ?? string.Empty;
            }
        }

        #endregion
    }
}
