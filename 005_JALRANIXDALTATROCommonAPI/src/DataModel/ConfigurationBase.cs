using System;
using System.ComponentModel;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    /// <summary>
    /// Represents the information and content of a scoping configuration file, which includes the user-selected settings and any additional information e. g. author and title.
    /// </summary>
    public class ConfigurationBase
    {
        /// <summary>
        /// Preview picture to show as a thumbnail in the ConfigManager.
        /// </summary>
        public string ImagePath { get; set; }
        /// <summary>
        /// Title of the Configuration.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Date this Configuration file was initially created.
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// Creator of this Configuration.
        /// </summary>
        public string Author { get; set; }
        /// <summary>
        /// Description field.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// The file path of the current file.
        /// </summary>
        public string     FilePath { get; set; }
        /// <summary>
        /// A virtual code that ties a configuration to the tool it belongs to; it is not meant to
        /// be translated.
        /// </summary>
        [Localizable(false)]
        public virtual string   ApplicationCode { get; set; }
    }
}
