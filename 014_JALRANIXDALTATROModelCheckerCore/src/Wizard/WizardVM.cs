/*
 * Drives a step-by-step wizard that builds one Check a page at a time and hands it to subscribers
 * of WizardComplete. GeneratePage creates each page by id and wires its Continue event to
 * pg_Continue. pg_Continue reads the answer on the page being left, adds any resulting Filter
 * objects to the check under construction, creates the next page and starts a slide transition.
 * NextPage_TransitionComplete then promotes the incoming page to CurrentPage, and arriving back on
 * START discards the check and history. Earlier answers are kept in fields (_checkMode,
 * _disciplineFilter, _includeMode) that shape later pages and filters, so pages only make sense in
 * the order their ids link them.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class WizardVM : NotifyBase
    {
        #region Declared Events
        /// <summary>
        /// Receives the finished check from Finish. It is the same Check instance the wizard built,
        /// with name, description and failure text copied from the DONE page.
        /// </summary>
        public delegate void WizardCompleteDelegate(WizardVM sender, Check constructedCheck);
        /// <summary>
        /// Raised only by CancelWizard. The wizard changes none of its own state when it fires.
        /// </summary>
        public delegate void CancelDelegate(WizardVM sender);
        /// <summary>
        /// Raised at the end of every completed page transition, after CurrentPage has been
        /// replaced and NextPage cleared.
        /// </summary>
        public delegate void ForceCommandRequeryDelegate(WizardVM sender);

        public event WizardCompleteDelegate WizardComplete;
        public event CancelDelegate Cancel;
        public event ForceCommandRequeryDelegate ForceCommandRequery;
        #endregion

        #region Private Variables
        /// <summary>
        /// Set by the FILTER answer. While true, filters built later use Operators.And; while
        /// false, they use Operators.Not. It starts true and is set back to true whenever START
        /// becomes current again. It persists across REPEAT loops until FILTER is answered again.
        /// </summary>
        private bool _includeMode = true;
        /// <summary>
        /// Set from the S100 answer. It decides which category filter the ELEMENT list preselects
        /// and which options the MODEL page offers. The S100 coordination option carries no
        /// AnswerArgs, so choosing it leaves this value as it was. Arriving on START does not reset
        /// it.
        /// </summary>
        private WizardEnums.S100PageOptions _checkMode = WizardEnums.S100PageOptions.ElementCheck;
        /// <summary>
        /// Set from the E001 answer. It picks the ELEMENT preselection for element checks and
        /// enables the structural-type option on MODEL. Its initial value, All, matches no case in
        /// the ELEMENT generation.
        /// </summary>
        private WizardEnums.CategoryOptions _disciplineFilter = WizardEnums.CategoryOptions.All;
        /// <summary>
        /// Holds the pages left by pg_Continue, oldest first, so index 0 is the START page once a
        /// step has been taken. GoBack pops the last entry and StartOver reuses the first. The list
        /// is cleared when START becomes current.
        /// </summary>
        private readonly List<OptionPageVM> _buildHistory = new List<OptionPageVM>();
        private OptionPageVM _current;
        /// <summary>
        /// Non-null only while a slide is running. NextPage_TransitionComplete moves it into
        /// CurrentPage and then sets it back to null.
        /// </summary>
        private OptionPageVM _next;
        /// <summary>
        /// Created when START is answered and set to null when START becomes current again.
        /// GeneratePage for DONE, GetFilterForPage and GetInstanceFilter all read it or bind new
        /// filters to it, so they rely on START having been answered first.
        /// </summary>
        private Check _buildingCheck;
        private bool _showWizardVan;
        /// <summary>
        /// Counts down the 1500 ms after which ShowWizardVan is switched back off.
        /// </summary>
        private System.Timers.Timer _vanTimer;
        #endregion

        #region Public Properties
        public OptionPageVM CurrentPage
        {
            get
            {
                return _current;
            }
            set
            {
                // Reference-equality guard: assigning the page that is already current raises no
                // PropertyChanged.
                if (_current == value) { return; }
                _current = value;
                OnPropertyChanged();
            }
        }

        public OptionPageVM NextPage
        {
            get
            {
                return _next;
            }
            set
            {
                if (_next == value) { return; }
                // Also assigned null after every transition, which notifies bindings that no
                // incoming page exists any more.
                _next = value;
                OnPropertyChanged();
            }
        }

        public bool ShowWizardVan
        {
            get
            {
                return _showWizardVan;
            }
            set
            {
                if (_showWizardVan == value) { return; }
                _showWizardVan = value;
                OnPropertyChanged();

                // Only switching the flag on starts a timer. Switching it off, as the timer
                // handler does, just raises the notification.
                if (!value) { return; }
                // An earlier timer is stopped and disposed, so a repeated trigger restarts the
                // countdown instead of leaving two timers both resetting the flag.
                if (_vanTimer != null)
                {
                    _vanTimer.Stop();
                    _vanTimer.Dispose();
                }
                // AutoReset keeps its default, so Elapsed repeats every 1500 ms until the next
                // trigger replaces the timer. After the first firing, the equality guard above
                // turns each repeat into a no-op.
                _vanTimer = new System.Timers.Timer(1500);
                _vanTimer.Elapsed += _vanTimer_Elapsed;
                _vanTimer.Start();
            }
        }
        #endregion

        #region Construction
        public WizardVM()
        {
            // The wizard always opens on START. The showFilterOnRepeat argument only affects a
            // REPEAT page, so it has no effect here.
            CurrentPage = GeneratePage(WizardEnums.PageIds.START, showFilterOnRepeat: true);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns to the page most recently left. Filters are recorded in the AddedFilters of
        /// whichever page was current when pg_Continue added them, and that same page is the one
        /// pushed to history. Removing pr.AddedFilters therefore undoes exactly what leaving pr
        /// contributed, before the user answers it again. The method does nothing when history is
        /// empty, as on the START page.
        /// </summary>
        public void GoBack()
        {
            var pr = _buildHistory.LastOrDefault();
            if (pr == null) { return; }
            foreach (var fltr in pr.AddedFilters)
            {
                // _buildingCheck is non-null here: history only gains entries in pg_Continue after
                // START was answered, and START creates the check. The check is nulled together
                // with clearing the history.
                _buildingCheck.Filters.Remove(fltr);
            }
            // If the popped page is START, history is now empty, and the completion handler also
            // discards the check once the slide ends.
            _buildHistory.Remove(pr);
            // Places the returning page one full width to the left, mirroring the forward
            // placement in pg_Continue. For example, FullWidth 800 gives a margin of (-800, 0,
            // 800, 0).
            pr.Margin = new Thickness(CurrentPage.FullWidth * -1, 0, CurrentPage.FullWidth, 0);
            NextPage = pr;
            NextPage.FullWidth = CurrentPage.FullWidth;
            // Subscribed once per transition. NextPage_TransitionComplete unsubscribes, so a page
            // reused from history does not gather duplicate handlers.
            NextPage.TransitionComplete += NextPage_TransitionComplete;
            // Both calls pass false as the second argument, where pg_Continue passes true, so the
            // pages swipe in the opposite direction.
            CurrentPage.Swipe(true, false);
            NextPage.Swipe(false, false);
        }

        /// <summary>
        /// Jumps straight back to the first page in history, which is the START page object the
        /// wizard opened with. Filters are not removed one by one here. When START's transition
        /// completes, the handler drops the whole check and clears history instead. The method does
        /// nothing if no step has been taken yet.
        /// </summary>
        public void StartOver()
        {
            var pr = _buildHistory.FirstOrDefault();
            if (pr == null) { return; }
            // Same leftward placement as GoBack, so the START page slides in from the left over
            // the current page.
            pr.Margin = new Thickness(CurrentPage.FullWidth * -1, 0, CurrentPage.FullWidth, 0);
            pr.FullWidth = CurrentPage.FullWidth;
            NextPage = pr;
            NextPage.TransitionComplete += NextPage_TransitionComplete;
            CurrentPage.Swipe(true, false);
            NextPage.Swipe(false, false);
        }

        /// <summary>
        /// Completes only while the DONE page is current; from any other page it returns silently.
        /// It copies the text entered on DONE into the check, marks the check required and checked,
        /// and raises WizardComplete with the same instance. It neither navigates nor resets, so
        /// the instance stays in _buildingCheck until START becomes current again.
        /// </summary>
        public void Finish()
        {
            if (!(CurrentPage is PageDone pr)) { return; }
            _buildingCheck.Name = pr.Name;
            _buildingCheck.Description = pr.Description;
            _buildingCheck.FailureMessage = pr.FailText;
            _buildingCheck.IsRequired = true;
            _buildingCheck.IsChecked = true;
            WizardComplete?.Invoke(this, _buildingCheck);
        }

        /// <summary>
        /// Only raises Cancel. Pages, history and the partly built check are left as they are.
        /// </summary>
        public void CancelWizard()
        {
            Cancel?.Invoke(this);
        }
        #endregion

        #region Private Event Handlers
        /// <summary>
        /// Handles every page's Continue event, which carries the id of the next page and optional
        /// data for it. It first reads the answer on CurrentPage by PageId. Some pages only set
        /// wizard fields; others build filters, add them to the check and record them in that
        /// page's AddedFilters for GoBack. It then generates the next page, passes continueArgs
        /// into it, pushes CurrentPage onto history and starts the slide. The switch reads
        /// CurrentPage rather than sender, so it relies on Continue coming from the page being
        /// shown.
        /// </summary>
        private void pg_Continue(OptionPageVM sender, string nextPageId, object continueArgs)
        {
            switch (CurrentPage.PageId)
            {
                case WizardEnums.PageIds.START:
                    // A fresh check is created for each run. ResultCondition is unboxed from the
                    // chosen START option; all four START options carry a ResultConditions value,
                    // so the cast matches.
                    _buildingCheck = new Check(null, null);
                    _buildingCheck.ResultCondition = (ResultConditions)(((PageQuestions)CurrentPage).SelectedOption.AnswerArgs);
                    break;
                case WizardEnums.PageIds.S100:
                    // The S100 coordination option has no AnswerArgs, so it leaves _checkMode
                    // unchanged. Its NextPageId leads to M240 instead.
                    if (((PageQuestions)CurrentPage).SelectedOption.AnswerArgs == null) { break; }
                    _checkMode = (WizardEnums.S100PageOptions)(((PageQuestions)CurrentPage).SelectedOption.AnswerArgs);
                    break;
                case WizardEnums.PageIds.M240:
                    // For M240, GetFilterForPage returns one or two filters. It also overwrites
                    // the check's name and description for the chosen coordination option.
                    var pr = CurrentPage as PageQuestions;
                    var fltrM1 = GetFilterForPage(pr);
                    fltrM1.ForEach(x =>
                    {
                        _buildingCheck.Filters.Add(x);
                    });
                    CurrentPage.AddedFilters.AddRange(fltrM1);
                    break;
                case WizardEnums.PageIds.ELEMENT:
                    // Produces one filter per checked list item. If nothing is checked the list is
                    // empty and nothing is added.
                    var fltr = GetFilterForPage(CurrentPage);
                    fltr.ForEach(x => { _buildingCheck.Filters.Add(x); });
                    CurrentPage.AddedFilters.AddRange(fltr);
                    break;
                case WizardEnums.PageIds.E001:
                    // Unboxes the discipline chosen on E001. It later picks the ELEMENT
                    // preselection and gates the structural-type option on MODEL.
                    _disciplineFilter = (WizardEnums.CategoryOptions)(((PageQuestions)CurrentPage).SelectedOption.AnswerArgs);
                    break;
                case WizardEnums.PageIds.FILTER:
                    // The include/exclude choice applies to every filter built after this point,
                    // including later REPEAT passes, until FILTER is answered again.
                    _includeMode = (bool)((PageQuestions)CurrentPage).SelectedOption.AnswerArgs;
                    break;
                case WizardEnums.PageIds.MODEL:
                    // Only MODEL options flagged GenerateInstanceFilter add the instance filter:
                    // room/space, phase, level, host, view, workset, option and structural type.
                    // The parameter and family-name options do not.
                    if (!((PageQuestions)CurrentPage).SelectedOption.GenerateInstanceFilter) { break; }
                    var fltrMod1 = GetInstanceFilter();
                    _buildingCheck.Filters.Add(fltrMod1);
                    CurrentPage.AddedFilters.Add(fltrMod1);
                    break;
                case WizardEnums.PageIds.E110:
                    // True, the first E110 option, moves on to FILTER without adding a filter.
                    // False goes to DONE, and first restricts the check to non-type elements
                    // through GetInstanceFilter.
                    if ((bool)((PageQuestions)CurrentPage).SelectedOption.AnswerArgs) { break; }
                    var fltrE110 = GetInstanceFilter();
                    _buildingCheck.Filters.Add(fltrE110);
                    CurrentPage.AddedFilters.Add(fltrE110);
                    break;
                case WizardEnums.PageIds.E210:
                    // When the page is not a PageParameter, or is marked UserDefined, nothing is
                    // added here. The USER DEFINED case below builds its filter from a source page
                    // instead. That page reaches PageUserDefined through SetSourcePage when
                    // continueArgs is an OptionPageVM.
                    if (!(CurrentPage is PageParameter paramPage) || paramPage.UserDefined) { break; }
                    var fltr210 = GetFilterForPage(paramPage)[0];
                    _buildingCheck.Filters.Add(fltr210);
                    CurrentPage.AddedFilters.Add(fltr210);
                    break;
                // Each of these ids has a case in GetFilterForPage that returns exactly one
                // filter, so taking [0] takes all of it.
                case WizardEnums.PageIds.E300:
                case WizardEnums.PageIds.E400:
                case WizardEnums.PageIds.E240:
                case WizardEnums.PageIds.E340:
                case WizardEnums.PageIds.E250:
                case WizardEnums.PageIds.E350:
                case WizardEnums.PageIds.E320:
                    var fltrY = GetFilterForPage(CurrentPage)[0];
                    _buildingCheck.Filters.Add(fltrY);
                    CurrentPage.AddedFilters.Add(fltrY);
                    break;
                case WizardEnums.PageIds.E330:
                    // As with E210, a page marked UserDefined adds no filter here.
                    if (!(CurrentPage is PageLevel levelPage) || levelPage.UserDefined) { break; }
                    var fltr330 = GetFilterForPage(CurrentPage)[0];
                    _buildingCheck.Filters.Add(fltr330);
                    CurrentPage.AddedFilters.Add(fltr330);
                    break;
                case WizardEnums.PageIds.NAME:
                    // Same UserDefined rule as E210 and E330. Otherwise the NAME page yields one
                    // filter, whose category follows the ObjectType the page was given.
                    if (!(CurrentPage is PageName namePage) || namePage.UserDefined) { break; }
                    var fltrX = GetFilterForPage(CurrentPage)[0];
                    _buildingCheck.Filters.Add(fltrX);
                    CurrentPage.AddedFilters.Add(fltrX);
                    break;
                // Builds the filter as the source page would, then overrides its field title,
                // default value and validation with what the user entered, and flags
                // FieldIsUserDefined. SourcePage must have an id that GetFilterForPage handles,
                // because a null result would be indexed. First throws InvalidOperationException
                // when no parameter type is checked.
                case "USER DEFINED":
                    if (!(CurrentPage is PageUserDefined page)) { break; }
                    var fltrU = GetFilterForPage(page.SourcePage)[0];
                    fltrU.FieldIsUserDefined = true;
                    fltrU.FieldTitle = page.FieldName;
                    fltrU.Value = page.DefaultValue;
                    fltrU.Validation = (ValidationTypes)page.ParameterTypes.First(x => x.IsChecked).Id;
                    _buildingCheck.Filters.Add(fltrU);
                    CurrentPage.AddedFilters.Add(fltrU);
                    break;
                // Finish raises WizardComplete, and execution still continues to the generation
                // step below. If nextPageId matches no case, GeneratePage returns null and the
                // method ends without navigating.
                case WizardEnums.PageIds.DONE:
                    Finish();
                    break;
                default:
                    break;
            }
            // False only when leaving E110 with its false answer. Because && short-circuits, the
            // PageQuestions cast runs only when the page id is E110. The flag decides whether a
            // generated REPEAT page offers looping back to FILTER.
            var showInstFlt = !(CurrentPage.PageId == WizardEnums.PageIds.E110 && !(bool)((PageQuestions)CurrentPage).SelectedOption.AnswerArgs);
            var pgGen = GeneratePage(nextPageId, showInstFlt);
            // An id that matches no case yields null. The wizard then stays on CurrentPage and
            // history is unchanged, though any filters added above remain on the check.
            if (pgGen == null) { return; }
            // The data meant for the new page is matched by runtime type. A value whose type does
            // not fit the generated page is ignored.
            if (continueArgs != null)
            {
                switch (continueArgs)
                {
                    // Tells every option of a PageQuestions page whether the flow concerns rooms
                    // or spaces. E400's filter later reads this back through
                    // SelectedOption.RoomSpaceOption to choose Categories.Room or
                    // Categories.Space.
                    case WizardEnums.RoomSpaceOptions roomSpace:
                        if (pgGen is PageQuestions pr1)
                        {
                            foreach (var op in pr1.Options)
                            {
                                op.SetRoomOrSpace(roomSpace);
                            }
                        }
                        break;
                    // Tells the NAME page what it names and whether it compares a number.
                    // GetFilterForPage maps ObjectType to a filter category, and maps IsNumber to
                    // the Number property for rooms and spaces.
                    case NamingArgs namingA:
                        if (pgGen is PageName pr2)
                        {
                            pr2.IsNumber = namingA.IsNumber;
                            pr2.ObjectType = namingA.ObjectType;
                        }
                        break;
                    // Gives a PageUserDefined the page whose filter it will complete, which
                    // pg_Continue later reads back as SourcePage.
                    case OptionPageVM pageVm:
                        if (pgGen is PageUserDefined pu)
                        {
                            pu.SetSourcePage(pageVm);
                        }
                        break;
                    default:
                        break;
                }
            }
            // Starts the new page one width to the right; for example, FullWidth 800 gives (800,
            // 0, -800, 0). The width is copied so both pages move across the same distance.
            pgGen.Margin = new Thickness(CurrentPage.FullWidth, 0, CurrentPage.FullWidth * -1, 0);
            pgGen.FullWidth = CurrentPage.FullWidth;
            // The page being left is pushed before the swap, so GoBack can return to it and remove
            // the filters recorded in its AddedFilters.
            _buildHistory.Add(CurrentPage);
            NextPage = pgGen;
            NextPage.TransitionComplete += NextPage_TransitionComplete;
            // Forward transitions pass true as the second argument; GoBack and StartOver pass
            // false.
            CurrentPage.Swipe(true, true);
            NextPage.Swipe(false, true);

            // Reads the modifier keys as they are at the moment Continue is handled, on both the
            // left and right side of the keyboard.
            var altDown = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);
            var ctrlDown = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            var shiftDown = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

            // The flag turns on only when Alt, Ctrl and Shift are all held together. If any one of
            // them is up, the method returns here.
            if (!altDown || !ctrlDown || !shiftDown) { return; }

            ShowWizardVan = true;
        }

        /// <summary>
        /// Runs when the incoming page finishes its slide. Unsubscribing first matters because
        /// pages from history are subscribed again each time they return. Arriving on START resets
        /// the run: the check is discarded, history is cleared and include mode is restored.
        /// _checkMode and _disciplineFilter are left for the next S100 and E001 answers to
        /// overwrite.
        /// </summary>
        private void NextPage_TransitionComplete(OptionPageVM sender)
        {
            sender.TransitionComplete -= NextPage_TransitionComplete;
            if (sender.PageId == WizardEnums.PageIds.START)
            {
                _buildingCheck = null;
                _buildHistory.Clear();
                _includeMode = true;
            }
            // This is the only place CurrentPage advances. Between a Continue and this callback,
            // CurrentPage is still the page that was left.
            CurrentPage = sender;
            NextPage = null;
            // Raised after the swap, so listeners see the new CurrentPage and the cleared
            // NextPage.
            ForceCommandRequery?.Invoke(this);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the page for an id. The options' NextPageId values, or the page's own
        /// NextPageId, define the graph of the wizard. Some pages vary with _checkMode and
        /// _disciplineFilter chosen earlier. Every created page has Continue wired to pg_Continue
        /// once: in the E110 case, which returns early, or at the end. An id that matches no case,
        /// including null, returns null.
        /// </summary>
        private OptionPageVM GeneratePage(string pageId, bool showFilterOnRepeat = true)
        {
            OptionPageVM pg = null;
            switch (pageId)
            {
                case WizardEnums.PageIds.START:
                    // The four START options all lead to S100. They differ only in the
                    // ResultConditions value that pg_Continue stores on the new check.
                    pg = new PageQuestions()
                    {
                        PageId = WizardEnums.PageIds.START,
                        Options =
                        {
                            new Option()
                            {
                                NextPageId = WizardEnums.PageIds.S100,
                                AnswerArgs = ResultConditions.FailMatchingElements,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.Start_Matching),
                                PrimaryText = MCResources.Wizard_Pages_Start_Matching_PrimaryText,
                                DescriptionText = string.Empty
                            },
                            new Option()
                            {
                                NextPageId = WizardEnums.PageIds.S100,
                                AnswerArgs = ResultConditions.FailNoElements,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.Start_NotFound),
                                PrimaryText = MCResources.Wizard_Pages_Start_NoMatching_PrimaryText,
                                DescriptionText = string.Empty
                            },
                            new Option()
                            {
                                NextPageId =WizardEnums.PageIds.S100,
                                AnswerArgs = ResultConditions.CountOnly,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.Start_Count),
                                PrimaryText = MCResources.Wizard_Pages_Start_Count_PrimaryText,
                                DescriptionText = string.Empty
                            },
                            new Option()
                            {
                                NextPageId = WizardEnums.PageIds.S100,
                                AnswerArgs = ResultConditions.CountAndList,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.Start_List),
                                PrimaryText = MCResources.Wizard_Pages_Start_List_PrimaryText,
                                DescriptionText = string.Empty
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.S100:
                    // The element option leads to E001 to pick a discipline. Annotative, datum and
                    // views go straight to ELEMENT. The coordination option goes to M240 and
                    // carries no AnswerArgs.
                    pg = new PageQuestions()
                    {
                        PageId = WizardEnums.PageIds.S100,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E001,
                                AnswerArgs = WizardEnums.S100PageOptions.ElementCheck,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.Start_Elem),
                                PrimaryText = MCResources.Wizard_Pages_S100_Element_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_S100_Element_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.ELEMENT,
                                AnswerArgs = WizardEnums.S100PageOptions.Annotative,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.Start_Anno),
                                PrimaryText = MCResources.Wizard_Pages_S100_Annotative_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_S100_Annotative_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.ELEMENT,
                                AnswerArgs = WizardEnums.S100PageOptions.Datum,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.Start_Datum),
                                PrimaryText = MCResources.Wizard_Pages_S100_Datum_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_S100_Datum_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.ELEMENT,
                                AnswerArgs = WizardEnums.S100PageOptions.Views,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.Start_View),
                                PrimaryText = MCResources.Wizard_Pages_S100_Views_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_S100_Views_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.M240,
                                PrimaryText = MCResources.Wizard_Pages_M100_Coordination_PrimaryText,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.M100_Coord),
                                DescriptionText = MCResources.Wizard_Pages_M100_Coordination_Description
                            },
                        }
                    };
                    break;
                case WizardEnums.PageIds.M240:
                    // Every coordination answer goes directly to DONE. The filters and check name
                    // come from GetFilterForPage when this page is left.
                    pg = new PageQuestions()
                    {
                        PageId = WizardEnums.PageIds.M240,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.DONE,
                                AnswerArgs = WizardEnums.CoordinationOptions.Duplicate,
                                PrimaryText = MCResources.Wizard_Pages_M240_Duplicate_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_All_InCurrentAndLinkedModels_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.DONE,
                                AnswerArgs = WizardEnums.CoordinationOptions.GenericModel,
                                PrimaryText = MCResources.Wizard_Pages_M240_GenericModels_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_All_InCurrentAndLinkedModels_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.DONE,
                                AnswerArgs = WizardEnums.CoordinationOptions.ModelGroup,
                                PrimaryText = MCResources.Wizard_Pages_M240_ModelGroups_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_All_InCurrentAndLinkedModels_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.DONE,
                                AnswerArgs = WizardEnums.CoordinationOptions.InPlace,
                                PrimaryText = MCResources.Wizard_Pages_M240_InPlace_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_All_InCurrentAndLinkedModels_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.DONE,
                                AnswerArgs = WizardEnums.CoordinationOptions.Mass,
                                PrimaryText = MCResources.Wizard_Pages_M240_Mass_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_All_InCurrentAndLinkedModels_Description
                            },
                        }
                    };
                    break;
                case WizardEnums.PageIds.ELEMENT:
                    // The list page's SelectedFilter is preset from the earlier answers. Its
                    // checked items become the ELEMENT filters, and it moves on to E110.
                    var pgLs = new PageListSelect()
                    {
                        PageId = WizardEnums.PageIds.ELEMENT,
                        NextPageId = WizardEnums.PageIds.E110
                    };
                    switch (_checkMode)
                    {
                        case WizardEnums.S100PageOptions.Annotative:
                            pgLs.SelectedFilter = WizardEnums.CategoryFilters.Annotative;
                            break;
                        case WizardEnums.S100PageOptions.Datum:
                            pgLs.SelectedFilter = WizardEnums.CategoryFilters.Datum;
                            break;
                        case WizardEnums.S100PageOptions.ElementCheck:
                            // For an element check the preset follows the discipline. The initial
                            // value All matches no case, so SelectedFilter stays unset; on the
                            // usual path E001 assigns a discipline before ELEMENT appears.
                            switch (_disciplineFilter)
                            {
                                case WizardEnums.CategoryOptions.Architectural:
                                    pgLs.SelectedFilter = WizardEnums.CategoryFilters.Architectural;
                                    break;
                                case WizardEnums.CategoryOptions.MEP:
                                    pgLs.SelectedFilter = WizardEnums.CategoryFilters.MEP;
                                    break;
                                case WizardEnums.CategoryOptions.Structural:
                                    pgLs.SelectedFilter = WizardEnums.CategoryFilters.Structural;
                                    break;
                            }
                            break;
                        case WizardEnums.S100PageOptions.Views:
                            pgLs.SelectedFilter = WizardEnums.CategoryFilters.View;
                            break;
                    }
                    pg = pgLs;
                    break;
                case WizardEnums.PageIds.E001:
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E001,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.ELEMENT,
                                AnswerArgs = WizardEnums.CategoryOptions.Architectural,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.E001_Architectural),
                                PrimaryText = MCResources.Wizard_Pages_E001_Architectural_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_E001_Architectural_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.ELEMENT,
                                AnswerArgs = WizardEnums.CategoryOptions.MEP,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.E001_MEP),
                                PrimaryText = MCResources.Wizard_Pages_E001_MEP_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_E001_MEP_Description
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.ELEMENT,
                                AnswerArgs = WizardEnums.CategoryOptions.Structural,
                                ButtonImage = GetButtonImage(WizardEnums.IconNames.E001_Structural),
                                PrimaryText = MCResources.Wizard_Pages_E001_Structural_PrimaryText,
                                DescriptionText = MCResources.Wizard_Pages_E001_Structural_Description
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E110:
                    // This page is built with Add calls and returned directly, so its Continue
                    // subscription is made here rather than at the end of the method.
                    var pgE110 = new PageQuestions { PageId = WizardEnums.PageIds.E110 };
                    pgE110.Options.Add(new Option
                    {
                        NextPageId = WizardEnums.PageIds.FILTER,
                        AnswerArgs = true,
                        PrimaryText = MCResources.Wizard_Pages_E110_Info_PrimaryText
                    });
                    pgE110.Options.Add(new Option
                    {
                        NextPageId = WizardEnums.PageIds.DONE,
                        AnswerArgs = false,
                        PrimaryText = MCResources.Wizard_Pages_E110_Placed_PrimaryText
                    });
                    pgE110.Continue += pg_Continue;
                    return pgE110;
                case WizardEnums.PageIds.FILTER:
                    // Include (true) and exclude (false) are unboxed into _includeMode when this
                    // page is left. Both answers lead to MODEL.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.FILTER,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.MODEL,
                                PrimaryText = MCResources.Wizard_Pages_Filter_Include_PrimaryText,
                                AnswerArgs = true
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.MODEL,
                                PrimaryText = MCResources.Wizard_Pages_Filter_Exclude_PrimaryText,
                                AnswerArgs = false
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.MODEL:
                    // The options depend on earlier answers. An element check in the structural
                    // discipline gets nine: parameter, room/space, phase, level, host, family
                    // name, workset, option and structural type. Annotative gets parameter, view
                    // and family name. Datum gets parameter, workset and option. Views gets only
                    // parameter.
                    var pgMod = new PageQuestions { PageId = WizardEnums.PageIds.MODEL };
                    pgMod.Options.Add(new Option
                    {
                        NextPageId = WizardEnums.PageIds.E210,
                        PrimaryText = MCResources.Wizard_Pages_Model_Parameter_PrimaryText,
                        GenerateInstanceFilter = false
                    });
                    if (_checkMode == WizardEnums.S100PageOptions.ElementCheck)
                    {
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.E220,
                            PrimaryText = MCResources.Wizard_Pages_Model_RoomOrSpace_PrimaryText,
                            GenerateInstanceFilter = true
                        });
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.E230,
                            PrimaryText = MCResources.Wizard_Pages_Model_Phase_PrimaryText,
                            GenerateInstanceFilter = true
                        });
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.E260,
                            PrimaryText = MCResources.Wizard_Pages_Model_Level_PrimaryText,
                            GenerateInstanceFilter = true
                        });
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.E270,
                            PrimaryText = MCResources.Wizard_Pages_Model_Host_PrimaryText,
                            GenerateInstanceFilter = true
                        });
                    }
                    if (_checkMode == WizardEnums.S100PageOptions.Annotative)
                    {
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.E200,
                            PrimaryText = MCResources.Wizard_Pages_Model_View_PrimaryText,
                            GenerateInstanceFilter = true
                        });
                    }
                    if (_checkMode == WizardEnums.S100PageOptions.ElementCheck ||
                        _checkMode == WizardEnums.S100PageOptions.Annotative)
                    {
                        // Naming options carry NamingArgs in AnswerArgs, describing what the NAME
                        // page will compare.
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.NAME,
                            PrimaryText = MCResources.Wizard_Pages_Model_FamilyName_PrimaryText,
                            GenerateInstanceFilter = false,
                            AnswerArgs = new NamingArgs {IsNumber = false, ObjectType = WizardEnums.NamingObjectTypes.Family}
                        });
                    }
                    if (_checkMode == WizardEnums.S100PageOptions.Datum || 
                        _checkMode == WizardEnums.S100PageOptions.ElementCheck)
                    {
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.NAME,
                            PrimaryText = MCResources.Wizard_Pages_Model_Workset_PrimaryText,
                            GenerateInstanceFilter = true,
                            AnswerArgs = new NamingArgs {IsNumber = false, ObjectType = WizardEnums.NamingObjectTypes.Workset}
                        });
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.NAME,
                            PrimaryText = MCResources.Wizard_Pages_Model_Option_PrimaryText,
                            GenerateInstanceFilter = true,
                            AnswerArgs = new NamingArgs {IsNumber = false, ObjectType = WizardEnums.NamingObjectTypes.Option}
                        });
                    }
                    // Structural type is offered only when both the element mode and the
                    // Structural discipline were chosen.
                    if (_checkMode == WizardEnums.S100PageOptions.ElementCheck && 
                        _disciplineFilter == WizardEnums.CategoryOptions.Structural)
                    {
                        pgMod.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.E240,
                            PrimaryText = MCResources.Wizard_Pages_Model_StructuralType_PrimaryText,
                            GenerateInstanceFilter = true
                        });
                    }
                    pg = pgMod;
                    break;
                case WizardEnums.PageIds.E200:
                    // View name goes to NAME with a View NamingArgs. The in-view option goes to
                    // E300 and carries no answer data.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E200,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.NAME,
                                PrimaryText = MCResources.Wizard_Pages_E200_ViewName_PrimaryText,
                                AnswerArgs = new NamingArgs {IsNumber = false, ObjectType = WizardEnums.NamingObjectTypes.View}
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E300,
                                PrimaryText = MCResources.Wizard_Pages_E200_InView_PrimaryText
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E210:
                    // A parameter page listing comparison conditions, leading to REPEAT.
                    // Conditions with RequiresAdditionalData false (the null/empty and shared
                    // checks) produce a filter value of "True" instead of the typed value.
                    pg = new PageParameter
                    {
                        PageId = WizardEnums.PageIds.E210,
                        NextPageId = WizardEnums.PageIds.REPEAT,
                        Items =
                        {
                            new ListItemVM
                            {
                                Id = Conditions.Equals,
                                RequiresAdditionalData = true,
                                Value = Conditions.Equals.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.NotEquals,
                                RequiresAdditionalData = true,
                                Value = Conditions.NotEquals.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.Contains,
                                RequiresAdditionalData = true,
                                Value = Conditions.Contains.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.NotContains,
                                RequiresAdditionalData = true,
                                Value = Conditions.NotContains.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.StartsWith,
                                RequiresAdditionalData = true,
                                Value = Conditions.StartsWith.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.EndsWith,
                                RequiresAdditionalData = true,
                                Value = Conditions.EndsWith.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.GreaterThan,
                                RequiresAdditionalData = true,
                                Value = Conditions.GreaterThan.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.LessThan,
                                RequiresAdditionalData = true,
                                Value = Conditions.LessThan.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.IsNullOrEmpty,
                                RequiresAdditionalData = false,
                                Value = Conditions.IsNullOrEmpty.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.IsNotNullOrEmpty,
                                RequiresAdditionalData = false,
                                Value = Conditions.IsNotNullOrEmpty.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.IsShared,
                                RequiresAdditionalData = false,
                                Value = Conditions.IsShared.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.NotShared,
                                RequiresAdditionalData = false,
                                Value = Conditions.NotShared.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.Matches,
                                RequiresAdditionalData = true,
                                Value = Conditions.Matches.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.NotMatches,
                                RequiresAdditionalData = true,
                                Value =Conditions.NotMatches.GetConditionDisplayLong()
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E220:
                    // Both answers carry a RoomSpaceOptions value and lead to E310, whose option
                    // texts are formatted with the <RoomOrSpace> token.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E220,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E310,
                                PrimaryText = MCResources.Wizard_Pages_E220_Room_PrimaryText,
                                AnswerArgs = WizardEnums.RoomSpaceOptions.Room
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E310,
                                PrimaryText = MCResources.Wizard_Pages_E220_Space_PrimaryText,
                                AnswerArgs = WizardEnums.RoomSpaceOptions.Space
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E230:
                    // Created and demolished go to NAME with the matching phase NamingArgs. Status
                    // goes to E320.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E230,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.NAME,
                                PrimaryText = MCResources.Wizard_Pages_E230_Created_PrimaryText,
                                AnswerArgs = new NamingArgs { IsNumber = false, ObjectType = WizardEnums.NamingObjectTypes.PhaseCreated }
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.NAME,
                                PrimaryText = MCResources.Wizard_Pages_E230_Demolished_PrimaryText,
                                AnswerArgs = new NamingArgs { IsNumber = false, ObjectType = WizardEnums.NamingObjectTypes.PhaseDemolished }
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E320,
                                PrimaryText = MCResources.Wizard_Pages_E230_Status_PrimaryText
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E240:
                    // Structural type choices identified by fixed strings. The chosen Id becomes
                    // the filter value, compared with Equals or NotEquals depending on IsYes.
                    pg = new PageYesNoFilter
                    {
                        PageId = WizardEnums.PageIds.E240,
                        NextPageId = WizardEnums.PageIds.REPEAT,
                        Options =
                        {
                            new ListItemVM
                            {
                                Id = "Beam",
                                Value = MCResources.Wizard_Pages_E240_Beam_PrimaryText
                            },
                            new ListItemVM
                            {
                                Id = "Brace",
                                Value = MCResources.Wizard_Pages_E240_Brace_PrimaryText
                            },
                            new ListItemVM
                            {
                                Id = "Column",
                                Value = MCResources.Wizard_Pages_E240_Column_PrimaryText
                            },
                            new ListItemVM
                            {
                                Id = "Footing",
                                Value = MCResources.Wizard_Pages_E240_Footing_PrimaryText
                            },
                            new ListItemVM
                            {
                                Id = "NonStructural",
                                Value = MCResources.Wizard_Pages_E240_NonStructural_PrimaryText
                            },
                            new ListItemVM
                            {
                                Id = "UnknownFraming",
                                Value = MCResources.Wizard_Pages_E240_UnknownFraming_PrimaryText
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E250:
                    // Free text that GetFilterForPage compares with Equals against the "Full Class
                    // Name" property.
                    pg = new PageTextEntry { PageId = WizardEnums.PageIds.E250, NextPageId = WizardEnums.PageIds.REPEAT };
                    break;
                case WizardEnums.PageIds.E260:
                    // Level name goes to NAME with a Level NamingArgs. Elevation goes to E330.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E260,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.NAME,
                                PrimaryText = MCResources.Wizard_Pages_E260_Name_PrimaryText,
                                AnswerArgs = new NamingArgs {IsNumber = false, ObjectType = WizardEnums.NamingObjectTypes.Level}
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E330,
                                PrimaryText = MCResources.Wizard_Pages_E260_Elevation_PrimaryText
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E270:
                    // Hosted status goes to E340; a host parameter comparison goes to E350.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E270,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E340,
                                PrimaryText = MCResources.Wizard_Pages_E270_Hosted_PrimaryText
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E350,
                                PrimaryText = MCResources.Wizard_Pages_E270_HostParameter_PrimaryText
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E300:
                    // The boolean answer becomes the "True" or "False" value of a view filter.
                    // Both answers lead to REPEAT.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E300,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                AnswerArgs = true,
                                PrimaryText = MCResources.Wizard_Pages_E300_InView_PrimaryText
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                AnswerArgs = false,
                                PrimaryText = MCResources.Wizard_Pages_E300_NotInView_PrimaryText
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E310:
                    // string.Format inserts the literal token <RoomOrSpace> as the format
                    // argument. Name and number both use NamingObjectTypes.Room and differ only in
                    // IsNumber. The placed option leads to E400.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E310,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.NAME,
                                PrimaryText = string.Format(MCResources.Wizard_Pages_E310_Name_PrimaryText, "<RoomOrSpace>"),
                                AnswerArgs = new NamingArgs {IsNumber = false, ObjectType = WizardEnums.NamingObjectTypes.Room}
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.NAME,
                                PrimaryText = string.Format(MCResources.Wizard_Pages_E310_Number_PrimaryText, "<RoomOrSpace>"),
                                AnswerArgs = new NamingArgs {IsNumber = true, ObjectType = WizardEnums.NamingObjectTypes.Room}
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.E400,
                                PrimaryText = string.Format(MCResources.Wizard_Pages_E310_Placed_PrimaryText, "<RoomOrSpace>")
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E320:
                    // Options carry PhaseStatusOptions values, and the text entered on this page
                    // becomes the filter's Property.
                    pg = new PageTextAndOptions
                    {
                        PageId = WizardEnums.PageIds.E320,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = MCResources.Wizard_Pages_E320_Existing_PrimaryText,
                                AnswerArgs = WizardEnums.PhaseStatusOptions.Existing
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = MCResources.Wizard_Pages_E320_New_PrimaryText,
                                AnswerArgs = WizardEnums.PhaseStatusOptions.New
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = MCResources.Wizard_Pages_E320_Temporary_PrimaryText,
                                AnswerArgs = WizardEnums.PhaseStatusOptions.Temporary
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = MCResources.Wizard_Pages_E320_Demolished_PrimaryText,
                                AnswerArgs = WizardEnums.PhaseStatusOptions.Demolished
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = MCResources.Wizard_Pages_E320_Future_PrimaryText,
                                AnswerArgs = WizardEnums.PhaseStatusOptions.Future
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E330:
                    // A level elevation comparison page; its height and checked comparer feed the
                    // E330 filter.
                    pg = new PageLevel { PageId = WizardEnums.PageIds.E330, NextPageId = WizardEnums.PageIds.REPEAT };
                    break;
                case WizardEnums.PageIds.E340:
                    // Hosted (true) or not hosted (false) becomes the "Is Defined" value of a host
                    // filter.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E340,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = MCResources.Wizard_Pages_E340_Hosted_PrimaryText,
                                AnswerArgs = true
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = MCResources.Wizard_Pages_E320_NonHosted_PrimaryText,
                                AnswerArgs = false
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E350:
                    // The same condition list as E210, except that the Matches and NotMatches
                    // labels are built with GetConditionDisplayLong(true).
                    pg = new PageParameter
                    {
                        PageId = WizardEnums.PageIds.E350,
                        NextPageId = WizardEnums.PageIds.REPEAT,
                        Items =
                        {
                            new ListItemVM
                            {
                                Id = Conditions.Equals,
                                RequiresAdditionalData = true,
                                Value = Conditions.Equals.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.NotEquals,
                                RequiresAdditionalData = true,
                                Value = Conditions.NotEquals.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.Contains,
                                RequiresAdditionalData = true,
                                Value = Conditions.Contains.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.NotContains,
                                RequiresAdditionalData = true,
                                Value = Conditions.NotContains.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.StartsWith,
                                RequiresAdditionalData = true,
                                Value = Conditions.StartsWith.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.EndsWith,
                                RequiresAdditionalData = true,
                                Value = Conditions.EndsWith.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.GreaterThan,
                                RequiresAdditionalData = true,
                                Value = Conditions.GreaterThan.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.LessThan,
                                RequiresAdditionalData = true,
                                Value = Conditions.LessThan.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.IsNullOrEmpty,
                                RequiresAdditionalData = false,
                                Value = Conditions.IsNullOrEmpty.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.IsNotNullOrEmpty,
                                RequiresAdditionalData = false,
                                Value = Conditions.IsNotNullOrEmpty.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.IsShared,
                                RequiresAdditionalData = false,
                                Value = Conditions.IsShared.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.NotShared,
                                RequiresAdditionalData = false,
                                Value = Conditions.NotShared.GetConditionDisplayLong()
                            },
                            new ListItemVM
                            {
                                Id = Conditions.Matches,
                                RequiresAdditionalData = true,
                                Value = Conditions.Matches.GetConditionDisplayLong(true)
                            },
                            new ListItemVM
                            {
                                Id = Conditions.NotMatches,
                                RequiresAdditionalData = true,
                                Value = Conditions.NotMatches.GetConditionDisplayLong(true)
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.E400:
                    // Defined (true) or undefined (false) becomes the "Is Defined" value of a room
                    // or space filter, with the category taken from the option's room/space
                    // setting.
                    pg = new PageQuestions
                    {
                        PageId = WizardEnums.PageIds.E400,
                        Options =
                        {
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = string.Format(MCResources.Wizard_Pages_E400_Defined_PrimaryText, "<RoomOrSpace>"),
                                AnswerArgs = true
                            },
                            new Option
                            {
                                NextPageId = WizardEnums.PageIds.REPEAT,
                                PrimaryText = string.Format(MCResources.Wizard_Pages_E400_Undefined_PrimaryText, "<RoomOrSpace>"),
                                AnswerArgs = false
                            }
                        }
                    };
                    break;
                case WizardEnums.PageIds.NAME:
                    // A text comparison page. ObjectType and IsNumber are filled in afterwards by
                    // pg_Continue from NamingArgs.
                    pg = new PageName { PageId = WizardEnums.PageIds.NAME, NextPageId = WizardEnums.PageIds.REPEAT };
                    break;
                case WizardEnums.PageIds.REPEAT:
                    // Always offers Finished, which leads to DONE. The add-another option loops
                    // back to FILTER for another filter pass, and is only added when
                    // showFilterOnRepeat is true.
                    var pgRep = new PageQuestions { PageId = WizardEnums.PageIds.REPEAT };
                    pgRep.Options.Add(new Option
                    {
                        NextPageId = WizardEnums.PageIds.DONE,
                        PrimaryText = MCResources.Wizard_Pages_Repeat_Finished_PrimaryText
                    });
                    if (showFilterOnRepeat)
                    {
                        pgRep.Options.Add(new Option
                        {
                            NextPageId = WizardEnums.PageIds.FILTER,
                            PrimaryText = MCResources.Wizard_Pages_Repeat_AddAnother_PrimaryText
                        });
                    }
                    pg = pgRep;
                    break;
                case "USER DEFINED":
                    // Uses a literal id that must match the "USER DEFINED" cases in pg_Continue
                    // and in this switch.
                    pg = new PageUserDefined { PageId = "USER DEFINED", NextPageId = WizardEnums.PageIds.REPEAT };
                    break;
                case WizardEnums.PageIds.DONE:
                    // Prefilled from the check. The name shown is the check's own name for
                    // CheckTypes.Custom and otherwise the prebuilt title of its CheckType. Failure
                    // text is shown only for FailMatchingElements and FailNoElements.
                    // Dereferencing _buildingCheck means DONE can only be generated after START
                    // was answered.
                    pg = new PageDone
                    {
                        PageId = WizardEnums.PageIds.DONE,
                        Description = _buildingCheck.Description,
                        FailText = _buildingCheck.FailureMessage,
                        Name = _buildingCheck.CheckType == CheckTypes.Custom ? _buildingCheck.Name : _buildingCheck.CheckType.GetPrebuiltTitle(),
                        ShowFailureText = _buildingCheck.ResultCondition == ResultConditions.FailMatchingElements || _buildingCheck.ResultCondition == ResultConditions.FailNoElements
                    };
                    break;
            }
            if (pg == null) { return null; }
            // The shared subscription for every page except E110, which subscribes in its own
            // case.
            pg.Continue += pg_Continue;
            return pg;
        }

        /// <summary>
        /// Turns the answer on a page into filters bound to _buildingCheck, without adding them to
        /// it; pg_Continue does that. Most cases return one filter whose Operator follows
        /// _includeMode. ELEMENT returns zero or more filters, M240 one or two, and an unhandled id
        /// returns null. Each case casts pg to the page type GeneratePage creates for that id, so
        /// any other page type throws InvalidCastException.
        /// </summary>
        private List<Filter> GetFilterForPage(OptionPageVM pg)
        {
            switch (pg.PageId)
            {
                case WizardEnums.PageIds.ELEMENT:
                    // When the check already has filters, the first new category filter gets
                    // Operators.Or and the rest keep the Filter default. For example, with 2
                    // existing filters and items A and B checked, A gets Or and B keeps the
                    // default. On an empty check neither is set.
                    var showAnd = _buildingCheck.Filters.Count > 0;
                    var res = new List<Filter>();
                    foreach (var item in ((PageListSelect)pg).ListItems.Where(x => x.IsChecked))
                    {
                        var fltr = new Filter(_buildingCheck)
                        {
                            Category = Categories.Family,
                            Condition = Conditions.IsDefined,
                            Property = item.Id.ToString(),
                            Value = "True"
                        };
                        if (showAnd)
                        {
                            fltr.Operator = Operators.Or;
                            showAnd = false;
                        }
                        res.Add(fltr);
                    }
                    return res;
                case WizardEnums.PageIds.E210:
                    var pmE210 = (PageParameter)pg;
                    // Value is the typed parameter value only when the selected condition needs
                    // one, and "True" otherwise. For example, Contains with "abc" stores "abc",
                    // while IsShared stores "True". Units are copied from the page.
                    var fltrE210 = new Filter(_buildingCheck)
                    {
                        Category = Categories.SharedParameters,
                        Property = pmE210.ParameterName,
                        Condition = (Conditions)pmE210.SelectedItem.Id,
                        Value = pmE210.SelectedItem.RequiresAdditionalData ? pmE210.ParameterValue : "True",
                        Operator = _includeMode ? Operators.And : Operators.Not,
                        UnitClass = pmE210.UnitClass,
                        Unit = pmE210.Unit
                    };
                    return new List<Filter> {fltrE210};
                case WizardEnums.PageIds.E240:
                    var pmE240 = (PageYesNoFilter)pg;
                    // IsYes picks Equals and otherwise NotEquals. The value is the chosen item's
                    // string Id, such as "Column".
                    var fltrE240 = new Filter(_buildingCheck)
                    {
                        Category = Categories.StructuralType,
                        Property = "Value",
                        Condition = pmE240.IsYes ? Conditions.Equals : Conditions.NotEquals,
                        Value = pmE240.SelectedItem.Id.ToString(),
                        Operator = _includeMode ? Operators.And : Operators.Not
                    };
                    return new List<Filter> {fltrE240};
                case WizardEnums.PageIds.E250:
                    // The text typed on E250 must equal the full class name exactly.
                    var pmE250 = new Filter(_buildingCheck)
                    {
                        Category = Categories.ClassName,
                        Property = "Full Class Name",
                        Condition = Conditions.Equals,
                        Value = ((PageTextEntry)pg).Text,
                        Operator = _includeMode ? Operators.And : Operators.Not
                    };
                    return new List<Filter> {pmE250};
                case WizardEnums.PageIds.E300:
                    // The boolean answer is stored as the string "True" or "False".
                    var pmE300 = new Filter(_buildingCheck)
                    {
                        Category = Categories.View,
                        Property = "Is Defined",
                        Value = (bool)((PageQuestions)pg).SelectedOption.AnswerArgs ? "True" : "False",
                        Operator = _includeMode ? Operators.And : Operators.Not
                    };
                    return new List<Filter> {pmE300};
                case WizardEnums.PageIds.E320:
                    // Unboxes the phase status. Value is its enum name, so New becomes "New", and
                    // Property is the text typed on the page.
                    var status = (WizardEnums.PhaseStatusOptions)((PageQuestions)pg).SelectedOption.AnswerArgs;
                    var pmE320 = new Filter(_buildingCheck)
                    {
                        Category = Categories.PhaseStatus,
                        Property = ((PageTextAndOptions)pg).Text,
                        Condition = Conditions.Equals,
                        Value = status.ToString(),
                        Operator = _includeMode ? Operators.And : Operators.Not
                    };
                    return new List<Filter> {pmE320};
                case WizardEnums.PageIds.E330:
                    var pmE330 = (PageLevel)pg;
                    // Invariant culture keeps the decimal point fixed: 3.5 is stored as "3.5" even
                    // where the current culture writes "3,5". The condition is the first checked
                    // comparer, and First throws if none is checked.
                    var fltrE330 = new Filter(_buildingCheck)
                    {
                        Category = Categories.Level,
                        Property = "Elevation",
                        Condition = (Conditions)pmE330.Comparers.First(x => x.IsChecked).Id,
                        Value = pmE330.LevelHeight.ToString(CultureInfo.InvariantCulture),
                        Operator = _includeMode ? Operators.And : Operators.Not
                    };
                    return new List<Filter> {fltrE330};
                case WizardEnums.PageIds.E340:
                    var pmE340 = (PageQuestions)pg;
                    // Hosted (true) or non-hosted (false) becomes the string value of an Equals
                    // comparison on the host's "Is Defined" property.
                    var fltrE340 = new Filter(_buildingCheck)
                    {
                        Category = Categories.Host,
                        Property = "Is Defined",
                        Condition = Conditions.Equals,
                        Value = (bool)pmE340.SelectedOption.AnswerArgs ? "True" : "False",
                        Operator = _includeMode ? Operators.And : Operators.Not
                    };
                    return new List<Filter> {fltrE340};
                case WizardEnums.PageIds.E350:
                    var pmE350 = (PageParameter)pg;
                    // Built like the E210 filter, but in the HostParameter category. Value is
                    // "True" when the chosen condition needs no extra data.
                    var fltrE350 = new Filter(_buildingCheck)
                    {
                        Category = Categories.HostParameter,
                        Property = pmE350.ParameterName,
                        Condition = (Conditions)pmE350.SelectedItem.Id,
                        Value = pmE350.SelectedItem.RequiresAdditionalData ? pmE350.ParameterValue : "True",
                        Operator = _includeMode ? Operators.And : Operators.Not,
                        Unit = pmE350.Unit,
                        UnitClass = pmE350.UnitClass
                    };
                    return new List<Filter> {fltrE350};
                case WizardEnums.PageIds.E400:
                    // Category comes from the room/space choice passed into this page's options
                    // through SetRoomOrSpace. Any value other than Room selects Space.
                    var fltrE400 = new Filter(_buildingCheck)
                    {
                        Category = ((PageQuestions)pg).SelectedOption.RoomSpaceOption == WizardEnums.RoomSpaceOptions.Room
                            ? Categories.Room
                            : Categories.Space,
                        Property = "Is Defined",
                        Value = (bool)((PageQuestions)pg).SelectedOption.AnswerArgs ? "True" : "False",
                        Operator = _includeMode ? Operators.And : Operators.Not
                    };
                    return new List<Filter> {fltrE400};
                case WizardEnums.PageIds.NAME:
                    var pmName = (PageName)pg;
                    // Property starts as "Name" and switches to "Number" only for rooms and spaces
                    // when IsNumber is set. An ObjectType with no case leaves Category unset.
                    var fltrName = new Filter(_buildingCheck) {Property = "Name"};
                    switch (pmName.ObjectType)
                    {
                        case WizardEnums.NamingObjectTypes.Family:
                            fltrName.Category = Categories.FamilyStatus;
                            break;
                        case WizardEnums.NamingObjectTypes.Level:
                            fltrName.Category = Categories.Level;
                            break;
                        case WizardEnums.NamingObjectTypes.Option:
                            fltrName.Category = Categories.Option;
                            break;
                        case WizardEnums.NamingObjectTypes.PhaseCreated:
                            fltrName.Category = Categories.PhaseCreated;
                            break;
                        case WizardEnums.NamingObjectTypes.PhaseDemolished:
                            fltrName.Category = Categories.PhaseDemolished;
                            break;
                        case WizardEnums.NamingObjectTypes.Room:
                            fltrName.Category = Categories.Room;
                            if (pmName.IsNumber) { fltrName.Property = "Number"; }
                            break;
                        case WizardEnums.NamingObjectTypes.Space:
                            fltrName.Category = Categories.Space;
                            if (pmName.IsNumber) { fltrName.Property = "Number"; }
                            break;
                        case WizardEnums.NamingObjectTypes.View:
                            fltrName.Category = Categories.View;
                            break;
                        case WizardEnums.NamingObjectTypes.Workset:
                            fltrName.Category = Categories.Workset;
                            break;
                        default:
                            break;
                    }
                    // The first checked comparer supplies the condition, and First throws if none
                    // is checked. The page text is the value compared.
                    fltrName.Condition = (Conditions)pmName.Comparers.First(x => x.IsChecked).Id;
                    fltrName.Value = pmName.Text;
                    fltrName.Operator = _includeMode ? Operators.And : Operators.Not;
                    return new List<Filter> {fltrName};
                case WizardEnums.PageIds.M240:
                    // Besides the filter, each choice overwrites the check's Name and Description
                    // with localized text. Every choice except ModelGroup also appends the
                    // instance filter. For example, Mass returns a Family/OST_Mass IsDefined
                    // filter plus the instance filter, while ModelGroup returns only the
                    // class-name filter.
                    var op = (WizardEnums.CoordinationOptions)((PageQuestions)pg).SelectedOption.AnswerArgs;
                    var fltrCo = new Filter(_buildingCheck);
                    var multipleAsk = false;
                    switch (op)
                    {
                        case WizardEnums.CoordinationOptions.Duplicate:
                            multipleAsk = true;
                            fltrCo.Category = Categories.LocationOfDupGeometry;
                            fltrCo.Property = "Location";
                            fltrCo.Condition = Conditions.Equals;
                            fltrCo.Value = "True";
                            _buildingCheck.Name = MCResources.Wizard_Checks_DuplicateElements_Name;
                            _buildingCheck.Description = MCResources.Wizard_Checks_DuplicateElements_Description;
                            break;
                        case WizardEnums.CoordinationOptions.GenericModel:
                            fltrCo.Category = Categories.Family;
                            fltrCo.Condition = Conditions.IsDefined;
                            fltrCo.Property = "OST_GenericModel";
                            fltrCo.Value = "True";
                            multipleAsk = true;
                            _buildingCheck.Name = MCResources.Wizard_Checks_GenericModels_Name;
                            _buildingCheck.Description = MCResources.Wizard_Checks_GenericModels_Description;
                            break;
                        case WizardEnums.CoordinationOptions.InPlace:
                            fltrCo.Category = Categories.FamilyStatus;
                            fltrCo.Property = "Is In Place";
                            fltrCo.Condition = Conditions.Equals;
                            fltrCo.Value = "True";
                            multipleAsk = true;
                            _buildingCheck.Name = MCResources.Wizard_Checks_InPlace_Name;
                            _buildingCheck.Description = MCResources.Wizard_Checks_InPlace_Description;
                            break;
                        case WizardEnums.CoordinationOptions.Mass:
                            fltrCo.Category = Categories.Family;
                            fltrCo.Condition = Conditions.IsDefined;
                            fltrCo.Property = "OST_Mass";
                            fltrCo.Value = "True";
                            multipleAsk = true;
                            _buildingCheck.Name = MCResources.Wizard_Checks_Mass_Name;
                            _buildingCheck.Description = MCResources.Wizard_Checks_Mass_Description;
                            break;
                        case WizardEnums.CoordinationOptions.ModelGroup:
                            fltrCo.Category = Categories.ClassName;
                            fltrCo.Property = "Full Class Name";
                            fltrCo.Condition = Conditions.Equals;
                            fltrCo.Value = "Autodesk.Revit.DB.Group";
                            _buildingCheck.Name = MCResources.Wizard_Checks_Groups_Name;
                            _buildingCheck.Description = MCResources.Wizard_Checks_Groups_Description;
                            break;
                    }
                    // On the S100→M240→DONE path FILTER is never shown. _includeMode therefore
                    // still holds the true set on START, and the operator is And.
                    fltrCo.Operator = _includeMode ? Operators.And : Operators.Not;
                    if (!multipleAsk) { return new List<Filter> {fltrCo}; }
                    var inst = GetInstanceFilter();
                    return new List<Filter> {fltrCo, inst};
                // Page ids without filter logic return null; callers that index the result rely on
                // never passing such a page.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a pack URI into the DALTATRO.ModelChecker.Core assembly's resources, so an icon
        /// name X maps to Images/WizardIcons/X.png.
        /// </summary>
        private ImageSource GetButtonImage(string fileName)
        {
            return new BitmapImage(new Uri($"pack://application:,,,/DALTATRO.ModelChecker.Core;component/Images/WizardIcons/{fileName}.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// A filter that keeps only instances: "Is Element Type" must equal "False". Operator is
        /// left at the Filter default. The filter is bound to the current _buildingCheck, so it can
        /// only be made after START was answered.
        /// </summary>
        private Filter GetInstanceFilter()
        {
            return new Filter(_buildingCheck)
            {
                Category = Categories.Instance,
                Property = "Is Element Type",
                Condition = Conditions.Equals,
                Value = "False"
            };
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this reset and its
        /// PropertyChanged notification run off the UI thread.
        /// </summary>
        private void _vanTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            ShowWizardVan = false;
        }
        #endregion
    }
}
