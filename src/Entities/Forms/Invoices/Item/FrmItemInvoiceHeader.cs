/*
 * Item-invoice form header: it inherits every header field, card mapping and computed total from
 * FrmInvoiceHeader and adds only the sequence of item lines printed beneath that header.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base;
using IFrmItemInvoiceHeader = VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item.IFrmItemInvoiceHeader;
using IFrmItemInvoiceLines = VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Item.IFrmItemInvoiceLines;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Item
{
    [Serializable]
    public class FrmItemInvoiceHeader : FrmInvoiceHeader, IFrmItemInvoiceHeader
    {
        #region Properties

        /// <summary>
        /// Stored as given; the inherited totals come from Amount and Tax, not from summing these
        /// lines.
        /// </summary>
        public IEnumerable<IFrmItemInvoiceLines> ItemInvoiceLines { get; set; }

        #endregion
    }
}
