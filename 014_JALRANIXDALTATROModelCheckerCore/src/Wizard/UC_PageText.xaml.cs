/*
 * Code-behind for a text-entry wizard page whose button click asks the bound PageTextEntry view
 * model to complete the page.
 */
using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
	/// <summary>
	/// Interaction logic for UC_PageText.xaml
	/// </summary>
	public partial class UC_PageText : UserControl
	{
		public UC_PageText()
		{
			this.InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			var page = base.DataContext as PageTextEntry;
			// Unlike the user-defined page, no value is checked here before completing.
			page.CompletePage();
		}
	}
}
