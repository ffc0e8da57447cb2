/*
 * Exposes a nullable Guid identifier, which may be null.
 */
using System;

namespace VALNEVIK.Huxley.Presentation.API
{
    public interface IUidable
    {
        Guid? Uid { get; }
    }
}
