/*
 * Classification database configuration whose ApplicationCode is always "CM". The constructor only
 * copies its five arguments into inherited properties. BuiltInType keeps its enum default (zero)
 * until something sets it.
 */
using System;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;

namespace JALRANIX.DALTATRO.StandardizedData.API.DataModel
{
    /// <summary>
    /// A classification database workbook, local or at an http address.
    /// </summary>
    public class ClassificationDatabase : ConfigurationBase
    {
        public override string ApplicationCode => "CM";

        public BuiltInDatabases BuiltInType { get; set; }

        public ClassificationDatabase(string title, string author, DateTime date, string filePath, string description)
        {
            Title = title;
            Author = author;
            Date = date;
            FilePath = filePath;
            Description = description;
        }
    }
}
