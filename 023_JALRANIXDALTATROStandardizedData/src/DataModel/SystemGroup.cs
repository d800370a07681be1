/*
 * Collects the classification systems that share one SystemFunctions value into a single tab-like
 * item. It holds a display name, page subtext, enabled and visible flags, icons and the currently
 * selected system. The function is fixed at construction. A collection-changed handler throws when
 * newly added ClassificationSystem items carry a different function. Enabled, visible and
 * selected-system setters raise PropertyChanged only when the value actually changes.
 */
using System;
using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using System.Linq;
using JALRANIX.DALTATRO.StandardizedData.API;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.StandardizedData.Core.DataModel
{
    public class SystemGroup : NotifyBase
    {
        public string TabName => Function.GetDisplayFunction();

        public SystemFunctions Function { get; }

        public string PageSubtext
        {
            get
            {
                // The localized select-classification prompt is prefixed to a description for the
                // function. Functions other than Contact, Facility, Space and Element get the
                // error text alone, without the prefix.
                var text = CMResources.Label_SelectClassification;
                switch (Function)
                {
                    case SystemFunctions.Contact:
                        return text + CMResources.PageDescription_Contacts;
                    case SystemFunctions.Facility:
                        return text + CMResources.PageDescription_Facility;
                    case SystemFunctions.Space:
                        return text + CMResources.PageDescription_Space;
                    case SystemFunctions.Element:
                        return text + CMResources.PageDescription_Element;
                    default:
                        return CommonResources.DefaultText_Error;
                }
            }
        }

        private bool _enabled = true;
        public bool IsEnabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        private bool _visible = true;
        public bool IsVisible
        {
            get => _visible;
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }


        public ObservableCollection<ClassificationSystemVM> ClassificationSystems { get; }

        /// <summary>
        /// Both are computed from the collection on each read.
        /// </summary>
        public bool IsEmpty => !ClassificationSystems.Any();

        public bool NotEmpty => ClassificationSystems.Any();

        

        /// <summary>
        /// Null until assigned. SystemGrouper sets it to the first system of the group after
        /// filling the collection.
        /// </summary>
        private ClassificationSystemVM _selectedSystem;
        public ClassificationSystemVM SelectedSystem
        {
            get => _selectedSystem;
            set
            {
                if (_selectedSystem == value)
                    return;
                _selectedSystem = value;
                OnPropertyChanged(nameof(SelectedSystem));
            }
        }

        public SystemGroup(SystemFunctions function)
        {
            // The handler is attached before Function is assigned. This order works because
            // nothing can add items until the constructor has returned.
            ClassificationSystems = new ObservableCollection<ClassificationSystemVM>();
            ClassificationSystems.CollectionChanged += ClassificationSystems_CollectionChanged;
            Function = function;
        }

        private void ClassificationSystems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removals and resets carry no new items, so they are ignored.
            if (e.NewItems == null)
                return;
            // Only new items that are ClassificationSystem instances are compared. For example, a
            // Space system added to a Contact group makes the handler throw, and the warning text
            // lists the mismatched functions and the group's function.
            var invalid = e.NewItems.OfType<ClassificationSystem>().Where(x => x.Function != Function).ToList();
            if (!invalid.Any())
                return;
            var str = string.Join(", ", invalid.Select(x => x.Function.GetDisplayFunction()));
            throw new Exception(string.Format(CMResources.Warning_GroupTypeError, str, Function.GetDisplayFunction()));
        }

        public Uri IconActive => Utility.GetImagePath(IconTypes.Active, Function);

        public Uri IconInactive => Utility.GetImagePath(IconTypes.Inactive, Function);

        public Uri IconDisabled => Utility.GetImagePath(IconTypes.Disabled, Function);
    }
}
