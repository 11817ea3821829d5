/*
 * Holds one version-management rule in flat form: ids of the mutable type, the link, the related
 * type and the related state, their display names, the action and its options.
 */
namespace Welletec.Plm.AppServer.MainSystem.Changes;

class VersionManagerRule
{
    public int Index { get; set; }

    public int MutableType { get; set; }

    public int Link { get; set; }

    public string LinkName { get; set; }

    public int RelatedType { get; set; }

    public int RelatedState { get; set; }

    public string RelatedStateName { get; set; }

    public Actions Action { get; set; }

    public short Options { get; set; }

    public enum Actions
    {
        AddLink = 0,
        SaveLink = 1,
        DeleteLink = 2,
    }
}
