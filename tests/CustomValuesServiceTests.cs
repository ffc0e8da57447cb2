/*
 * Tests CustomValuesService on custom lists, their values and custom fields stored under numeric
 * types. A request names the list types to read, or passes null to read every type. The data keeps
 * two lists of type 1, one of type 2, and a field of each type.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class CustomValuesServiceTests
    {
        private static TestCompanyFile CreateFile()
        {
            return new TestCompanyFile()
                .Insert("CustomList", new { RecordId = 1, ListType = 1, ListIndex = 0, Label = "Region" })
                .Insert("CustomList", new { RecordId = 2, ListType = 1, ListIndex = 1, Label = "Rating" })
                .Insert("CustomList", new { RecordId = 3, ListType = 2, ListIndex = 0, Label = "Colour" })
                .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "North" })
                .Insert("CustomListValue", new { RecordId = 2, CustomListRecordId = 2, Value = "Gold" })
                .Insert("CustomListValue", new { RecordId = 3, CustomListRecordId = 3, Value = "Red" })
                .Insert("CustomField", new { FieldType = 1, FieldIndex = 0, Label = "Birthday" })
                .Insert("CustomField", new { FieldType = 2, FieldIndex = 2, Label = "Warranty" });
        }

        [Fact]
        public void GetCustomValues_ReturnsTheListsValuesAndFieldsOfTheAskedTypesOnly()
        {
            using (var file = CreateFile())
            {
                var result = new CustomValuesService(file.CompanyFile).GetCustomValues(new[] { CustomListType.CardMaintenance });

                // Only the lists stored as type 1 come back for CardMaintenance, in ListIndex
                // order.
                Assert.Equal(new[] { "0 Region", "1 Rating" }, result.CustomLists.Select(l => l.ListIndex + " " + l.Label));
                Assert.All(result.CustomLists, l => Assert.Equal(CustomListType.CardMaintenance, l.ListType));
                // North and Gold carry the indexes 0 and 1 of their lists, Region and Rating.
                // Red's list is of the other type and is left out.
                Assert.Equal(new[] { "0 North", "1 Gold" }, result.CustomListValues.Select(v => v.ListIndex + " " + v.Value));
                var field = Assert.Single(result.CustomFields);
                Assert.Equal((CustomFieldType.CardMaintenance, 0, "Birthday"), (field.FieldType, field.FieldIndex, field.Label));
            }
        }

        [Fact]
        public void GetCustomValues_TypeWithNoLists_ReturnsEmptyCollections()
        {
            // The only list is of type 1, so asking for Item finds no lists or values. No fields
            // exist in this file at all.
            using (var file = new TestCompanyFile()
                .Insert("CustomList", new { RecordId = 1, ListType = 1, ListIndex = 0, Label = "Region" })
                .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "North" }))
            {
                var result = new CustomValuesService(file.CompanyFile).GetCustomValues(new[] { CustomListType.Item });

                Assert.Empty(result.CustomLists);
                Assert.Empty(result.CustomListValues);
                Assert.Empty(result.CustomFields);
            }
        }

        [Fact]
        public void GetCustomValues_NullTypes_ReadsEveryType()
        {
            using (var file = CreateFile())
            {
                var result = new CustomValuesService(file.CompanyFile).GetCustomValues(null);

                Assert.Equal(3, result.CustomLists.Count());
                // Values come back in record order across all types.
                Assert.Equal(new[] { "North", "Gold", "Red" }, result.CustomListValues.Select(v => v.Value));
                Assert.Equal(new[] { "Birthday", "Warranty" }, result.CustomFields.Select(f => f.Label));
            }
        }
    }
}
