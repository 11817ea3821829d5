/*
 * Holds an analog object together with one link entry and that entry's comparison status; all
 * three are set in the constructor and can be reassigned afterwards.
 */
using Welletec.Plm.AppServer.MainSystem.Compared.Model;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class CompareEntry
{
    public CompareEntry(PdmObject analog, PdmLinkEntry entry, EntryCompareStatus status)
    {
        Analog = analog;
        Entry = entry;
        Status = status;
    }

    public PdmObject Analog { get; set; }
    public PdmLinkEntry Entry { get; set; }
    public EntryCompareStatus Status { get; set; }
}
