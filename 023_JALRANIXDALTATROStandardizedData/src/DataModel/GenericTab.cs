/*
 * Base class for main tabs that are not classification databases, identified by a GenericTabs
 * value that sets the tab name, page subtext and icons. The constructor accepts only
 * GenericTabs.Options and throws for any other value. PageSubtext falls back to the shared error
 * text for anything but Options.
 */
using JALRANIX.DALTATRO.StandardizedData.API;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using System;
using System.Windows;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.Core.DataModel
{
    public abstract class GenericTab : MainTab
    {
        public GenericTabs Tab { get; }

        public override string TabName { get; }

        public string PageSubtext
        {
            get
            {
                switch (Tab)
                {
                    case GenericTabs.Options:
                        return CMResources.PageDescription_Options;
                    default:
                        return CommonResources.DefaultText_Error;
                }
            }
        }

        /// <summary>
        /// Each icon URI is recomputed on every read from Utility.GetImagePath, using the icon kind
        /// and the tab value.
        /// </summary>
        public override Uri ActiveIcon => Utility.GetImagePath(IconTypes.Inactive, Tab);

        public override Uri InactiveIcon => Utility.GetImagePath(IconTypes.Inactive, Tab);

        public override Uri DisabledIcon => Utility.GetImagePath(IconTypes.Disabled, Tab);

        private bool _enabled = true;
        public bool IsEnabled
        {
            get => _enabled;
            set
            {
                // PropertyChanged is raised only on a real change, so assigning the same value
                // triggers no binding refresh.
                if (_enabled == value)
                    return;
                _enabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        protected GenericTab(GenericTabs tab)
        {
            Tab = tab;
            if (tab == GenericTabs.Options)
            {
                TabName = CommonResources.Label_Options;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(tab), tab, null);
            }
        }
    }
}
