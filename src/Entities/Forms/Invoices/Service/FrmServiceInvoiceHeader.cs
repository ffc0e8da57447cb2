/*
 * Service-invoice form header: it inherits every header field, card mapping and computed total
 * from FrmInvoiceHeader and adds only the sequence of service lines printed beneath it.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Service;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Item;
using IFrmServiceInvoiceHeader = VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Service.IFrmServiceInvoiceHeader;
using IFrmServiceInvoiceLines = VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Item.IFrmServiceInvoiceLines;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Service
{
    [Serializable]
    public class FrmServiceInvoiceHeader : FrmInvoiceHeader, IFrmServiceInvoiceHeader
    {
        #region Properties

        /// <summary>
        /// The element type is the presentation-layer service line interface chosen by the alias
        /// above, not the Report API one.
        /// </summary>
        public IEnumerable<IFrmServiceInvoiceLines> ServiceInvoiceLines { get; set; }

        #endregion
    }
}
