/*
 * Checks LookupsService.GetCardList, which returns the cards of one card type with their details,
 * together with a search preference read for the given user id. InsertCard writes a card whose
 * identifier is C plus its id and whose note is built the same way. The tests add custom lists,
 * custom fields, tags, addresses and user preferences around the cards and read them back from the
 * result.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class LookupsServiceTests
    {
        /// <summary>
        /// Returns the file so that further inserts can be chained onto it.
        /// </summary>
        private static TestCompanyFile InsertCard(TestCompanyFile file, int id, CardType type, string name, string name2, string companyName, bool isIndividual)
        {
            return file.Insert("Card", new
            {
                RecordId = id, CardType = (int)type, CardIdentifier = "C" + id, Name = name, Name2 = name2,
                CompanyName = companyName, IsIndividual = isIndividual, Notes = "note " + id
            });
        }

        [Fact]
        public void GetCardList_ReturnsTheCardsOfTheAskedTypeWithTheirDetailsAndTheUsersPreference()
        {
            using (var file = new TestCompanyFile())
            {
                // Adds cards of three types, of which only the customer is expected back.
                InsertCard(file, 1, CardType.Customer, "Smith", "Jane", null, true);
                InsertCard(file, 2, CardType.Supplier, null, null, "Paper Co", false);
                InsertCard(file, 3, CardType.Employee, "Brown", "Tom", null, true);
                // List index 0 and field index 0 fill the first slots, CustomList1 and
                // CustomField1, and address location 1 is the key into CardAddresses.
                file.Insert("CustomList", new { RecordId = 1, ListType = 1, ListIndex = 0, Label = "Region" })
                    .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "North" })
                    .Insert("CardCustomListValue", new { CardId = 1, CustomListValueId = 1 })
                    .Insert("CardCustomField", new { CardId = 1, FieldIndex = 0, Value = "VIP" })
                    .Insert("CardTag", new { CardId = 1, Tag = "A" })
                    .Insert("CardTag", new { CardId = 1, Tag = "C" })
                    .Insert("CardAddress", new { CardId = 1, Location = 1, Street = "1 Main St", City = "Springfield" })
                    .Insert("UserPreference", new { UserId = 7, SearchCustomersById = true });

                var result = new LookupsService(file.CompanyFile).GetCardList(CardType.Customer, 7);

                var card = (RptCardSummary)Assert.Single(result.Cards);
                Assert.Equal((1, (int)CardType.Customer, "C1", "note 1"), (card.Id, card.Ctype, card.CardIdentifier, card.Notes));
                // Identifier holds the card's tags joined with a comma and a space.
                Assert.Equal(("North", "VIP", "A, C"), (card.CustomList1, card.CustomField1, card.Identifier));
                Assert.Equal(("1 Main St", "Springfield"), (card.CardAddresses[1].Street, card.CardAddresses[1].City));
                Assert.True(result.SearchCustomersById);
            }
        }

        [Fact]
        public void GetCardList_CardName_JoinsTheNamesOfAnIndividualAndGivesTheCompanyNameOfACompany()
        {
            using (var file = new TestCompanyFile())
            {
                // Each ignored value sits in a field the card's kind does not use: a company name
                // on an individual, and a name on a company.
                InsertCard(file, 1, CardType.Customer, "Smith", "Jane", "ignored", true);
                InsertCard(file, 2, CardType.Customer, "Jones", null, null, true);
                InsertCard(file, 3, CardType.Customer, "ignored", null, "Acme Pty Ltd", false);

                var result = new LookupsService(file.CompanyFile).GetCardList(CardType.Customer, 1);

                // An individual gives Name, a comma and Name2, or Name alone when Name2 is null.
                Assert.Equal(new[] { "Smith, Jane", "Jones", "Acme Pty Ltd" }, result.Cards.OrderBy(c => c.Id).Select(c => c.CardName));
            }
        }

        [Fact]
        public void GetCardList_CustomListValues_LandInTheSlotOfTheirListIndexAndOnlyFromCardLists()
        {
            using (var file = new TestCompanyFile())
            {
                InsertCard(file, 1, CardType.Customer, "Smith", "Jane", null, true);
                // List index 2 fills CustomList3, and the item list's Red at index 1 must not
                // reach CustomList2.
                file.Insert("CustomList", new { RecordId = 1, ListType = (int)CustomListType.CardMaintenance, ListIndex = 2, Label = "Rating" })
                    .Insert("CustomList", new { RecordId = 2, ListType = (int)CustomListType.Item, ListIndex = 1, Label = "Colour" })
                    .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "Gold" })
                    .Insert("CustomListValue", new { RecordId = 2, CustomListRecordId = 2, Value = "Red" })
                    .Insert("CardCustomListValue", new { CardId = 1, CustomListValueId = 1 })
                    .Insert("CardCustomListValue", new { CardId = 1, CustomListValueId = 2 });

                var card = Assert.Single(new LookupsService(file.CompanyFile).GetCardList(CardType.Customer, 1).Cards);

                Assert.Equal(new string[] { null, null, "Gold" }, new[] { card.CustomList1, card.CustomList2, card.CustomList3 });
            }
        }

        [Fact]
        public void GetCardList_UserWithNoStoredPreference_DoesNotSearchCustomersById()
        {
            // A preference is stored only for user 7.
            using (var file = new TestCompanyFile().Insert("UserPreference", new { UserId = 7, SearchCustomersById = true }))
            {
                // User 8 has no stored preference, so the flag is false, and with no cards in the
                // file the list is empty.
                var result = new LookupsService(file.CompanyFile).GetCardList(CardType.Customer, 8);

                Assert.False(result.SearchCustomersById);
                Assert.Empty(result.Cards);
            }
        }
    }
}
