/*
 * A serializable card record for reports that implements IRptCardSummary with public setters on
 * every stored member. CardName is not stored: each read calls CardHelper.GetCardName with
 * IsIndividual, CompanyName, Name and Name2, so changing any of those changes the name shown.
 * Ctype is an extra integer member that the interface lacks.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Report.Services.Repositories;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards
{
    /// <summary>
    /// A card as the reports show it.
    /// </summary>
    [Serializable]
    public class RptCardSummary : IRptCardSummary
    {
        public int Id { get; set; }
        /// <summary>
        /// The stored card type value.
        /// </summary>
        public int Ctype { get; set; }
        public string CardIdentifier { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string CompanyName { get; set; }
        public bool IsIndividual { get; set; }
        public string Notes { get; set; }
        public string CardName => CardHelper.GetCardName(IsIndividual, CompanyName, Name, Name2);
        /// <summary>
        /// The card's tags.
        /// </summary>
        public string Identifier { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        /// <summary>
        /// No dictionary is created here, so CardAddresses stays null until one is assigned.
        /// </summary>
        public IDictionary<int, IRptAddresses> CardAddresses { get; set; }
    }
}
