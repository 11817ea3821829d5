using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    /// <summary>
    /// Identifies an object version. Equality compares Id only.
    /// </summary>
    public class VersionSpecification : IEquatable<VersionSpecification>
    {
        /// <summary>
        /// Every argument is optional, so the defaults give Id 0 and null strings.
        /// </summary>
        public VersionSpecification(int id = 0, string type = null, string product = null, string version = null)
        {
            Id = id;
            Type = type;
            Product = product;
            Version = version;
        }

        public int Id { get; set; }

        public string Type { get; set; }

        public string Product { get; set; }

        public string Version { get; set; }

        // need to override the Equals() to support IndexOf()
        // and Contains() and other methods
        public override bool Equals(object obj)
        {
            return this.Equals(obj as VersionSpecification);
        }

        #region IEquatable<Item> Members
        public bool Equals(VersionSpecification other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two instances with the same Id are equal even if their type, product or version
            // differ.
            return this.Id.Equals(other.Id);
        }

        #endregion

        /// <summary>
        /// The hash uses Id only, as Equals does, so equal objects hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1236103008;
            hashCode = hashCode * -1521134295 + Id.GetHashCode();
            return hashCode;
        }
    }
}
