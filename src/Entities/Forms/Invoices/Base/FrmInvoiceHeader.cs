using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.Services.Repositories;
using IFrmInvoiceHeader = VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base.IFrmInvoiceHeader;
using IFrmInvoiceTaxLine = VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base.IFrmInvoiceTaxLine;
using IFrmCardAddress = VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Card.IFrmCardAddress;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base
{
    /// <summary>
    /// Data shared by all invoice headers. Totals and balances are computed from the amount, tax
    /// and applied values rather than stored.
    /// </summary>
    [Serializable]
    public class FrmInvoiceHeader : IFrmInvoiceHeader
    {
        private IRptCardSummary _card;

        #region Properties

        public int Id { get; set; }

        public string ABN { get; set; }

        public string ACN   { get; set; }

        public string ABNBranch { get; set; }

        public string CompanyAddress { get; set; }

        public string CompanyEmail { get; set; }

        public string CompanyFax { get; set; }

        public string CompanyName { get; set; }

        public string CompanyPhone { get; set; }

        public string Customerreference { get; set; }

        public string SalesTaxNumber { get; set; }

        public short BASGSTFreq { get; set; }

        public Guid Uid { get; set; }

        /// <summary>
        /// Encrypted invoice information to be used to pay online.
        /// </summary>
        public string OnlineInvoiceUrl { get; set; }

        /// <summary>
        /// QR Code for the online invoice url to provide contactless access for user with smart phones.
        /// </summary>
        public byte[] OnlineInvoiceQRCode { get; set; }

        /// <summary>
        /// Returns whether invoice's QR code present or not.
        /// </summary>
        public bool HasOnlineInvoiceQRCode
        {
            get { return OnlineInvoiceQRCode != null; }
        }

        /// <summary>
        /// Customer Number used by the bank when receiving a BPAY payment
        /// </summary>
        public string BillerCode { get; set; }

        /// <summary>
        /// Unique payment reference number that is provided by the bank and used in the BPAY system
        /// </summary>
        public string CRN { get; set; }

        public string InvoicePONo { get; set; }

        public string ShipToAddress { get; set; }

        public string ContactName { get; set; }

        public string InvoiceNo { get; set; }

        public string InvoiceType { get; set; }

        public DateTime? Date { get; set; }

        public DateTime? ShipDate { get; set; }

        public string CustPONo { get; set; }

        public string Cust_SupplABN { get; set; }

        public string Cust_SupplABNBranch { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// <Term>
        /// Selected from Term by coping to Invoice instead of linking. (From SaleOrder and Quote)
        ///  A list of selectable payment terms is a maintainable list, 
        ///  comparable to job category, item category etc (i.e. can be changed via Setup / User Options 
        /// / Maintenance widow, under the Categories tab.) 
        /// If no terms have been selected previously for this customer the value defaults to 1.
        /// Instead of defaulting to 1, first use the Card ’s most recently selected term. 
        /// (Set term to the SaleTerm attribute of the card when selecting a card.) 
        /// If this value is null do same as normally default to 1.
        /// </Term>
        /// </summary>
        public IRptTerm Term { get; set; }

        /// <summary>
        /// Term must be set before this is read, or it throws. Col and Ppd return the same payment
        /// type.
        /// </summary>
        public short? Col
        {
            get { return (short) Term.PaymentType; }
        }

        /// <summary>
        /// In term ^PPD
        /// </summary>
        public short? Ppd
        {
            // Same value as Col, so the two cannot differ.
            get { return (short) Term.PaymentType; }
        }

        public string ShipVia { get; set; }

        public decimal? TotalQty_Units { get; set; }

        public decimal? TotalInvQty_Units { get; set; }

        /// <summary>
        /// DueDate = SendInvoiceDate + DaysFromDiscountDate from the Term. 
        /// DaysFromDiscountDate is null by default
        /// </summary>
        public DateTime? DueDate { get; set; }

        public string Memo { get; set; }

        public string PageNo { get; set; }

        public string Salesperson { get; set; }

        public string ReferralSource { get; set; }

        public string CurrencySymbol { get; set; } //for home curency

        public decimal? Amount { get; set; }

        public decimal? AmountForeign { get; set; }

        public decimal? Tax { get; set; }

        public decimal? TaxForeign { get; set; }

        /// <summary>
        /// Null parts count as zero, so this never returns null; for example amount 100 with no tax
        /// gives 100.
        /// </summary>
        public decimal? Total { get { return Amount.GetValueOrDefault() + Tax.GetValueOrDefault(); } }

        public decimal? TotalForeign { get { return AmountForeign.GetValueOrDefault() + TaxForeign.GetValueOrDefault(); } }

        public decimal? Applied { get; set; }

        public decimal? AppliedForeign { get; set; }

        /// <summary>
        /// Total less applied, each null taken as zero; for example 110 total with 50 applied gives
        /// 60.
        /// </summary>
        public decimal? Balance { get { return Total.GetValueOrDefault() - Applied.GetValueOrDefault(); } }

        /// <summary>
        /// Foreign balance, with the same null-as-zero rule as the home one.
        /// </summary>
        public decimal? BalanceForeign { get { return TotalForeign.GetValueOrDefault() - AppliedForeign.GetValueOrDefault(); } }

        public string Category { get; set; }

        public decimal? ExFreight { get; set; }

        public decimal? ExFreightForeign { get; set; }

        public decimal? ExSubtotal { get; set; }

        public decimal? ExSubtotalForeign { get; set; }

        public decimal? ExSubtotalFreight { get; set; }

        public decimal? ExSubtotalFreightForeign { get; set; }

        public decimal? FreightTax { get; set; }

        public decimal? FreightTaxForeign { get; set; }

        public decimal? IncFreight { get; set; }

        public decimal? IncFreightForeign { get; set; }

        public decimal? IncSubtotal { get; set; }

        public decimal? IncSubtotalForeign { get; set; }

        public string OriginalAmountInEnglish { get; set; }

        /// <summary>
        /// Tax code ID from SaleFreight code that is used for calculating freight tax.
        /// </summary>
        public string TaxCodeFreight { get; set; }

        public string TaxIDNumber { get; set; }

        public decimal? TaxSubtotal { get; set; }

        public decimal? TaxSubtotalForeign { get; set; }

        public decimal? ForeigntoLocalExchangeRate { get; set; }

        /// <summary>
        /// Exchange rate to backward compatible with Huxley 1 naming.
        /// </summary>
        public decimal? LocaltoForeignExchangeRate { get; set; }

        public int? ForeignCurrencyId { get; set; }

        public string ForeignCurrencyCode { get; set; }

        /// <summary>
        /// Provides back compatible capability because old barcode format requires header in
        /// the barcode
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// Sum of all tax lines of all the Fonts lines. 
        /// Not the actual tax for the foreign tax line
        /// which is from TaxTransaction.
        /// 
        /// Ensures charges are excluded.
        /// </summary>
        public IEnumerable<IFrmInvoiceTaxLine> InvoiceTaxLines { get; set; }

        /// <summary>
        /// Card obj is needed for address, credi term, invoice delivery method
        /// </summary>
        public IRptCardSummary Card
        {
            get { return _card; }
            set { 
                // A null card is ignored: the previous card and every field taken from it stay as
                // they were.
                if(value == null) return;
                _card = value;
                
                //setting card required properties which currently exists from api interface.
                CardID = _card.CardIdentifier;
                // The display name depends on whether the card is an individual or a company.
                CardName = CardHelper.GetCardNameInForms(
                    _card.IsIndividual, 
                    _card.CompanyName, 
                    _card.Name, 
                    _card.Name2);
                NotesFromCard = _card.Notes;
                CardCustomField1 = _card.CustomField1 ?? string.Empty; //added since cf mapping required for repo
                CardCustomField2 = _card.CustomField2 ?? string.Empty; //added since cf mapping required for repo
                CardCustomField3 = _card.CustomField3 ?? string.Empty; //added since cf mapping required for repo
                CardCustomList1 = _card.CustomList1 ?? string.Empty; //added since cf mapping required for repo
                CardCustomList2 = _card.CustomList2 ?? string.Empty; //added since cf mapping required for repo
                CardCustomList3 = _card.CustomList3 ?? string.Empty; //added since cf mapping required for repo

                // With no address map, the card fields are set but the address slots keep their
                // earlier values.
                if (_card.CardAddresses == null)
                    return;

                // Slots 1 to 5 are filled only where the key exists; a missing key leaves that
                // slot untouched and keys above 5 are ignored.
                if (_card.CardAddresses.ContainsKey(1))
                     CardAddress1 = new FrmCardAddress(_card.CardAddresses[1]);
                if (_card.CardAddresses.ContainsKey(2))
                    CardAddress2 = new FrmCardAddress(_card.CardAddresses[2]);
                if (_card.CardAddresses.ContainsKey(3))
                    CardAddress3 = new FrmCardAddress(_card.CardAddresses[3]);
                if (_card.CardAddresses.ContainsKey(4))
                    CardAddress4 = new FrmCardAddress(_card.CardAddresses[4]);
                if (_card.CardAddresses.ContainsKey(5))
                    CardAddress5 = new FrmCardAddress(_card.CardAddresses[5]);
            }
        }

        /// <summary>
        /// Field that constructs from I Card value and used for lightweight mode for rendering.
        /// For simplicity, this way it allows the ducomentation more clearer and easier to follow.
        /// </summary>
        public string CardID { get; set; }

        public string CardName { get; set; }

        public string NotesFromCard { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string CardCustomField1 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string CardCustomField2 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string CardCustomField3 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string CardCustomList1 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string CardCustomList2 { get; set; }

        /// <summary>
        /// Custom list fields to be used in invoices
        /// </summary>
        public string CardCustomList3 { get; set; }

        public IFrmCardAddress CardAddress1 { get; set; }

        public IFrmCardAddress CardAddress2 { get; set; }

        public IFrmCardAddress CardAddress3 { get; set; }

        public IFrmCardAddress CardAddress4 { get; set; }

        public IFrmCardAddress CardAddress5 { get; set; }

        /// <summary>
        /// Write-only: only the first payment is copied. A null or empty list, or a null first
        /// entry, leaves the payment fields unchanged.
        /// </summary>
        public IEnumerable<PaymentDetail> Payments { set
                {
                    if (value == null)
                        return;
                    var payment = value.FirstOrDefault();
                    if (payment == null)
                        return;
                    CardNumber = payment.CardNumber;
                    ChequeNumber = payment.ChequeNumber;
                    NameonCard = payment.NameonCard;
                    PaymentNotes = payment.PaymentNotes;
                    PaymentMethod = payment.PaymentMethod;
                }
        }

        public string CardNumber { get; set; }

        public string ChequeNumber { get; set; }

        public string NameonCard { get; set; }

        public string PaymentMethod { get; set; }

        public string PaymentNotes { get; set; }

        /// <summary>
        /// Explicit interface member that exposes the non-nullable Uid as a nullable one.
        /// </summary>
        Guid? IUidable.Uid { get { return Uid; } }

        #endregion
    }
}
