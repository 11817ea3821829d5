/*
 * Small holders used when comparing parents: a parent with its link, a parent-child-link triple,
 * parent links grouped under one comparison type, and an object's parent link set beside an
 * analog's parent link with an Equal flag.
 */
using System.Collections.Generic;
using Welletec.Plm.AppServer.MainSystem.Compared.CompareResult;

namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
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

        public RelatedObject( PdmObject parent, PdmObject child, PdmLink link)
        {
            Parent = parent;
            Child = child;
            Link = link;
        }
}
    
    public class CheckParentCompare
    {
        public ComparisonType ComparisonType;
        public List<ParentLink> ParentLinks;
    }

    public class CompareParentsCheck
    {
        public PdmObject Parent;
        public PdmLink LinkObject;
        public PdmObject Analog;
        public PdmLink LinkAnalog;
        /// <summary>
        /// No constructor sets this, so it stays false until it is assigned.
        /// </summary>
        public bool Equal;
    }
}
