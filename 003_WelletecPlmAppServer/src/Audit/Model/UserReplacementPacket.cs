/*
 * Serializes a user replacement audit record into XML. The sealed WriteBody writes the replacement
 * id when it has one, the missing and alternate users and the success flag. For a failed
 * replacement it then adds an Errors element that lists only Error-type messages. Last, it calls
 * WriteBodyImpl so subclasses can append their own content.
 */
using Welletec.Plm.AppServer.Audit.Model.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model
{
    public abstract class UserReplacementPacket : AuditPacket
    {
        public int? ReplacementId { get; set; }

        public string MissingUser { get; set; }

        public string AltUser { get; set; }

        public bool Successful { get; set; }

        /// <summary>
        /// Defaults to an empty array, so unset messages write nothing; a null assigned later is
        /// guarded in WriteBody.
        /// </summary>
        public IEnumerable<Contracts.UserReplacementMessage> Messages { get; set; } = Array.Empty<Contracts.UserReplacementMessage>();

        public UserReplacementPacket(string database, string user) : base(database, user)
        {
        }

        /// <summary>
        /// Sealed, so subclasses can't change the shared part and can only add output through
        /// WriteBodyImpl.
        /// </summary>
        protected sealed override void WriteBody(XmlWriter w)
        {
            if (ReplacementId.HasValue)
            {
                WriteAttribute(w, "id", ReplacementId.Value);
            }
            WriteAttribute(w, "missingUser", MissingUser);
            WriteAttribute(w, "altUser", AltUser);
            WriteAttribute(w, "successful", Successful);

            if (!Successful && Messages is not null)
            {
                var errors = Messages
                    .Where(m => m.Type == Contracts.UserReplacementMessageType.Error)
                    .ToArray();

                // Three messages with one Error give a single Error element; with no Error
                // messages, no empty Errors element is written.
                if (errors.Any())
                {
                    w.WriteStartElement("Errors");

                    foreach (var e in errors)
                    {
                        w.WriteElementString("Error", e.Message);
                    }

                    w.WriteEndElement();
                }
            }

            WriteBodyImpl(w);
        }

        protected virtual void WriteBodyImpl(XmlWriter w)
        {
        }
    }
}
