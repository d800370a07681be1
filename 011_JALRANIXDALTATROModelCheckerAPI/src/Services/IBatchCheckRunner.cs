/*
 * Contract for running one check set over a collection of file settings and returning a report
 * run, with progress raised through an event.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services;

public interface IBatchCheckRunner
{
    event ProgressChangedDelegate ProgressChanged;
    /// <summary>
    /// Errors come back through the out list alongside the returned report.
    /// </summary>
    ReportRun RunChecks(IEnumerable<FileCheckSetting> files, CheckSet checkSet, out List<Exception> errors);
}
