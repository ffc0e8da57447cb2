using System;
using System.Data.Common;

namespace VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories
{
    /// <summary>
    /// One report call's hold on the company file; the adapters of its repositories run in turn on
    /// its connection.
    /// </summary>
    public interface IAdapterContext : IDisposable
    {
        DbConnection DbConnection { get; }
    }
}
