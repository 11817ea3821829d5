/*
 * Access-right entries for a version. Version's Rights array picks the subclass by element name:
 * User, Role or Department. Name is ignored in the base class, and each subclass maps it to the
 * "Name" attribute. Users keep plain text, while roles and departments store the name as bytes via
 * CurrentEncoding, which XmlSerializer writes as base64.
 */
using System.Xml.Serialization;
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// Abstract, so only the three subclasses appear in serialized XML.
    /// </summary>
    public abstract class VersionRights
    {
        /// <summary>
        /// Уровень прав.
        /// </summary>
        [XmlAttribute]
        public RightsLevel Rights { get; set; }

        [XmlIgnore]
        public string Name { get; set; }
    }

    public class UserRights : VersionRights
    {
        [XmlAttribute("Name")]
        public string SerializedName
        {
            get => Name;
            set => Name = value;
        }

    }

    public class RoleRights : VersionRights
    {
        [XmlAttribute("Name")]
        public byte[] SerializedBase64Name
        {
            // The name is encoded with CurrentEncoding and decoded the same way on read, so both
            // sides must use the same encoding.
            get => CurrentEncoding.GetBytes(Name);
            set => Name = CurrentEncoding.GetString(value);
        }
    }

    public class DepartmentRights : VersionRights
    {
        [XmlAttribute("Name")]
        public byte[] SerializedBase64Name
        {
            get => CurrentEncoding.GetBytes(Name);
            set => Name = CurrentEncoding.GetString(value);
        }
    }
}
