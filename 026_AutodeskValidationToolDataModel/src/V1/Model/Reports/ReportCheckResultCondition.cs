namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// How a check's listed elements decide its result; the first three pass or fail, the others
    /// only report.
    /// </summary>
    public enum ReportCheckResultCondition
    {
        FailNoElements,
        FailMatchingElements,
        PassMatchingElements,
        CountOnly,
        CountAndList,
        ModelAndShowList,
        ModelWithoutList,
        CountNone,
        Info,
        NA,
        Compliance,
    }
}
