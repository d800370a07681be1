/*
 * Backs a dialog for choosing a checkset from XML files in configured folders, public
 * configurations, recent entries, or a file browsed from disk. Each Selected setter clears the
 * sibling fields it manages, and SelectedDb resolves them in a fixed priority, so the dialog has
 * one effective choice. Ok checks a browsed file, records the choice as recent and closes with
 * true. Browse tells the view through SetSelectOnMouseUp to stop selecting on mouse-up while the
 * file dialog is open, then re-enables it.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using System.Windows.Input;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using System.IO;
using Microsoft.Win32;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using System.Collections.Specialized;
using System.Timers;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API;
using static JALRANIX.DALTATRO.Common.Core.AutodeskMessagebox;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
	public class OpenVM : DialogCloser
	{
        private readonly ICheckSetProviderService _checkSetService;

		private readonly IConfigurationService _configurationService;

		private readonly SettingsModelChecker _settings;

		private CheckSet _selectedRecent;

        private CheckSet _selectedBrowse;

		private CheckSet _selectedPublic;

		private CheckSet _selectedCompany;

		public event EventHandler<bool> SetSelectOnMouseUp;

		public CheckSet SelectedDb
		{
			get
			{
				// Order matters here
				if (SelectedCompany != null)
				{
					return SelectedCompany;
				}
				else if (SelectedPublic != null)
				{
					return SelectedPublic;
				}
				else if (SelectedRecent != null)
				{
					return SelectedRecent;
				}

				return SelectedBrowse;
			}
		}

		public ObservableCollection<CheckSet> LocalChecksets { get; }

		public ObservableCollection<CheckSet> PublicChecksets { get; }

		public ObservableCollection<CheckSet> RecentChecksets { get; }

		public CheckSet SelectedRecent
		{
			get
			{
				return _selectedRecent;
			}
			set
			{
                if (_selectedRecent == value)
				{
					return;
				}

                _selectedRecent = value;

				// This clears company and public but leaves the browsed value; recent still wins
				// because SelectedDb checks it before browse.
				_selectedCompany = null;
				_selectedPublic = null;

				SelectionChanged();
			}
		}

		public CheckSet SelectedBrowse
		{
			get
			{
				return _selectedBrowse;
			}
			set
			{
                if (_selectedBrowse == value)
				{
					return;
				}

                // Browsing is the only setter that clears all three other fields, so a picked file
                // becomes the effective choice.
                _selectedBrowse = value;
                _selectedRecent = null;				

				_selectedCompany = null;
				_selectedPublic = null;

				SelectionChanged();				
			}
		}

		public CheckSet SelectedPublic
		{
			get
			{
				return _selectedPublic;
			}
			set
			{
                if (_selectedPublic == value)
				{
					return;
				}

                _selectedPublic = value;
				_selectedRecent = null;
				_selectedCompany = null;

				SelectionChanged();
			}
		}

		public CheckSet SelectedCompany
		{
			get
			{
				return _selectedCompany;
			}
			set
			{
                if (_selectedCompany == value)
				{
					return;
				}

                _selectedCompany = value;
                _selectedRecent = null;
				_selectedPublic = null;

				SelectionChanged();
			}
		}

		public bool HasLocal => LocalChecksets != null && LocalChecksets.Any();

		/// <summary>
		/// Public checksets count only when the setting enables them, even if the list has items.
		/// </summary>
		public bool HasPublic => _settings.ShowPublicDbs && PublicChecksets != null && PublicChecksets.Any();

		public string DialogTitle { get; }

		public ICommand CmdOk { get; }

        public ICommand CmdCancel { get; }

		public ICommand CmdBrowse { get; }

		public OpenVM(ICheckSetProviderService checkSetService, IConfigurationService configurationService, string applicationTitle, SettingsModelChecker settings)
		{
			if (applicationTitle == null)
			{
				throw new ArgumentNullException(nameof(applicationTitle));
			}

			_checkSetService = checkSetService ?? throw new ArgumentNullException(nameof(checkSetService));
			_configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
			_settings = settings ?? throw new ArgumentNullException(nameof(settings));

			DialogTitle = string.Format(CommonResources.Label_DialogTitleFormat, applicationTitle);

			LocalChecksets = new ObservableCollection<CheckSet>();
			PublicChecksets = new ObservableCollection<CheckSet>();
			RecentChecksets = new ObservableCollection<CheckSet>();

			// Ok is enabled only while some source supplies a selection.
			CmdOk = new RelayCommand((args) =>
			{
				Ok();
			}, (args) =>
			{
				return SelectedDb != null;
			});

			CmdCancel = new RelayCommand((args) =>
			{
				SendDialogClose(false);
			});

			CmdBrowse = new RelayCommand((args) =>
			{
				Browse();
			});

			// Handlers are attached before loading, so HasLocal and HasPublic update as items
			// arrive, including items from the asynchronous public load.
			LocalChecksets.CollectionChanged += LocalChecksets_CollectionChanged;
			PublicChecksets.CollectionChanged += PublicChecksets_CollectionChanged;

			if (_settings.ShowPublicDbs)
			{
				// GetPublic is async void and not awaited, so the constructor returns before the
				// public list is filled, and its failures are not reported here.
				GetPublic();
			}

			GetLocal();
			GetRecent();
		}

		public void UpdateRecent()
		{
            // Converts whichever checkset SelectedDb resolves to into a configuration and adds it
            // to the recent list.
            var config = UIUtility.GetConfigFromDb(SelectedDb);
			UIUtility.RecentManager.AddRecent(config);
		}

		private void Ok()
		{
            // If we are opening a file from elsewhere, we need to ensure it's a real file, and that it's the right type [.xml]
			if (SelectedDb == SelectedBrowse)
			{
				if (!File.Exists(SelectedDb.FilePath) || Path.GetExtension(SelectedDb.FilePath).ToLower() != ".xml")
				{
					Show(CommonResources.Application_Title_MC_Short,
						CommonResources.Warning_InvalidFileTitle,
						MCResources.Warning_InvalidFile,
						AutodeskMessageboxImages.ExclamationPointError,
						null,
						AutodeskMessageboxResults.Cancel,
						AutodeskMessageboxResults.Cancel);
					return;
				}
			}

            UpdateRecent();

			SendDialogClose(true);
		}

		private void Browse()
		{
			OpenFileDialog dlg = new()
			{
				CheckFileExists = true,
				DefaultExt = ".xml",
				Filter = string.Format(MCResources.DefaultText_XmlFilter, "(*.xml)|*.xml"),
				Multiselect = false,
				Title = MCResources.Label_OpenConfigTitle
			};

			// Selection on mouse-up is turned off before the modal file dialog opens. It is turned
			// back on at once if the user cancels, or after a 500 ms timer if a file is picked.
			SetSelectOnMouseUp?.Invoke(this, false);

			if (dlg.ShowDialog() != true)
			{
				SetSelectOnMouseUp?.Invoke(this, true);
				return;
			}

			// The picked file is loaded through the checkset service and is recorded as recent
			// right away, before Ok is pressed.
			SelectedBrowse = _checkSetService.GetCheckSet(dlg.FileName);
			UpdateRecent();

			//Dropdown will remain open like havent seen before so timer delayed action will happen after window closes freeing mouse to trigger elsewhere
			Timer tmr = new(500);
			tmr.Elapsed += Tmr_Elapsed;
			tmr.Start();
		}

		private void Tmr_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (sender is not Timer tmr)
			{
				return;
			}

			// Stopping and disposing makes each timer fire once; every Browse call creates its own
			// timer.
			tmr.Stop();
			tmr.Dispose();

			SetSelectOnMouseUp?.Invoke(this, true);
		}

		// Update hooks for trigger combo label area
		private void SelectionChanged()
		{
			// One setter changes several backing fields, so all five properties are raised so that
			// every bound combo box refreshes.
			OnPropertyChanged(nameof(SelectedBrowse));
			OnPropertyChanged(nameof(SelectedCompany));
			OnPropertyChanged(nameof(SelectedRecent));
			OnPropertyChanged(nameof(SelectedPublic));
			OnPropertyChanged(nameof(SelectedDb));
		}

		// This is called async, favoring responsiveness over a tiny efficiency difference.
		private async void GetPublic()
		{
			RetrievalResult res = await _configurationService.GetConfigs(SharedData.PublicConfigCode);
			// On an error the public list stays empty and nothing is shown to the user.
			if (res.HasError)
			{
				return;
			}

			if (res.ResultContent != null)
			{
				foreach (ConfigurationBase config in res.ResultContent)
				{
					PublicChecksets.Add(UIUtility.GetDbFromConfig(config));
				}
			}
		}

		private void GetRecent()
		{
			foreach (ConfigurationBase cfg in UIUtility.RecentManager.GetRecentFiles())
			{
				RecentChecksets.Add(UIUtility.GetDbFromConfig(cfg));
			}
		}

		private void GetLocal()
		{
            if (_settings.LocalDbFolders.Any())
			{
				foreach (string fold in _settings.LocalDbFolders)
				{
					if (Directory.Exists(fold))
					{
						// Only .xml files directly inside each folder are read, and folders that
						// don't exist are skipped.
						foreach (string file in Directory.GetFiles(fold, "*.xml"))
						{
							CheckSet db = _checkSetService.GetCheckSet(file);
							// A blank author or description is replaced with the localized Unknown
							// text on the loaded object itself.
							if (string.IsNullOrEmpty(db.Author))
							{
								db.Author = CommonResources.DefaultText_Unknown;
							}
							if (string.IsNullOrEmpty(db.Description))
							{
								db.Description = CommonResources.DefaultText_Unknown;
							}
							LocalChecksets.Add(db);
						}
					}
				}
			}
		}

		private void PublicChecksets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged(nameof(HasPublic));
		}

		private void LocalChecksets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged(nameof(HasLocal));
		}

	}
}
