using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
	/// <summary>
	/// Interaction logic for UC_PageYesNo.xaml
	/// </summary>
	public partial class UC_PageYesNo : UserControl
	{
		public UC_PageYesNo()
		{
			this.InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			var button = sender as Button;
			if (button != null)
			{
				// Note the item BEFORE you move ahead (since the move will change the selected item)
				var page = base.DataContext as PageYesNoFilter;
				var item = button.DataContext as ListItemVM;
				if (page != null && item != null)
				{
					page.SelectedItem = item;
					page.CompletePage();
				}
			}
		}
	}
}
