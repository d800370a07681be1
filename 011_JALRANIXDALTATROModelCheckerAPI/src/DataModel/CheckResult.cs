/*
 * Holds the outcome of running one Check: the listed elements, an error text or a custom value.
 * From these, and from the host check's type and result condition, it derives the pass, fail or
 * report status, the tooltip text and which parts of the display are shown. The element list is
 * exposed through a sorted WPF collection view that is built on the first read of ListItemsView;
 * after that, changes to the count column, list mode or value sorting rebuild its sort
 * descriptions. Clone copies this state onto a new host check and copies each list item according
 * to its element subtype.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using CheckTypes = JALRANIX.DALTATRO.ModelChecker.API.Enums.CheckTypes;
using CheckResults = JALRANIX.DALTATRO.ModelChecker.API.Enums.CheckResults;
using ResultConditions = JALRANIX.DALTATRO.ModelChecker.API.Enums.ResultConditions;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    public class CheckResult : NotifyBase
    {
        #region Constants and Fields

        /// <summary>
        /// Null until GetItemsView first runs; UpdateSortDescriptions dereferences it, so each
        /// setter checks _viewMade before calling it.
        /// </summary>
        private CollectionViewSource _itemsSource;
        private bool _viewMade;
        private readonly Check _hostCheck;
        private bool _showCountColumn;
        private bool _showValues;
        private string _errorMessage;
        /// <summary>
        /// Used only when the list mode is Value; names always sort ascending.
        /// </summary>
        private ListSortDirection _valueSort = ListSortDirection.Descending;
        private string _resultValue;
        /// <summary>
        /// Starts at the enum's default value; UpdateSortDescriptions throws for any value other
        /// than Name or Value.
        /// </summary>
        private ListMode _listMode;

        #endregion Constants and Fields

        #region Properties

        public ObservableCollection<ElementData> ListItems { get; }

        public string ResultCustomValue
        {
            get => _resultValue;
            set
            {
                // Raises PropertyChanged only on a real change, unlike ErrorMessage and
                // ShowValues, which raise it on every set.
                if (_resultValue == value)
                {
                    return;
                }
                _resultValue = value;
                OnPropertyChanged(nameof(ResultCustomValue));
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                // HasError and Result depend on this value, but only ErrorMessage itself is
                // announced; a message made only of whitespace does not count as an error.
                _errorMessage = value;
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }

        public bool ShowCountColumn
        {
            get => _showCountColumn;
            set
            {
                _showCountColumn = value;
                OnPropertyChanged(nameof(ShowCountColumn));

                // Before the view exists there are no sort descriptions to rebuild; the first
                // GetItemsView call applies the current settings.
                if (_viewMade) UpdateSortDescriptions();
            }
        }

        public ListSortDirection ValueSorting
        {
            get => _valueSort;
            set
            {
                if (_valueSort == value)
                {
                    return;
                }

                _valueSort = value;
                OnPropertyChanged(nameof(ValueSorting));

                if (_viewMade) UpdateSortDescriptions();
            }
        }

        public bool ShowValues
        {
            get => _showValues;
            set
            {
                _showValues = value;
                OnPropertyChanged(nameof(ShowValues));
            }
        }

        public ListMode NonCountedItemsListMode
        {
            get => _listMode;
            set
            {
                if (_listMode == value)
                {
                    return;
                }

                _listMode = value;
                OnPropertyChanged(nameof(NonCountedItemsListMode));

                if (_viewMade) UpdateSortDescriptions();
            }
        }

        public bool CheckWasRun { get; set; }

        public bool HasError => !string.IsNullOrWhiteSpace(ErrorMessage);

        public bool ShowList
        {
            get
            {
                // Only list-style conditions show the list, and file-name checks never show it
                // even when they found items.
                if (_hostCheck.ResultCondition is ResultConditions.CountAndList or ResultConditions.FailMatchingElements)
                {
                    return ListItems.Any() && _hostCheck.CheckType != CheckTypes.FileName;
                }

                return false;
            }
        }

        public CheckResults Result
        {
            // Order of precedence is not run, then error, then pass or fail, then report. For
            // example, a check that ran without error, is not reporting and has three list items
            // gives Fail; with no items it gives Pass; a reporting check gives Report whatever its
            // items.
            get
            {
                if (!CheckWasRun)
                {
                    return CheckResults.NotRun;
                }

                if (HasError)
                {
                    return CheckResults.Error;
                }

                if (!_hostCheck.IsReporting)
                {
                    return !ListItems.Any() ? CheckResults.Pass : CheckResults.Fail;
                }

                return CheckResults.Report;
            }
        }

        public string ReportResultTooltip
        {
            get
            {
                switch (Result)
                {
                    case CheckResults.Pass:
                        return MCResources.Label_Pass.ToUpper();

                    case CheckResults.Fail:
                        return MCResources.Label_Fail.ToUpper();

                    case CheckResults.Error:
                        return CommonResources.Label_Error.ToUpper();

                    case CheckResults.NotRun:
                        return MCResources.Label_NotRun.ToUpper();

                    case CheckResults.Report:

                        // File and volume check types report a custom result; other types use the
                        // result condition, and any condition other than count-only or
                        // count-and-list reads as unknown.
                        switch (_hostCheck.CheckType)
                        {
                            case CheckTypes.LinkedFileLocation:
                            case CheckTypes.FileLocation:
                            case CheckTypes.FileSize:
                            case CheckTypes.VolumeComputations:
                                return MCResources.Label_CustomResult.ToUpper();

                            default:
                                switch (_hostCheck.ResultCondition)
                                {
                                    case ResultConditions.CountOnly:
                                        return MCResources.Label_Count.ToUpper();

                                    case ResultConditions.CountAndList:
                                        return MCResources.Label_CountAndList.ToUpper();

                                    default:
                                        return CommonResources.DefaultText_Unknown.ToUpper();
                                }
                        }

                    default:
                        // Reached only for values outside the CheckResults members handled above.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Returns the same cached view on every read after the first, because GetItemsView builds
        /// the source only once.
        /// </summary>
        public ICollectionView ListItemsView => GetItemsView();

        public string FailureMessage => _hostCheck.FailureMessage;

        public bool HasCustomValue => !string.IsNullOrEmpty(ResultCustomValue);

        /// <summary>
        /// The total count is hidden when a custom value replaces it, for pass-on-match conditions
        /// and for file-name checks.
        /// </summary>
        public bool ShowTotalCount => !HasCustomValue && _hostCheck.ResultCondition != ResultConditions.PassMatchingElements && _hostCheck.CheckType != CheckTypes.FileName;

        public bool ShowFailureMessage
        {
            get
            {
                if (!_hostCheck.IsReporting)
                {
                    // The `or` pattern binds before `&&`, so this needs one of the two
                    // matching-elements conditions and at least one listed item.
                    return _hostCheck.ResultCondition is ResultConditions.FailMatchingElements or ResultConditions.PassMatchingElements && ListItems.Any();
                }

                return false;
            }
        }

        #endregion Properties

        #region Constructor

        public CheckResult(Check check)
        {
            ListItems = new ObservableCollection<ElementData>();
            // The sorted view is made on first use (ListItemsView), so a result can be built and
            // read where WPF is not loaded.

            _hostCheck = check ?? throw new ArgumentNullException(nameof(check));

            CheckWasRun = false;
        }

        #endregion Constructor

        #region Other Methods
        private void UpdateSortDescriptions()
        {
            // Rebuilt from scratch so the order is always count first (when shown), then name or
            // value; with the count column on and Value mode, items sort by count descending and
            // ties by value in the ValueSorting direction.
            _itemsSource.SortDescriptions.Clear();

            if (ShowCountColumn)
            {
                _itemsSource.SortDescriptions.Add(new SortDescription("ItemsCount", ListSortDirection.Descending));
            }

            switch (NonCountedItemsListMode)
            {
                case ListMode.Name:
                    _itemsSource.SortDescriptions.Add(new SortDescription(nameof(ElementData.Name), ListSortDirection.Ascending));
                    break;

                case ListMode.Value:
                    _itemsSource.SortDescriptions.Add(new SortDescription(nameof(ElementData.Value), ValueSorting));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private ICollectionView GetItemsView()
        {
            if (_itemsSource == null)
            {
                // Because the source wraps ListItems, later additions and removals show in the
                // view without rebuilding it.
                _itemsSource = new CollectionViewSource { Source = ListItems };
                // Set before sorting so that later setter calls know the source exists.
                _viewMade = true;
                UpdateSortDescriptions();
            }
            return _itemsSource.View;
        }

        public CheckResult Clone(Check newHost)
        {
            if (newHost == null)
            {
                throw new ArgumentNullException(nameof(newHost));
            }

            // The initializer runs the public setters on a fresh instance whose view is not made
            // yet, so no sorting happens here; list mode and value sorting are not copied and keep
            // their initial values.
            var lResult = new CheckResult(newHost)
            {
                CheckWasRun = CheckWasRun,
                ErrorMessage = ErrorMessage,
                ResultCustomValue = ResultCustomValue,
                ShowCountColumn = ShowCountColumn,
                ShowValues = ShowValues
            };

            foreach (var lItem in ListItems)
            {
                // Items are copied through their own Clone methods; an item that matches neither
                // subtype is not added to the copy.
                switch (lItem)
                {
                    case ElementDataCad asCad:
                        lResult.ListItems.Add(asCad.Clone());
                        break;

                    case ElementDataRevit asRevit:
                        // The Revit element's Clone result must be cast back to ElementData before
                        // it can be added to the list.
                        lResult.ListItems.Add((ElementData)asRevit.Clone());
                        break;
                }
            }

            return lResult;
        }
        #endregion Other Methods
    }
}
