/*
 * Static helpers for the model checker. It caches a recent-file service tied to the current public
 * config code, maps the shared fields between a ConfigurationBase and a CheckSet in both
 * directions, and logs then shows an error box when AVT startup fails.
 */
using System.Windows.Threading;

using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.Extensions;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using static JALRANIX.DALTATRO.Common.Core.AutodeskMessagebox;
using System;

namespace JALRANIX.DALTATRO.ModelChecker.Core;

/// <summary>
/// Shares its name with the common UIUtility; code in this namespace that writes a bare UIUtility
/// gets this class.
/// </summary>
public static class UIUtility {

    private static IRecentFileService _recentFileManager;
    public static IRecentFileService RecentManager
    {
        get
        {
            // The cached service is rebuilt when it is null or when SharedData.PublicConfigCode
            // differs from the code it was built for. If the code changes from A to B, a new
            // service for B is created; further reads while the code stays B return the same
            // instance.
            if (_recentFileManager == null || _recentFileManager.SoftwareCode != SharedData.PublicConfigCode)
            {
                _recentFileManager = new RecentFileService(SharedData.PublicConfigCode, null);
            }
            return _recentFileManager;
        }
    }
    #region CONVERT

    /// <summary>
    /// Convert configuratio to DB
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static CheckSet GetDbFromConfig(ConfigurationBase config)
    {
        // A null FilePath is rejected as well, still reported under the name of config.
        if (config == null || config.FilePath == null)
        {
            throw new ArgumentNullException(nameof(config));
        }

        // Copies six fields, with Date mapped to LastUpdate; no other fields of the configuration
        // are carried over.
        var db = new CheckSet
        {
            Title = config.Title,
            Author = config.Author,
            LastUpdate = config.Date,
            Description = config.Description,
            FilePath = config.FilePath,
            ImagePath = config.ImagePath
        };

        return db;
    }

    /// <summary>
    /// GetConfigFromDb
    /// </summary>
    /// <param name="db"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static ConfigurationBase GetConfigFromDb(CheckSet db)
    {
        // Only a null db is rejected; a null FilePath passes through unchanged.
        if (db == null)
        {
            throw new ArgumentNullException(nameof(db));
        }

        // ApplicationCode is always "MC" because CheckSet has no such field. A config taken
        // through GetDbFromConfig and back therefore ends up with "MC" and loses any fields
        // outside the six copied ones.
        var config = new ConfigurationBase
        {
            Title = db.Title,
            Author = db.Author,
            Date = db.LastUpdate,
            Description = db.Description,
            FilePath = db.FilePath,
            ImagePath = db.ImagePath,
            ApplicationCode = "MC"
        };

        return config;
    }
    #endregion

    #region Messageboxes

    public static void NotifyAvtStartupError(Exception ex)
    {
        // The interpolation writes the exception's full text, including the stack trace, to the
        // log before the message box appears. The box offers only OK, and its result is not used.
        SharedData.Log.AddLine($"Error in AVT startup: {ex}", true, nameof(NotifyAvtStartupError));
        AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Label_AvtConnectionError, CommonResources.Description_AvtConnectionFailed,
            AutodeskMessageboxImages.Error, null, AutodeskMessageboxResults.OK, AutodeskMessageboxResults.OK);
    }

    #endregion
}
