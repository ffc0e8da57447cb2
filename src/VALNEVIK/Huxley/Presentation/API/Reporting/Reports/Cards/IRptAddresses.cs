/*
 * A read-only view of one address, made of thirteen string members with getters only. RptAddresses
 * implements it with setters, and IRptCardSummary.CardAddresses maps location numbers to these.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards
{
    /// <summary>
    /// One of a card's addresses with its contact details.
    /// </summary>
    public interface IRptAddresses
    {
        string Street { get; }
        string City { get; }
        string State { get; }
        string PostalCode { get; }
        string Country { get; }
        string Phone1 { get; }
        string Phone2 { get; }
        string Phone3 { get; }
        string Fax { get; }
        string Email { get; }
        string WebAddress { get; }
        string ContactName { get; }
        string Salutation { get; }
    }
}
