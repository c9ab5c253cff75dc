using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace ImportHoles
{
    /// <summary>
    /// Attached to the "ImportHole" transaction: errors are resolved and warnings deleted without
    /// prompting, then the commit proceeds.
    /// </summary>
    public class FailurePreproccessor : IFailuresPreprocessor
    {
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> failList = failuresAccessor.GetFailureMessages();
            if (failList.Count == 0)
            {
                return FailureProcessingResult.Continue;
            }

            foreach (FailureMessageAccessor failure in failList)
            {
                FailureSeverity severity = failure.GetSeverity();
                if (FailureSeverity.Error == severity)
                {
                    failuresAccessor.ResolveFailure(failure);
                }
                else if (FailureSeverity.Warning == severity)
                {
                    failuresAccessor.DeleteWarning(failure);
                }
            }

            return FailureProcessingResult.ProceedWithCommit;
        }
    }
}
