// Replacement of the ORM runtime, written for this project from its calls (see README): the base of
// the data model's entity classes.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public abstract class EntityBase2
    {
    }
}
