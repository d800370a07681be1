/*
 * Runs a five-page setup wizard for a room-and-area sync configuration. The pages are Start,
 * shared parameter file, parameter selection, other parameter settings and Finish. Each page has
 * its own child view model, and the private CurrentPage chooses which one CurrentPageVM exposes.
 * Next copies the choices on the page being left into CurrentConfig and fills the next page's view
 * model, while Back only changes the page, so state held in the child view models survives moving
 * back and forth. The Finish page receives the same CurrentConfig object, and the dialog closes
 * with true only from there.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Configure
{
	public class ConfigureVM : DialogCloser
	{
		private readonly IConfigurationRepository<RoomAndAreaSyncConfig> _configurationRepository;
		private readonly IRecentFileService _recentFileService;
		private readonly IDisplayUnitService _displayUnitService;
		private readonly StartVM _startVM;
		private readonly SelectSharedParameterFileVM _sharedParametersVM;
		private readonly SelectParametersVM _parametersVM;
		private readonly OtherParametersVM _otherParametersVM;
		private readonly FinishVM _finishVM;
		/// <summary>
		/// Path of the config whose contents were last pushed into the child pages, null until the
		/// first load; Next compares it with the selected path so that revisiting Start with the
		/// same file selected does not reload it and overwrite later edits.
		/// </summary>
		private string? _lastLoadedPath;
		/// <summary>
		/// Backing field; it is written only through CurrentPage so that the bound CurrentPageVM is
		/// notified.
		/// </summary>
		private Pages _currentPage;

		/// <summary>
		/// Current config file (for either a new or an existing config file)
		/// </summary>
		public RoomAndAreaSyncConfig CurrentConfig { get; private set; }

		/// <summary>
		/// Command to close this window
		/// </summary>
		public ICommand CmdClose { get; }

		/// <summary>
		/// Command to move to the next page
		/// </summary>
		public ICommand CmdNext { get; }

		/// <summary>
		/// Command to move to the previous page
		/// </summary>
		public ICommand CmdBack { get; }

		/// <summary>
		/// Command to persist the identified configuration and close the window
		/// </summary>
		public ICommand CmdFinish { get; }

		/// <summary>
		/// Dialog title
		/// </summary>
		public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat, 
			CommonResources.Application_Title_RAS_Short);

		/// <summary>
		/// The current page
		/// </summary>
		private Pages CurrentPage
		{
			get => _currentPage;
			set
			{
				_currentPage = value;
				// CurrentPage is private and CurrentPageVM is computed from it, so the
				// notification has to name CurrentPageVM for the view to swap pages.
				OnPropertyChanged(nameof(CurrentPageVM));
			}
		}

		/// <summary>
		/// The view model of the current page
		/// </summary>
		public NotifyBase CurrentPageVM => CurrentPage switch
		{
			Pages.Start => _startVM,
			Pages.SharedParameters => _sharedParametersVM,
			Pages.Parameters => _parametersVM,
			Pages.OtherParameters => _otherParametersVM,
			Pages.Finish => _finishVM,
			_ => throw new ArgumentOutOfRangeException()
		};

		/// <summary>
		/// Instantiate a new configuration window, either from scratch or from an existing configuration
		/// </summary>
		public ConfigureVM(IConfigurationService configurationServicePublic, IConfigurationService configurationServiceLocal,
			IRecentFileService recentFileService, SettingsRoomAndAreaSync settings, 
			ISharedParameterService sharedParameterService, IConfigurationRepository<RoomAndAreaSyncConfig> configurationRepositoryFileLoad, 
			IConfigurationRepository<RoomAndAreaSyncConfig> configurationRepositoryExport, IRevitParameterGroupService revitParameterGroupService,
			IConfigInfoService infoService, IDisplayUnitService displayUnitService, IManagerService managerService, 
			RoomAndAreaSyncConfig? storedConfig = null)
		{
			// Several of these services are only handed to the child view models and never stored,
			// but they are still checked here.
			if (configurationServicePublic == null)
			{
				throw new ArgumentNullException(nameof(configurationServicePublic));
			}

			if (configurationServiceLocal == null)
			{
				throw new ArgumentNullException(nameof(configurationServiceLocal));
			}

			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

			if (sharedParameterService == null)
			{
				throw new ArgumentNullException(nameof(sharedParameterService));
			}

			if (infoService == null)
			{
				throw new ArgumentNullException(nameof(infoService));
			}

			if (managerService == null)
			{
				throw new ArgumentNullException(nameof(managerService));
			}

			_recentFileService = recentFileService ?? throw new ArgumentNullException(nameof(recentFileService));
			// Only the file-load repository is kept; the export repository goes straight to
			// FinishVM.
			_configurationRepository = configurationRepositoryFileLoad ?? throw new ArgumentNullException(nameof(configurationRepositoryFileLoad));
			_displayUnitService = displayUnitService ?? throw new ArgumentNullException(nameof(displayUnitService));
			
			// A stored config is edited in place: Next clears and refills its lists. Without one,
			// an empty config is the starting point.
			CurrentConfig = storedConfig ?? new RoomAndAreaSyncConfig();

			CmdClose = new RelayCommand(_ => Close());
			// CanProceed gates Next per page: Start needs "from scratch" or a selected config;
			// SharedParameters needs a non-empty file path; Parameters needs rooms or areas ticked
			// plus at least one selected parameter; OtherParameters needs every setting to be a
			// placeholder or to have a Revit parameter group; Finish never allows Next.
			CmdNext = new RelayCommand(_ => Next(), _ => CanProceed());
			CmdBack = new RelayCommand(_ => Back(), _ => CanGoBack());
			CmdFinish = new RelayCommand(_ => Finish(), _ => CurrentPage == Pages.Finish);

			// The child view models are created once per dialog, so their state persists as the
			// user moves between pages.
			_startVM = new StartVM(SoftwareTitles.RoomAndAreaSync, configurationServicePublic, configurationServiceLocal, _recentFileService, settings, 
				infoService, CommonResources.Label_Setup);
			_sharedParametersVM = new SelectSharedParameterFileVM(sharedParameterService, CommonResources.Label_Setup);
			_parametersVM = new SelectParametersVM();
			_otherParametersVM = new OtherParametersVM(revitParameterGroupService, managerService);
			// FinishVM gets references to the three middle page view models, so its summaries read
			// their current state rather than a snapshot.
			_finishVM = new FinishVM(_sharedParametersVM, _parametersVM, _otherParametersVM, configurationRepositoryExport);

			// Assigned through the property rather than the field so the first page is announced
			// to the view.
			CurrentPage = Pages.Start;

			//If we're editing an existing config, enable editing by default
			if (storedConfig != null)
			{
				// Hack solution to enable the selected editing option
				_startVM.ConfigSelect.SelectedBrowse = new ConfigurationBase
				{
					ApplicationCode = "SD",
					FilePath = string.Empty,
					Description = RoomAndAreaSyncResources.Default_CurrentModelConfig,
					Title = RoomAndAreaSyncResources.Default_InternalConfig,
					Date = DateTime.Now,
					Author = CommonResources.DefaultText_Unknown
				};
				// The browse entry set above has an empty FilePath, which Next recognises as
				// meaning "keep CurrentConfig" instead of loading a file; turning off
				// StartFromScratch sends Start down that loading branch.
				_startVM.StartFromScratch = false;
			}
		}

		/// <summary>
		/// Close the window
		/// </summary>
		private void Close()
		{
			// false reports a cancelled dialog, in contrast to Finish, which sends true.
			SendDialogClose(false);
		}

		/// <summary>
		/// Move to the next page
		/// </summary>
		private void Next()
		{
			// Any exception in a transition is shown in a message box and leaves the page
			// unchanged, because each case assigns CurrentPage only as its last step.
			try
			{
				switch (CurrentPage)
				{
					case Pages.Start:
						// Starting from scratch skips loading entirely, so CurrentConfig and the
						// child pages keep what they already hold.
						if (!_startVM.StartFromScratch)
						{
							if (_startVM.SelectedConfig == null)
							{
								throw new InvalidOperationException("Selected config was null when system was set to load existing");
							}
							
							// Reload only on the first load or when a different file is chosen.
							// For example, after loading a file, going Back to Start and pressing
							// Next with the same file selected skips this block.
							if (_lastLoadedPath == null || _startVM.SelectedConfig.FilePath != _lastLoadedPath)
							{
								// A missing path and a failed load both surface as the same load
								// error.
								// The empty path marks the config stored in the model, which CurrentConfig already holds.
								CurrentConfig = (_startVM.SelectedConfig.FilePath == string.Empty ? CurrentConfig : _configurationRepository.GetConfig(_startVM.SelectedConfig.FilePath ?? throw new InvalidOperationException(RoomAndAreaSyncResources.Error_ConfigLoadFailed)))
									?? throw new InvalidOperationException(RoomAndAreaSyncResources.Error_ConfigLoadFailed);
								// The recent list and _lastLoadedPath are updated only after the
								// load above succeeded, since a failure jumps to the catch first.
								_recentFileService.AddRecent(_startVM.SelectedConfig);
								_lastLoadedPath = _startVM.SelectedConfig.FilePath;
								_sharedParametersVM.SharedParameterFile = CurrentConfig.SharedParameterFile;
								_sharedParametersVM.RelativePathRoot = Path.GetDirectoryName(_startVM.SelectedConfig.FilePath);
								
								// The selection is cleared before refilling so that parameters
								// from a previously loaded config do not linger.
								_parametersVM.SelectedParameters.Clear();
								foreach (SharedParameterData parameter in CurrentConfig.SyncedParameters)
								{
									_parametersVM.SelectedParameters.Add(parameter);
								}

								_parametersVM.ApplyAreas = CurrentConfig.ApplyToAreas;
								_parametersVM.ApplyRooms = CurrentConfig.ApplyToRooms;
								
								_otherParametersVM.Parameters.Clear();
								foreach (ParameterSetting otherSetting in CurrentConfig.OtherParameters)
								{
									// Numeric settings get their valid units from the display unit
									// service. The saved DisplayUnit is then swapped for the
									// option with the same EnumValue, so the selection is an item
									// of UnitOptions. It falls back to the first option when
									// nothing matches, or to null when the list is empty.
									if (otherSetting.Parameter.ParameterType == ParameterTypes.Number)
									{
										otherSetting.UnitOptions.AddRange(_displayUnitService.GetValidDisplayUnits(otherSetting.Parameter.UnitTypeEnumValue));
										otherSetting.DisplayUnit = otherSetting.UnitOptions.FirstOrDefault(x => x.EnumValue == otherSetting.DisplayUnit?.EnumValue) ??
											otherSetting.UnitOptions.FirstOrDefault();
									}

									_otherParametersVM.Parameters.Add(otherSetting);
								}
							}
						}
						
						// The page advances only once every loading step above has completed
						// without throwing.
						CurrentPage = Pages.SharedParameters;
						break;
					case Pages.SharedParameters:
						// CanProceed only checks the file path, so this catches a path whose file
						// content is not available.
						if (_sharedParametersVM.SharedParameterFile == null)
						{
							throw new InvalidOperationException("Shared parameter file was null");
						}
						
						// The group list is rebuilt from the current file each time, so picking
						// another file refreshes the choices on the next page.
						_parametersVM.Groups.Clear();
						foreach (SharedParameterGroupData group in _sharedParametersVM.SharedParameterFile.Groups)
						{
							_parametersVM.Groups.Add(group);
						}

						CurrentConfig.SharedParameterFile = _sharedParametersVM.SharedParameterFile;
						CurrentPage = Pages.Parameters;
						break;
					case Pages.Parameters:
						// The config's synced parameters are replaced wholesale by the current
						// selection.
						CurrentConfig.SyncedParameters.Clear();
						CurrentConfig.SyncedParameters.AddRange(_parametersVM.SelectedParameters);

						// Each newly selected parameter gets a fresh instance-level setting, with
						// numeric ones defaulting to their first valid unit; parameters that
						// already have a setting (matched by Id) keep it with its edits.
						foreach (SharedParameterData parameter in _parametersVM.SelectedParameters)
						{
							if (!_otherParametersVM.Parameters.Any(x => x.Parameter.Id == parameter.Id))
							{
								ParameterSetting setting = new ParameterSetting(parameter)
								{
									//These are persisted on Revit Object parameters
									Instance = true
								};

								if (parameter.ParameterType == ParameterTypes.Number)
								{
									setting.UnitOptions.AddRange(_displayUnitService.GetValidDisplayUnits(parameter.UnitTypeEnumValue));
									setting.DisplayUnit = setting.UnitOptions.FirstOrDefault();
								}
								
								_otherParametersVM.Parameters.Add(setting);
							}

						}

						// Settings for parameters no longer selected are then dropped. Example:
						// with settings for A and B and a selection of B and C, A is removed, C is
						// added and B is kept unchanged.
						List<Guid> selectedIds = _parametersVM.SelectedParameters
							.Select(x => x.Id)
							.ToList();
						List<ParameterSetting> otherToDelete = _otherParametersVM.Parameters
							.Where(x => !selectedIds.Contains(x.Parameter.Id))
							.ToList();

						// The list is materialised with ToList first, so removal does not modify
						// the collection while it is still being enumerated.
						if (otherToDelete.Any())
						{
							otherToDelete.ForEach(x => _otherParametersVM.Parameters.Remove(x));
						}

						CurrentConfig.ApplyToAreas = _parametersVM.ApplyAreas;
						CurrentConfig.ApplyToRooms = _parametersVM.ApplyRooms;
						CurrentPage = Pages.OtherParameters;
						break;
					case Pages.OtherParameters:
						CurrentConfig.OtherParameters.Clear();
						CurrentConfig.OtherParameters.AddRange(_otherParametersVM.Parameters);

						// FinishVM is handed the config it will export; until this point its
						// CurrentConfig may be null.
						_finishVM.CurrentConfig = CurrentConfig;
						CurrentPage = Pages.Finish;
						break;
					case Pages.Finish:
						// CanProceed disables Next on Finish, so this throw is only reached if the
						// command is invoked anyway; the catch below turns it into a message box.
						throw new ArgumentException(string.Format(CommonResources.Error_MoveToNextPageFailed, nameof(Pages.Finish)));
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			catch (Exception ex)
			{
				AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short, CommonResources.Error_MoveToNextPageFailed_Title,
					ex.Message);
			}
		}

		/// <summary>
		/// Move to the previous page
		/// </summary>
		private void Back()
		{
			// Back copies nothing into CurrentConfig, and unlike Next it has no try/catch, so the
			// Start case throws to the caller; CanGoBack disables the command on Start.
			switch (CurrentPage)
			{
				case Pages.Start:
					throw new ArgumentException(string.Format(CommonResources.Error_MoveToPreviousPageFailed, "Start"));
				case Pages.SharedParameters:
					CurrentPage = Pages.Start;
					break;
				case Pages.Parameters:
					CurrentPage = Pages.SharedParameters;
					break;
				case Pages.OtherParameters:
					CurrentPage = Pages.Parameters;
					break;
				case Pages.Finish:
					CurrentPage = Pages.OtherParameters;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Close this window and tell the calling method that we've successfully accomplished something big
		/// </summary>
		private void Finish()
		{
			// Sends true, the only path that reports a completed dialog.
			SendDialogClose(true);
		}

		/// <summary>
		/// Can the user go back?
		/// </summary>
		private bool CanGoBack()
		{
			return CurrentPage != Pages.Start;
		}

		/// <summary>
		/// Is the user clear to go forward?
		/// </summary>
		private bool CanProceed() => CurrentPage switch
		{
			Pages.Start => _startVM.StartFromScratch || _startVM.SelectedConfig != null,
			Pages.SharedParameters => !string.IsNullOrEmpty(_sharedParametersVM.FilePath),
			Pages.Parameters => (_parametersVM.ApplyAreas || _parametersVM.ApplyRooms) && _parametersVM.SelectedParameters.Any(),
			Pages.OtherParameters => _otherParametersVM.Parameters.All(x => x.IsPlaceholder || x.RevitParameterGroup != null),
			Pages.Finish => false,
			_ => throw new ArgumentOutOfRangeException()
		};

		/// <summary>
		/// View pages
		/// </summary>
		private enum Pages
		{
			/// <summary>
			/// The declaration order mirrors the wizard sequence, but Next and Back map each page
			/// explicitly, so the numeric values themselves are not relied on.
			/// </summary>
			Start,
			SharedParameters,
			Parameters,
			OtherParameters,
			Finish
		}
	}
}
