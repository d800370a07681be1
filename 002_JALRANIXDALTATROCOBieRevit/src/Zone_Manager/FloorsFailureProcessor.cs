/*
 * Failure preprocessor that acts only on the transaction named "Create Temporary Floors" and lets
 * all other transactions pass unchanged. For that transaction, it deletes warnings and resolves
 * errors, then asks Revit to commit.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.COBie.Revit.Zone_Manager
{
	public class FloorsFailureProcessor : IFailuresPreprocessor
	{
		public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
		{
			if (failuresAccessor.GetTransactionName() != "Create Temporary Floors")
			{
				return FailureProcessingResult.Continue;
			}
			var fma = failuresAccessor.GetFailureMessages();
			if (fma.Count == 0)
			{
				return FailureProcessingResult.Continue;
			}

			foreach (var failureMessageAccessor in fma)
			{
				switch (failureMessageAccessor.GetSeverity())
				{
					case FailureSeverity.Warning:
						// Warnings are dropped so no dialog interrupts floor creation.
						failuresAccessor.DeleteWarning(failureMessageAccessor);
						break;

					case FailureSeverity.Error:
						// Removes the failing elements when Revit permits their deletion, then
						// resolves the failure in either case.
						if (failuresAccessor.IsElementsDeletionPermitted(failureMessageAccessor.GetFailingElementIds().ToList()))
						{
							failuresAccessor.DeleteElements(failureMessageAccessor.GetFailingElementIds().ToList());
						}

						failuresAccessor.ResolveFailure(failureMessageAccessor);
						break;
				}
			}

			// Commit is requested even after errors, since each one has been handled above.
			return FailureProcessingResult.ProceedWithCommit;
		}
	}
}
