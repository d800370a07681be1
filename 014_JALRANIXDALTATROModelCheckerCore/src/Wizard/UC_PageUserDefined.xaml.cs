using System;
using System.Linq;
using JALRANIX.DALTATRO.Common.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Extensions;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
	/// <summary>
	/// Interaction logic for UC_PageUserDefined.xaml
	/// </summary>
	public partial class UC_PageUserDefined : UserControl
	{
		public UC_PageUserDefined()
		{
			this.InitializeComponent();
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				// Enter only validates and normalizes the text in place. Unlike the button, it
				// never completes the page.
				ValidateDefaultValue();
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// The page completes only when the value passes validation, so a rejected value keeps
			// the user on this page with a warning.
			if (ValidateDefaultValue())
			{
				var page = base.DataContext as PageUserDefined;
				page.CompletePage();
			}
		}

		/// <summary>
		/// Checks to see if the user entered value is valid for the data type
		/// Strings are always valid
		/// any types are not validated
		/// </summary>
		/// <returns>True if value is valid; false otherwise</returns>
		private bool ValidateDefaultValue()
		{
			var page = (PageUserDefined)this.DataContext;
			// At least one parameter type must be checked, or First throws. The checked item's Id
			// is cast straight to the enum.
			var validationType = (API.Enums.ValidationTypes)page.ParameterTypes.First(x => x.IsChecked).Id;
			if (validationType == API.Enums.ValidationTypes.YesNo)
			{
				// Matching ignores case. Recognised spellings are replaced by the localized true
				// or false label, so "YES" or "1" becomes the true label.
				switch (page.DefaultValue.ToLower())
				{
					case "yes":
					case "true":
					case "1":
						page.DefaultValue = MCResources.Label_True;
						break;
					case "no":
					case "false":
					case "0":
						page.DefaultValue = MCResources.Label_False;
						break;
					default:
						var result = AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
							MCResources.Warning_InvalidValueTitle, MCResources.Validation_InvalidYesNo, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
						return false;
				}
			}
			else if (validationType == API.Enums.ValidationTypes.Integer)
			{
				int intValue;
				// NumberStyles.Any with the current culture also accepts group separators,
				// currency symbols and signs. Integer and number entries are kept as typed, not
				// normalized.
				if (!int.TryParse(page.DefaultValue, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.CurrentInfo, out intValue))
				{
					var result = AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
						MCResources.Warning_InvalidValueTitle, MCResources.Warning_InvalidInteger, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
					return false;
				}
			}
			else if (validationType == API.Enums.ValidationTypes.Length)
			{
				//Convert the user entered value to Autodesk Decimal feet for storage
				string convertedValue;
				if (!ValidateLength(page.DefaultValue, out convertedValue))
				{
					var result = AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
						MCResources.Warning_InvalidValueTitle, MCResources.Validation_InvalidLength, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
					return false;
				}
				else
				{
					// Only length entries are rewritten, and they are stored in their converted
					// decimal-feet form.
					page.DefaultValue = convertedValue;
				}
			}
			else if (validationType == API.Enums.ValidationTypes.Number)
			{
				double dblValue;
				if (!double.TryParse(page.DefaultValue, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.CurrentInfo, out dblValue))
				{
					var result = AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
						MCResources.Warning_InvalidValueTitle, MCResources.Validation_invalidNumeric, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Takes user entered values of length and validates them against the unit and system (metric or imperial) in use
		/// </summary>
		/// <param name="value">The value to validate</param>
		/// <param name="convertedValue">The length value in Autodesk decimal feet</param>
		/// <returns>True if valid, false otherwise</returns>
		private bool ValidateLength(string value, out string convertedValue)
		{
			convertedValue = string.Empty;

			var length = value;

			// The shared setting is only the starting point. A foot (') or inch (") mark forces
			// imperial, and any "m" forces metric, so "3m" is read as metric even when imperial is
			// in use.
			var useMetric = API.SharedData.UseMetric;

			// Figure out which system of measure we are using
			if (API.SharedData.UseMetric)
			{
				if (length.Contains(@"'"))
				{
					useMetric = false;
				}

				if (length.Contains(@""""))
				{
					useMetric = false;
				}
			}
			else
			{
				// Any letter m in either case counts, so "2 mm" and "1 M" also take the metric
				// route.
				if (length.ToLower().Contains(@"m"))
				{
					useMetric = true;
				}
			}

			if (useMetric)
			{
				var d = 0d;
				if (API.UnitConverter.GetDecimalFeetFromMetric(length, ref d))
				{
					// Invariant culture keeps a dot as the decimal separator in the stored value
					// whatever the user's locale, so 1.5 feet is stored as "1.5".
					convertedValue = d.ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return false;
				}
			}
			else
			{
				var d = 0d;
				if (API.UnitConverter.GetDecimalFeetFromImperial(length, ref d))
				{
					convertedValue = d.ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return false;
				}
			}

			return true;
		}
	}
}
