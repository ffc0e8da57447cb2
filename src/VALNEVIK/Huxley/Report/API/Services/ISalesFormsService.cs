/*
 * Declares the sales form reads: item invoices, pre-printed or with payment options, and service
 * invoices, each chosen by one FormFilterParameters value and returned as invoice headers.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Service;
using VALNEVIK.Huxley.Report.API.FilterProperties.Form;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface ISalesFormsService
    {
        IEnumerable<IFrmItemInvoiceHeader> GetPrePrintedItemInvoice(FormFilterParameters parameters);
        IEnumerable<IFrmServiceInvoiceHeader> GetServiceInvoice(FormFilterParameters parameters);
        IEnumerable<IFrmItemInvoiceHeader> GetPaymentOptionsInvoice(FormFilterParameters parameters, bool isElectronicPaymentsEnabled);
    }
}
