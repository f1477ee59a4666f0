/*
 * Contract exposing a Label and whether box numbers can be assigned.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities
{
    public interface IRatingExhibition
    {
        Label Label { get; }
        bool CanAssignBoxNumber { get; }
    }
}
