/*
 * Abstract base for each tool's settings: subclasses give a fixed ApplicationCode, and every
 * instance starts with public databases shown and no local database folders.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    public abstract class DALTATROToolSettingsBase
    {
        [Localizable(false)]
        public abstract string ApplicationCode { get; }

        public bool                ShowPublicDbs  { get; set; }
        public List<string>        LocalDbFolders { get; set; }

        protected DALTATROToolSettingsBase()
        {
            LocalDbFolders = new List<string>();
            ShowPublicDbs  = true;
        }
    }
}
