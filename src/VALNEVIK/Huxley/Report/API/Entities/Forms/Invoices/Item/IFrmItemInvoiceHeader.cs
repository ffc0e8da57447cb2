/*
 * Item invoice header that inherits every IFrmInvoiceHeader member and adds none.
 */
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base;

namespace VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item
{
    public interface IFrmItemInvoiceHeader : IFrmInvoiceHeader
    {
    }
}
