namespace Autodesk.BIT.Common.DataModel.V1.Model.Files
{
    /// <summary>
    /// How should the output file be renamed?
    /// </summary>
    public enum FileDestinationNamingType
    {
        /// <summary>
        /// Use the filename specified in the original job
        /// </summary>
        None,

        /// <summary>
        /// Overwrite the input file. This only works for "create file from template" type jobs.
        /// </summary>
        Overwrite,

        /// <summary>
        /// Just append the date to the file. Use with "process file".
        /// </summary>
        AppendTimestamp
    }
}
