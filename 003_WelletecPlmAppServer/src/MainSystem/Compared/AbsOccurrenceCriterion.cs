/*
 * Turns an occurrence criterion choice into the matching entry type, fixed at construction in
 * Kind, with the analog rule passed on to AnalogCriterion.
 */
using Welletec.Plm.AppServer.MainSystem.Compared.Model;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class AbsOccurrenceCriterion : AnalogCriterion
{
    public AbsOccurrenceCriterion(AnalogRule analogRule, CriterionAbsOccurrenceValue criterion)
        : base(analogRule)
    {
        // Only FamilyKey and BorrowKey are mapped; any other value leaves Kind at the enum's
        // default.
        switch (criterion)
        {
            case CriterionAbsOccurrenceValue.FamilyKey:
                Kind = CriterionAbsEntryType.ceFamilyKey;
                break;
            case CriterionAbsOccurrenceValue.BorrowKey:
                Kind = CriterionAbsEntryType.cpBorrowKey;
                break;
        }
    }

    public CriterionAbsEntryType Kind { get; }
}
