/*
 * Abstract ledger row shared by the customer and supplier ledgers, which add no members.
 * Identifying and document fields have protected internal setters. The debit, credit, transaction,
 * balance and opening-balance figures have public setters that any caller can assign. Source maps
 * the stored JournalType number to a journal code for display.
 */
#region

using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Report.API.Entities;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public abstract class RptLedgerFacet : IRptLedgerFacet
    {
        #region IRptLedgerFacet Members

        /// <summary>
        /// Held as an int and compared against SourceJournalTypes values cast to int, so a number
        /// with no matching case is still stored.
        /// </summary>
        public int JournalType { get; protected internal set; }

        public int Id { get; protected internal set; }

        public decimal CardCurrentBalance { get; protected internal set; }

        public IRptCardSummary Card { get; protected internal set; }

        public IRptCurrency Currency { get; protected internal set; }

        public DateTime DateOccurred { get; protected internal set; }

        public string Memo { get; protected internal set; }

        public string DocumentNumber { get; protected internal set; }

        public decimal DocumentAmount { get; protected internal set; }

        public bool IsHistorical { get; protected internal set; }

        public decimal DebitAmount { get; set; }

        public decimal CreditAmount { get; set; }

        public decimal TransactionAmount { get; set; }

        public decimal Balance { get; set; }

        public decimal CardOpeningBalance { get; set; }

        public string ReferenceForCard { get; protected internal set; }

        #endregion

        public string Source
        {
            get
            {
                // Each of the six listed journal types gets a two-letter code, so Sales gives SJ.
                // Any other number gives an empty string, not null.
                switch (JournalType)
                {
                    case (int)SourceJournalTypes.General:
                        return "GJ";
                    case (int)SourceJournalTypes.Sales:
                        return "SJ";
                    case (int)SourceJournalTypes.Purchases:
                        return "PJ";
                    case (int)SourceJournalTypes.Disbursements:
                        return "CD";
                    case (int)SourceJournalTypes.Receipts:
                        return "CR";
                    case (int)SourceJournalTypes.Inventory:
                        return "IJ";
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
