/*
 * Renders a tree of filter groups as one markup string of Bold and Span tags. Each group holds
 * either child groups or a flat list of filters, and once it has any child groups its own filters
 * are not rendered. Display recurses through the child groups and wraps each in parentheses. At
 * the leaves, it joins the per-filter Span elements with a bold, uppercase AND label.
 */
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    public class FilterGrouping
    {
        public List<FilterGrouping> SubGroups { get; }
        public List<Filter> Filters { get; }
        /// <summary>
        /// Operator affects the output only when this group is one of several siblings and is
        /// Exclude.
        /// </summary>
        public Enums.Operators Operator { get; }
        /// <summary>
        /// The string is rebuilt on every read, so changes to SubGroups or Filters show up on the
        /// next access.
        /// </summary>
        public string Display
        {
            get
            {
                return GetDisplay();
            }
        }

        public FilterGrouping(Enums.Operators op)
        {
            SubGroups = new List<FilterGrouping>();
            Filters = new List<Filter>();
            Operator = op;
        }

        private string GetDisplay()
        {
            string display = string.Empty;
            if (SubGroups.Count > 0)
            {
                // A lone child is wrapped in a single pair of parentheses, and its Exclude label
                // is never emitted on this path.
                if (SubGroups.Count == 1)
                {
                    return "("+SubGroups[0].Display+")";
                }

                display += "(";

                foreach (var subGroup in SubGroups)
                {
                    if (subGroup.Operator == Enums.Operators.Exclude)
                    {
                        display += $"  <Bold>{SecurityElement.Escape(Enums.GetOperatorDisplay(subGroup.Operator).ToUpper())}</Bold>  ";
                    }

                    display += $"({subGroup.Display})";
                }
                display += ")";
            }
            else
            {
                // Each filter becomes four spans joined by spaces, with line breaks stripped so
                // every filter stays on one line; with no filters the result is an empty string.
                var filterStrings = Filters.Select(x => GetFilterSpans(x).Replace("\r\n", string.Empty)).ToList();
                // For filters A and B this gives "A  <Bold>AND</Bold>  B", using the localized
                // label in upper case.
                display += string.Join($"  {new System.Xml.Linq.XElement("Bold", SecurityElement.Escape(CommonResources.Label_And.ToUpper()))}  ", filterStrings);
            }
            return display;
        }

        private string GetFilterSpans(Filter f)
        {
            if (f is null)
            {
                throw new ArgumentNullException(nameof(f));
            }

            var category =  new System.Xml.Linq.XElement("Span")
            {
                
                Value = SecurityElement.Escape(Enums.GetCategoryDisplay(f.Category))
                ?? throw new InvalidOperationException("Security element returned null for category")
            };
            category.Add(new System.Xml.Linq.XAttribute("Foreground", "DarkRed"));


            var property = new System.Xml.Linq.XElement("Span")
            {

                Value = SecurityElement.Escape(f.Property.GetDisplayValue())
                ?? throw new InvalidOperationException("Security element returned null for foreground")
            };
  
            property.Add(new System.Xml.Linq.XAttribute("Foreground", "Green"));

            // The condition span gets no Foreground attribute, so it keeps the default colour.
            var condition = new System.Xml.Linq.XElement("Span", SecurityElement.Escape(Enums.GetConditionDisplay(f.Condition)));

            var displayText = new System.Xml.Linq.XElement("Span")
            {
                Value = f.DisplayText
                 ?? throw new InvalidOperationException("Security element returned null for Condition")
            };
            displayText.Add(new System.Xml.Linq.XAttribute("Foreground", "Blue"));
            // Joining calls ToString on each element, giving for example <Span
            // Foreground="DarkRed">Walls</Span> followed by the property, condition and text
            // spans, in that order.
            return string.Join(" ", category, property, condition, displayText);
        }
    }
}
