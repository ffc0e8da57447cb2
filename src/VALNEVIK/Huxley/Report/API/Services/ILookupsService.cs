/*
 * Declares a lookup of the cards of one type for a user id.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface ILookupsService
    {
        IRptCardComposite GetCardList(CardType type, int userId);
    }
}
