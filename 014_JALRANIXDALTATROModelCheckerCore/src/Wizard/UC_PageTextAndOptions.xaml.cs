using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
	/// <summary>
	/// Interaction logic for UC_PageTextAndOptions.xaml
	/// </summary>
	public partial class UC_PageTextAndOptions : UserControl
	{
		public UC_PageTextAndOptions()
		{
			this.InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			var button = sender as Button;
			if (button != null)
			{
				// Note the option BEFORE you move ahead (since the move will change the selected option
				var option = button.DataContext as Option;

				var page = base.DataContext as PageTextAndOptions;
				// A click does nothing unless the button is bound to an Option and this control to
				// a PageTextAndOptions. The option is recorded on the page first.
				if (page != null && option != null)
				{
					page.SelectedOption = option;
					page.CompletePage();
				}
			}
		}
	}
}
