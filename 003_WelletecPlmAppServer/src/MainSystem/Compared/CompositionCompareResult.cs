/*
 * Pairs a compared object with its analog, which may be null, and a composition comparison status
 * that the private setter fixes once the object is constructed.
 */
using Welletec.Plm.AppServer.MainSystem.Changes;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class CompositionCompareResult
{
    public CompositionCompareResult(PdmObject pdmObject, PdmObject analog, CompareCompositionStatus status)
    {
        PdmObject = pdmObject;
        Analog = analog;
        Status = status;
    }

    public PdmObject PdmObject { get; set; }
    public PdmObject? Analog { get; set; }
    public CompareCompositionStatus Status { get; private set; }
}
