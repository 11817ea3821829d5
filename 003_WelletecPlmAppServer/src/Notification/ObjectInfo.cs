/*
 * Mutable data holder describing an object by id, type name, product, version number and state
 * name. Its Locked and AccessLevel values are optional and may be null.
 */
using System;

namespace Welletec.Plm.AppServer.Notification
{
    class ObjectInfo
    {
        public int Id { get; set; }

        public string TypeName { get; set; }

        public string Product { get; set; }

        public string VersionNumb { get; set; }

        public string StateName { get; set; }

        public int? Locked { get; set; }

        public int? AccessLevel { get; set; }

        /// <summary>
        /// Copies every argument into its property as given, without checks.
        /// </summary>
        public ObjectInfo(int id, string typeName, string product, string versionNumb, string stateName, Nullable<int> locked, Nullable<int> accessLevel)
        {
            this.Id = id;
            this.TypeName = typeName;
            this.Product = product;
            this.VersionNumb = versionNumb;
            this.StateName = stateName;
            this.Locked = locked;
            this.AccessLevel = accessLevel;
        }
    }
}
