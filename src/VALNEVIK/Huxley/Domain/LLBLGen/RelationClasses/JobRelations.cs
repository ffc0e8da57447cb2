/*
 * Relations that join Job.RecordId to the JobId on business event lines, purchase order lines and
 * purchase quote lines, each built anew on every read with the job key first.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses
{
    public class JobRelations
    {
        public IEntityRelation BusinessEventLineEntityUsingJobId => new EntityRelation(JobFields.RecordId, BusinessEventLineFields.JobId);
        public IEntityRelation PurchaseOrderLineEntityUsingJobId => new EntityRelation(JobFields.RecordId, PurchaseOrderLineFields.JobId);
        public IEntityRelation PurchaseQuoteLineEntityUsingJobId => new EntityRelation(JobFields.RecordId, PurchaseQuoteLineFields.JobId);
    }
}
