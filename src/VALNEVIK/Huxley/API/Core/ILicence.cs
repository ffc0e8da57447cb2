using System;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The company file's licence record.
    /// </summary>
    public interface ILicence
    {
        Guid? DataFileGuid { get; }

        VALNEVIK.Huxley.API.Configuration.IProductProfile ProductProfile { get; }
    }
}
