/*
 * Holds one link record for effectivity filtering as a set of public, mutable fields. The
 * constructor copies each argument into its field unchanged, except the direction, which arrives
 * as an int and is cast to LinkDirection.
 */
using System;

namespace Welletec.Plm.AppServer.Effectivity
{
    public class LinkToFilter
    {
        public int LinkId;
        public int VersionId;
        public int TypeId;
        public string TypeName;
        public int StateId;
        public string StateName;
        public string Version;
        public string Product;
        public DateTime DateOfCreate;
        public DateTime LastDateModifity;
        public int LinkedVersionId;
        public int MainId;
        public int FixedVersionId;
        public int LinkTypeId;
        public LinkDirection LinkDirection;

        /// <summary>
        /// Arguments are positional and nine of them are int, so passing two of those in swapped
        /// order still compiles and silently fills the wrong fields.
        /// </summary>
        public LinkToFilter(
            int linkId,
            int versionId,
            int typeId,
            string typeName,
            int stateId,
            string stateName,
            string version,
            string product,
            DateTime dateOfCreate,
            DateTime lastDateModifity,
            int linkedVersionId,
            int mainId,
            int fixedVersionId,
            int linkTypeId,
            int linkDirection)
        {
            LinkId = linkId;
            VersionId = versionId;
            TypeId = typeId;
            TypeName = typeName;
            StateId = stateId;
            StateName = stateName;
            Version = version;
            Product = product;
            DateOfCreate = dateOfCreate;
            LastDateModifity = lastDateModifity;
            LinkedVersionId = linkedVersionId;
            MainId = mainId;
            FixedVersionId = fixedVersionId;
            LinkTypeId = linkTypeId;
            // The cast does not check the value: an int with no matching LinkDirection member is
            // stored as that raw number rather than rejected.
            LinkDirection = (LinkDirection)linkDirection;
        }
    }
}
