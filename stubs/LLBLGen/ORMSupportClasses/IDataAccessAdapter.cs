// Replacement of the ORM runtime, written for this project from its calls (see README): what a query
// runs on; the fetch methods are in SD.LLBLGen.Pro.QuerySpec.Adapter.
using System;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IDataAccessAdapter : IDisposable
    {
    }
}
