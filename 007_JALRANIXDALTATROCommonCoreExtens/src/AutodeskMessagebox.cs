/*
 * Builds a WPF window in code, shows it modally, and returns which button the user pressed as an
 * enum value. Show settles the defaults, then stacks a bold heading, an optional detail text and a
 * right-aligned row of buttons. Each button's click handler stores its code in a local captured
 * from Show, then closes the window, and the stored code is what Show returns after ShowDialog.
 * The single-button overload forwards to the main Show.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.Core
{
    /// <summary>
    /// A modal message window with a title, a main text, an optional detail text and a row of buttons.
    /// </summary>
    public static class AutodeskMessagebox
    {
        public enum AutodeskMessageboxResults
        {
            None,
            OK,
            Yes,
            No,
            Cancel,
            /// <summary>
            /// Ok has the same numeric value as OK, so comparisons and Distinct treat the two names
            /// as one button.
            /// </summary>
            Ok = OK
        }

        public enum AutodeskMessageboxImages
        {
            None,
            Error,
            Warning,
            Question,
            Info,
            Success,
            ExclamationPointError,
            Criticalerror,
            OK,
            /// <summary>
            /// These aliases share values with Question and Info, so either name selects the same
            /// image value.
            /// </summary>
            QuestionMark = Question,
            Information = Info
        }

        /// <summary>
        /// Shows the window and returns the pressed button; closing the window returns closeResult.
        /// Without buttons there is one OK button. defaultButton/cancelButton are other names for
        /// defaultResult/closeResult.
        /// </summary>
        public static AutodeskMessageboxResults Show(string title, string mainText, string content = null,
            AutodeskMessageboxImages icon = AutodeskMessageboxImages.None, List<AutodeskMessageboxResults> buttons = null,
            AutodeskMessageboxResults defaultResult = AutodeskMessageboxResults.None, AutodeskMessageboxResults closeResult = AutodeskMessageboxResults.None,
            AutodeskMessageboxResults? defaultButton = null, AutodeskMessageboxResults? cancelButton = null)
        {
            // The nullable parameters win whenever they are given, so callers may use either pair
            // of names.
            defaultResult = defaultButton ?? defaultResult;
            closeResult = cancelButton ?? closeResult;
            if (buttons == null || buttons.Count == 0) { buttons = new List<AutodeskMessageboxResults> { AutodeskMessageboxResults.OK }; }

            // Starts as closeResult, so closing with the title-bar button returns it. A button
            // click overwrites it before closing.
            var result = closeResult;
            var window = new Window
            {
                Title = title,
                SizeToContent = SizeToContent.WidthAndHeight,
                MaxWidth = 600,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowInTaskbar = false
            };
            var panel = new StackPanel { Margin = new Thickness(12) };
            // The icon is shown as a text prefix on the heading, for example "Warning: Save
            // failed".
            var heading = icon == AutodeskMessageboxImages.None ? mainText : $"{icon}: {mainText}";
            panel.Children.Add(new TextBlock { Text = heading, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            if (!string.IsNullOrEmpty(content))
            {
                panel.Children.Add(new TextBlock { Text = content, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            }
            var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            // Distinct drops repeated codes while keeping their order, so each code gets at most
            // one button.
            foreach (var code in buttons.Distinct())
            {
                // Enter presses the button whose code equals defaultResult. With the default None
                // and no None button, no button is the default.
                var button = new Button { Content = GetButtonText(code), MinWidth = 75, Margin = new Thickness(6, 0, 0, 0), IsDefault = code == defaultResult };
                // Each iteration captures its own code, so each handler reports the button that
                // was clicked.
                button.Click += (sender, args) =>
                {
                    result = code;
                    window.Close();
                };
                buttonPanel.Children.Add(button);
            }
            panel.Children.Add(buttonPanel);
            window.Content = panel;
            // Blocks until the window closes, which happens after a click or the title-bar close.
            window.ShowDialog();
            return result;
        }

        /// <summary>
        /// The form with a single button code.
        /// </summary>
        public static AutodeskMessageboxResults Show(string title, string mainText, string content, AutodeskMessageboxImages icon,
            AutodeskMessageboxResults messageboxCode, AutodeskMessageboxResults defaultCode)
        {
            // defaultCode is passed as both default and close result, so closing the window
            // returns the same code as pressing Enter.
            return Show(title, mainText, content, icon, new List<AutodeskMessageboxResults> { messageboxCode }, defaultCode, defaultCode);
        }

        private static string GetButtonText(AutodeskMessageboxResults code)
        {
            switch (code)
            {
                case AutodeskMessageboxResults.Yes: return CommonResources.Label_Yes;
                case AutodeskMessageboxResults.No: return CommonResources.Label_No;
                // Only Yes and No are localized. Other codes show their enum name, for example
                // "Cancel".
                default: return code.ToString();
            }
        }
    }
}
