/*
 * Picks the WPF data template for each wizard page view model by testing its runtime type in a
 * fixed order and returning one of the template properties, which are assigned wherever the
 * selector is declared. The first test that matches wins, so the order of the checks decides the
 * template for any type that also passes a later test.
 */
using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class ContentSelectorPages : DataTemplateSelector
    {
        public DataTemplate DoneTemplate { get; set; }
        public DataTemplate LevelTemplate { get; set; }
        public DataTemplate ListTemplate { get; set; }
        public DataTemplate NameTemplate { get; set; }
        public DataTemplate ParameterTemplate { get; set; }
        public DataTemplate QuestionsTemplate { get; set; }
        public DataTemplate TextAndOptionsTemplate { get; set; }
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate YesNoTemplate { get; set; }
        public DataTemplate UserDefinedTemplate { get; set; }
        public DataTemplate ErrorTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is PageDone)
                return DoneTemplate;
            if (item is PageLevel)
                return LevelTemplate;
            if (item is PageListSelect)
                return ListTemplate;
            if (item is PageName)
                return NameTemplate;
            if (item is PageParameter)
                return ParameterTemplate;
            // A PageTextAndOptions reaches this point only when it is also a PageQuestions, so it
            // is singled out here and gets its own template; every other PageQuestions gets the
            // general questions template.
            if (item is PageQuestions)
            {
                if (item is PageTextAndOptions)
                    return TextAndOptionsTemplate;
                return QuestionsTemplate;
            }
            if (item is PageTextEntry)
                return TextTemplate;
            if (item is PageYesNoFilter)
                return YesNoTemplate;
            if (item is PageUserDefined)
                return UserDefinedTemplate;

            // Null fails every type test above and yields no template; any other unrecognised
            // object gets ErrorTemplate.
            if (item == null)
                return null;

            return ErrorTemplate;
        }
    }
}
