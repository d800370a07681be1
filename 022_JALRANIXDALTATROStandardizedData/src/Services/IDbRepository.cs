/*
 * Declares the source of the built-in classification databases.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    public interface IDbRepository
    {
        List<ClassificationDatabase> GetBuiltInDatabases();
    }
}
