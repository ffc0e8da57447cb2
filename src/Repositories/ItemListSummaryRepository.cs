using System.Data.SqlClient;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Query.AdvanceFilters;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Interfaces.Repositories;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    public class ItemListSummaryRepository
    {
        private static RptLocation ConstructLocation(int? id, string identifier, string name)
        {
            if (!id.HasValue)
            {
                return null;
            }

            return new RptLocation
            {
                Id = id.Value,
                Identifier = identifier,
                Name = name
            };
        }

        /// <summary>
        /// An inventory group is defined by an item Id and a location Id
        /// </summary>
        private class InventoryGroup
        {
            public int ItemId { get; set; }
            public int? LocationId { get; set; }

            #region Equals and hashcode override

            /// <summary>
            /// Equality uses both ItemId and LocationId, with a null LocationId matching only
            /// another null, so stock with no location forms its own group per item.
            /// </summary>
            public override bool Equals(object obj)
            {
                var model = obj as InventoryGroup;

                if (model != null)
                {
                    return model.ItemId == ItemId && model.LocationId == LocationId;
                }

                return false;
            }

            /// <summary>
            /// Hashing on ItemId alone is consistent with Equals; groups for the same item at
            /// different locations share a hash bucket.
            /// </summary>
            public override int GetHashCode()
            {
                return ItemId;
            }

            #endregion
        }

    }
}
