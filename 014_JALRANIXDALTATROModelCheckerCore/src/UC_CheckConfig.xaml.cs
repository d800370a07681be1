/*
 * Edits filter values in text boxes. On initialization, each text box whose data context is a
 * Filter gets a two-way binding to that filter's Value, with a filter-aware validator and
 * converter. Pressing Enter pushes the current text to the source straight away.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JALRANIX.DALTATRO.ModelChecker.API.Converters;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core
{
    public partial class UC_CheckConfig : UserControl
    {  
        #region constructor

        public UC_CheckConfig()
        {
            this.InitializeComponent();
        }

        #endregion constructor

        #region event handlers

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter on a TextBox triggers the update; every other key is left alone.
            if (e.Key != Key.Enter || !(sender is TextBox tb)) return;
            var binding = tb.GetBindingExpression(TextBox.TextProperty);
            binding?.UpdateSource();
        }

        private void TextBox_Initialized(object sender, EventArgs e)
        {
            if (!(sender is TextBox tb) || !(tb.DataContext is Filter filter))
                return;

            try
            {
                // The explicit Source pins the binding to this filter, so later DataContext
                // changes on the text box do not redirect it.
                var newBinding = new Binding("Value")
                {
                    Source = filter, //setup (updated) binding source
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Converter = new ConvStorageString(),
                };

                // RawProposedValue runs the rule on the typed text before conversion, so invalid
                // input is flagged before the converter sees it.
                var validate = new Validator
                {
                    ValidationStep = ValidationStep.RawProposedValue,
                    MyFilter = filter
                };

                newBinding.ValidationRules.Add(validate);

                var filterConv = new ConvFilterValue
                {
                    MyFilter = filter,
                };
                // This replaces the ConvStorageString set in the initializer, so ConvFilterValue
                // is the converter in effect.
                newBinding.Converter = filterConv;

                // Replaces any existing binding on Text with the one built here.
                tb.SetBinding(TextBox.TextProperty, newBinding);
            }
            catch 
            { 
            }
        }

        #endregion event handlers
    }
}
