/*
 * A report view of a card, holding its names, notes, custom lists, custom fields and addresses.
 * RptCardSummary implements it and derives CardName from IsIndividual, CompanyName, Name and
 * Name2.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards
{
    public interface IRptCardSummary
    {
        int Id { get; }
        string CardIdentifier { get; }
        string Name { get; }
        string Name2 { get; }
        string CompanyName { get; }
        bool IsIndividual { get; }
        string Notes { get; }
        string CardName { get; }
        string Identifier { get; }
        /// <summary>
        /// The three custom list values are the only members here with setters, so they can be
        /// filled in after the card is built.
        /// </summary>
        string CustomList1 { get; set; }
        string CustomList2 { get; set; }
        string CustomList3 { get; set; }
        string CustomField1 { get; }
        string CustomField2 { get; }
        string CustomField3 { get; }

        /// <summary>
        /// The card's addresses keyed by their location number.
        /// </summary>
        IDictionary<int, IRptAddresses> CardAddresses { get; }
    }
}
