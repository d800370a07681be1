using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
	/// <summary>
	/// Interaction logic for UC_PageQuestions.xaml
	/// </summary>
	public partial class UC_PageQuestions : UserControl
	{
		public UC_PageQuestions()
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

				var page = base.DataContext as PageQuestions;
				// A click does nothing unless the button is bound to an Option and this control to
				// a PageQuestions. The option is stored on the page before the page completes.
				if (page != null && option != null)
				{
					page.SelectedOption = option;
					page.CompletePage();
				}
			}
		}
	}
}
