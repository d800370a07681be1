/*
 * Hosts a modal window bound to a batch view model and lets that view model close it through
 * CloseDialog. When the window is closing with a result of false while files are still listed, the
 * user is asked to confirm that the changes will be lost, and answering No keeps the window open.
 * Each row's button removes its own FileCheckSetting from the shared FileList.
 */
using JALRANIX.DALTATRO.Common.API;
using System.Windows;
using System.Collections.Generic;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using System.Windows.Controls;
using System.ComponentModel;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.Common.Core;
using static JALRANIX.DALTATRO.Common.Core.AutodeskMessagebox;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
	/// <summary>
	/// Interaction logic for Dlg_RunOptions.xaml
	/// </summary>
	public partial class Dlg_RunOptions : Window
	{
		private readonly BatchVM _myOptions;

		public Dlg_RunOptions(BatchVM vm)
		{
			InitializeComponent();
			_myOptions = vm;

			// Setting DialogResult on a window opened with ShowDialog closes it, so the view model
			// ends the dialog without a reference to the window.
			_myOptions.CloseDialog += (result) =>
			{
				DialogResult = result;
			};

			DataContext = _myOptions;
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// The prompt appears only when the result is exactly false and FileList holds at least
			// one entry; a null or true result, or an empty list, closes the window without
			// asking.
			if (DialogResult == false && _myOptions.FileList.Count > 0)
			{
				if (AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
						MCResources.Warning_CancelLoseChangesTitle,
						MCResources.Warning_CancelLoseChanges,
						AutodeskMessageboxImages.QuestionMark,
						new List<AutodeskMessageboxResults> { AutodeskMessageboxResults.Yes, AutodeskMessageboxResults.No },
						AutodeskMessageboxResults.Cancel,
						AutodeskMessageboxResults.Cancel) ==
					AutodeskMessageboxResults.No)
				{
					e.Cancel = true;
				}
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			if (sender is Button btn)
			{
				// A row button inherits its item as DataContext, so the clicked row identifies
				// which setting to drop from the list.
				if (btn.DataContext is FileCheckSetting vm)
				{
					_myOptions.FileList.Remove(vm);
				}
			}
		}
	}
}
