using System;
using JALRANIX.DALTATRO.Common.API.Services;

namespace JALRANIX.DALTATRO.EquipmentData.Revit.API.Services.Implementation
{
    /// <summary>
    /// With this implementation of <see cref="IGenericValueRepository"/> the path will always be <see cref="String.Empty"/>. 
    /// </summary>
    public class DBPathRepositoryEmpty : IGenericValueRepository
    {
        public string GetStoredValue()
        {
            return string.Empty;
        }

        /// <summary>
        /// Storing is deliberately a no-op, so a later GetStoredValue still returns an empty
        /// string.
        /// </summary>
        public void StoreValue(string value)
        {
            
        }
    }
}
