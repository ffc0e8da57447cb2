/*
 * TaxTransaction entity; Relations returns a new TaxTransactionRelations object on each read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    public class TaxTransactionEntity : EntityBase2
    {
        public static TaxTransactionRelations Relations => new TaxTransactionRelations();
    }
}
