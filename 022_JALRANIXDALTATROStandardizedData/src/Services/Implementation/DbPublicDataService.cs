/*
 * Implements the public database source around a configuration service, which the constructor
 * requires and rejects when null; no other member is declared here.
 */
using System;
using JALRANIX.DALTATRO.Common.API.Services;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <inheritdoc cref="IDbPublicDataService" />
    public class DbPublicDataService : IDbPublicDataService
    {
        private readonly IConfigurationService _configurationService;

        public DbPublicDataService(IConfigurationService configurationService)
        {
            _configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
        }
    }
}
