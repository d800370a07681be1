/*
 * Opens the localized help page with the default program and builds a modal about box in code,
 * showing the application title and the executing assembly's version.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.Core
{
    public static class UIUtility
    {
        public const string HelpUrl = "https://help.example/view/DALTATRO4RVT/ENU/";

        public static void ShowHelp()
        {
            // AddLanguageArgument picks the separator by whether a query already exists, so under
            // en-US a URL without '?' gets "?lang=en-US". The bool from TryStartExternalLink is
            // ignored, so a failed launch is silent.
            Utility.TryStartExternalLink(Utility.AddLanguageArgument(HelpUrl));
        }

        /// <summary>
        /// A small window with the product name and version.
        /// </summary>
        public static void ShowAbout()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = CommonResources.Application_Title_DALTATRO, FontSize = 18, FontWeight = FontWeights.Bold });
            panel.Children.Add(new TextBlock { Text = version?.ToString(), Margin = new Thickness(0, 4, 0, 12) });
            // IsDefault and IsCancel together let both Enter and Escape act on this one button,
            // and the Click handler below closes the window.
            var close = new Button { Content = "OK", MinWidth = 75, HorizontalAlignment = HorizontalAlignment.Right, IsDefault = true, IsCancel = true };
            panel.Children.Add(close);
            var window = new Window
            {
                Title = string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Label_About),
                Content = panel,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            close.Click += (sender, args) => window.Close();
            window.ShowDialog();
        }
    }
}
