// Replacement of the ORM runtime, written for this project from its calls (see README): a field or
// function value that a projection selects under a name.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IEntityField2 : IEntityFieldCore
    {
    }
}
