/*
 * Contract for each main tab item: a name, icon URIs for the active, inactive and disabled states,
 * and a settable visibility, with change notification from NotifyBase.
 */
using System;
using System.Windows;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.StandardizedData.Core.DataModel
{
    public abstract class MainTab : NotifyBase
    {
        public abstract string TabName { get; }

        public abstract Uri ActiveIcon { get; }

        public abstract Uri InactiveIcon { get; }

        public abstract Uri DisabledIcon { get; }

        public abstract bool IsVisible { get; set; }
    }
}
