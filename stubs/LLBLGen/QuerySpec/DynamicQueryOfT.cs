// Replacement of the ORM runtime, written for this project from its calls (see README): a SELECT whose
// rows the projector turns into T.
using System;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public class DynamicQuery<T> : DynamicQuery
    {
        internal DynamicQuery(DynamicQuery source, Func<ProjectionRow, T> projector)
        {
            source.CopyTo(this);
            Projector = projector;
        }

        internal Func<ProjectionRow, T> Projector { get; }
    }
}
