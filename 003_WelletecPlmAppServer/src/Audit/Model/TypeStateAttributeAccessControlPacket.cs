/*
 * Builds an audit record of a role being granted or denied access to one attribute of an entity
 * type in a given state. Callers fill the properties, and the WriteBody override of AuditPacket
 * emits them as XML attributes on an element named by ElementName.
 */
using Welletec.Plm.AppServer.Audit.Model.Common;
using System;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model
{
    internal class TypeStateAttributeAccessControlPacket : AuditPacket
    {
        protected override string ElementName => "TypeStateAttributeAccessControl";

        /// <summary>
        /// Действие с доступом.
        /// </summary>
        public AddRemoveAccessType Action
        {
            get;
            set;
        }

        /// <summary>
        /// Сущность (тип, состояние).
        /// </summary>
        public (string type, string state) Entity
        {
            get;
            set;
        }

        /// <summary>
        /// Атрибут.
        /// </summary>
        public string Attribute
        {
            get;
            set;
        }

        /// <summary>
        /// Роль.
        /// </summary>
        public string Role
        {
            get;
            set;
        }

        /// <summary>
        /// Уровень доступа (только для <see cref="AddRemoveAccessType.Add"/>).
        /// </summary>
        public AccessLevelType? Level
        {
            get;
            set;
        }

        public TypeStateAttributeAccessControlPacket(string database, string user)
            : base(database, user)
        { }

        protected override void WriteBody(XmlWriter w)
        {
            WriteAttribute(w, "access", Action);
            WriteAttribute(w, "role", Role);
            // nameof on a tuple element yields its element name, so these attributes are literally
            // "type" and "state", and renaming the tuple elements changes the XML.
            WriteAttribute(w, nameof(Entity.type), Entity.type);
            WriteAttribute(w, nameof(Entity.state), Entity.state);
            WriteAttribute(w, "attribute", Attribute);
            // Level is written only for Add, and it must be set then, since Level.Value throws
            // InvalidOperationException when empty; for removals any Level is ignored.
            if (Action == AddRemoveAccessType.Add)
            {
                WriteAttribute(w, "level", Level.Value);
            }
        }
    }
}
