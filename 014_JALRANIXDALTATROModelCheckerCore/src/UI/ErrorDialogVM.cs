/*
 * Holds the exceptions an error dialog shows, plus its title. The constructor rejects a null
 * sequence and copies it into a new list, so later changes to the source sequence are not seen
 * here.
 */
using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.Localization;
using System.Linq;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
	public class ErrorDialogVM
	{
        public List<Exception> Errors { get; }

		public string DialogTitle
		{
			get
			{
				return string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_MC_Short);
			}
		}

        public ErrorDialogVM(IEnumerable<Exception> errors)
        {
            if (errors is null)
            {
                throw new ArgumentNullException(nameof(errors));
            }

            Errors = errors.ToList();
        }
	}
}
