/*
 * Customer ledger row; all data and Source come from RptLedgerFacet.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptCustomerLedger : RptLedgerFacet, IRptCustomerLedger
    {
    }
}
