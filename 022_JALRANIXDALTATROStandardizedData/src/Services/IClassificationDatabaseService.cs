using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    public interface IClassificationDatabaseService
    {
        /// <summary>
        /// The database at a local path or http address.
        /// </summary>
        ClassificationDatabase GetDb(string pathOrUrl);

        /// <summary>
        /// Writes an empty pick list workbook to the path.
        /// </summary>
        ClassificationDatabase CreateDefaultDB(string path);
    }
}
