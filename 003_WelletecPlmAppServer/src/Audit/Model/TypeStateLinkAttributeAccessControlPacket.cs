/*
 * Builds an audit record of a role being granted or denied access to an attribute of a link
 * between a parent entity, given as type and state, and a child entity. Callers fill the
 * properties, and the WriteBody override of AuditPacket emits them as XML attributes on an element
 * named by ElementName.
 */
using Welletec.Plm.AppServer.Audit.Model.Common;
using System;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model
{
    public class TypeStateLinkAttributeAccessControlPacket : AuditPacket
    {
        protected override string ElementName => "TypeStateLinkAttributeAccessControl";

        /// <summary>
        /// Действие с доступом.
        /// </summary>
        public AddRemoveAccessType Action
        {
            get;
            set;
        }

        /// <summary>
        /// Родительская сущность (тип, состояние).
        /// </summary>
        public (string type, string state) Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Дочернняя сущность.
        /// </summary>
        public string Child
        {
            get;
            set;
        }

        /// <summary>
        /// Связь.
        /// </summary>
        public string Link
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

        public TypeStateLinkAttributeAccessControlPacket(string database, string user)
            : base(database, user)
        { }

        protected override void WriteBody(XmlWriter w)
        {
            // Attributes are written in a fixed order (access, role, type, state, child, link,
            // attribute, then level), and readers of the record see them in that order.
            WriteAttribute(w, "access", Action);
            WriteAttribute(w, "role", Role);
            // nameof on a tuple element yields its element name, so the parent is recorded as
            // plain "type" and "state" attributes with no parent prefix.
            WriteAttribute(w, nameof(Parent.type), Parent.type);
            WriteAttribute(w, nameof(Parent.state), Parent.state);
            WriteAttribute(w, "child", Child);
            WriteAttribute(w, "link", Link);
            WriteAttribute(w, "attribute", Attribute);
            // Level is written only for Add and must be set then, because Level.Value throws
            // InvalidOperationException when it is empty; for removals Level is skipped even if
            // set.
            if (Action == AddRemoveAccessType.Add)
            {
                WriteAttribute(w, "level", Level.Value);
            }
        }
    }
}
