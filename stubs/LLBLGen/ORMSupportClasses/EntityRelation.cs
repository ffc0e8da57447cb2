// Replacement of the ORM runtime, written for this project from its calls (see README): the relation
// of a primary key field and the foreign key field that refers to it; a join adds whichever of the two
// entities the query does not hold yet.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public class EntityRelation : IEntityRelation
    {
        public EntityRelation(EntityField2 primaryKeyField, EntityField2 foreignKeyField)
        {
            PrimaryKeyField = primaryKeyField;
            ForeignKeyField = foreignKeyField;
        }

        internal EntityField2 PrimaryKeyField { get; }
        internal EntityField2 ForeignKeyField { get; }
    }
}
