/*
 * Small holders used in comparison: a parent with the link to it, a parent and child with their
 * link, and for each comparison type a list of parent links that may be null.
 */
namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class ParentLink
{
    public PdmObject Parent;
    public PdmLink Link;

    public ParentLink(PdmObject parent, PdmLink link)
    {
        Parent = parent;
        Link = link;
    }
}

public class RelatedObject
{
    public PdmObject Parent;
    public PdmObject Child;
    public PdmLink Link;

    public RelatedObject(PdmObject parent, PdmObject child, PdmLink link)
    {
        Parent = parent;
        Child = child;
        Link = link;
    }
}

public class CheckParentCompare
{
    public ComparisonType ComparisonType;
    public List<ParentLink>? ParentLinks;
}
