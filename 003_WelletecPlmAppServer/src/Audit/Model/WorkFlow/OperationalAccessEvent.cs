/*
 * Base for workflow audit records that carry the access changes an operation caused. The nested
 * ContextCollector creates the packet when its scope is created. It asks the database to create
 * the privileges-by-stage audit table in ResolveInitialState, loads that data into Updates in
 * ResolveModifiedState, and cancels when nothing comes back. WriteBody writes the subclass
 * context, then an Updates element with every permission row, each affected version once, and each
 * process with its distinct stages.
 */
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.DbAccess;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal abstract class OperationalAccessEvent : AuditPacket
    {
        #region Packet implementation

        protected abstract void WriteContext(XmlWriter w);

        #endregion

        #region Packet's properties

        /// <summary>
        /// Set only by ContextCollector; WriteBody enumerates it without a null check, so it must
        /// be filled before writing.
        /// </summary>
        public IReadOnlyCollection<DtoCOMM_GetAuditPrivilegesByStages> Updates { get; private set; }

        #endregion

        private readonly string _namespace = "workflow";

        protected OperationalAccessEvent(DbSession db)
            : base(db.DatabaseName, db.UserCredential.Username)
        {
        }

        #region Packet implementation

        protected override void WriteBody(XmlWriter w)
        {
            WriteContext(w);

            w.WriteStartElement(nameof(Updates));

            w.WriteStartElement("Permissions");
            foreach (var permission in Updates)
            {
                WritePermission(w, permission);
            }
            w.WriteEndElement(); // Permissions

            // Several rows can share a version, so only the first row for each version id is
            // written under Attachments.
            var affectedVersions = Updates.DistinctBy(e => e._VERSION_ID);
            w.WriteStartElement("Attachments");

            foreach (var version in affectedVersions)
            {
                w.WriteStartElement("Object");
                WriteVersionSpecification(w, new VersionSpecification
                {
                    Id = version._VERSION_ID,
                    Type = version._VERSION_TYPE,
                    Product = version._VERSION_PRODUCT,
                    Version = version._VERSION_NUMBER,
                });
                w.WriteEndElement();
            }

            w.WriteEndElement(); // Attachments

            w.WriteStartElement("Processes");

            // Rows are grouped by process and reduced to one per stage id: rows for process 5 with
            // stages 7, 7 and 8 give one Process with two Stage elements.
            var groups = Updates.GroupBy(e => e._BPROC_ID);
            foreach (var group in groups)
            {
                var processStages = group.DistinctBy(stage => stage._TASK_ID);
                WriteProcess(w, processStages);
            }

            w.WriteEndElement(); // Processes

            w.WriteEndElement(); // Updates
        }

        private static void WritePermission(XmlWriter w, DtoCOMM_GetAuditPrivilegesByStages permission)
        {
            w.WriteStartElement("Access");
            // Raw numeric columns are cast to enums, so a level of 2 becomes ReadWrite and an
            // attachment value of 1 becomes Process.
            WriteAttribute(w, "action", (AddRemoveAccessType)permission._ACTION);
            WriteAttribute(w, "level", (AccessLevelType)permission._LEVEL);
            WriteAttribute(w, "user", permission._USER_NAME);
            WriteAttribute(w, "versionId", permission._VERSION_ID);
            WriteAttribute(w, "processId", permission._BPROC_ID);
            WriteAttribute(w, "stageId", permission._TASK_ID);
            WriteAttribute(w, "attachment", (AttachmentKind)permission._VERSION_ATTACHED_TO);
            w.WriteEndElement();
        }

        /// <summary>
        /// The group's first row supplies the process id, name and start date and is also the first
        /// Stage, hence the do-while over an enumerator that is already positioned; an empty group
        /// returns before any element is opened.
        /// </summary>
        private static void WriteProcess(XmlWriter w, IEnumerable<DtoCOMM_GetAuditPrivilegesByStages> processStages)
        {
            void WriteProperties(XmlWriter d, int id, string name, DateTime? start)
            {
                WriteAttribute(d, "id", id);
                WriteAttribute(d, "name", GetSimplifiedName(name));
                if (start.HasValue)
                {
                    WriteDateAttribute(d, "start", start.Value);
                }
            }

            using var enumerator = processStages.GetEnumerator();

            if (!enumerator.MoveNext())
            {
                return;
            }

            w.WriteStartElement("Process");
            DtoCOMM_GetAuditPrivilegesByStages p = enumerator.Current;
            WriteProperties(w, p._BPROC_ID, p._BPROC_NAME, p._BPROC_DATE_START);
            w.WriteStartElement("Stages");

            do
            {
                w.WriteStartElement("Stage");
                DtoCOMM_GetAuditPrivilegesByStages s = enumerator.Current;
                WriteProperties(w, s._TASK_ID, s._TASK_NAME, s._TASK_DATE_START);
                w.WriteEndElement(); // Stage
            }
            while (enumerator.MoveNext());

            w.WriteEndElement(); // Stages
            w.WriteEndElement(); // Process
        }

        /// <summary>
        /// When RtfConverter.ConvertToText returns the name unchanged, it is kept. Otherwise the
        /// non-blank lines are joined with single spaces, so lines 'Stage', '' and 'one' give
        /// 'Stage one', and appending stops once the nameLengthMax room runs out.
        /// </summary>
        private static string GetSimplifiedName(string original)
        {
            var duplicate = RtfConverter.ConvertToText(original);
            if (duplicate == original)
            {
                return original;
            }

            const int nameLengthMax = 255;
            const string separator = " ";
            var name = new StringBuilder(nameLengthMax + separator.Length);
            
            foreach (var line in duplicate.EnumerateLines())
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                // Room left, discounting one separator because the trailing one is dropped at the
                // end; a longer line is cut to this room, and no room ends the loop.
                var space = nameLengthMax - (name.Length - separator.Length);
                if (space <= 0)
                {
                    break;
                }

                if (line.Length > space)
                {
                    name.Append(line, 0, space);
                }
                else
                {
                    name.Append(line);
                }

                name.Append(separator);
            }

            // Drops the trailing space; Math.Max keeps the length at zero when every line was
            // blank.
            return name.ToString(0, Math.Max(0, name.Length - separator.Length));
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Owns one packet per scope: OnCreate calls CreateContext, and GetEvent returns that same
        /// instance with whatever Updates ResolveModifiedState stored.
        /// </summary>
        internal abstract class ContextCollector<TEvent> : Auditor.EventScope
            where TEvent : OperationalAccessEvent
        {
            protected abstract TEvent CreateContext();

            public TEvent Context { get; private set; }

            protected override void OnCreate()
            {
                Context = CreateContext();
            }

            protected override void OnCancel()
            {
            }

            protected override void ResolveInitialState()
            {
                DbLoodsmanSession.COMM_CreateAuditTablePrivilegesByStages(Database);
            }

            protected override void ResolveModifiedState()
            {
                Context.Updates = DbLoodsmanSession.COMM_GetAuditPrivilegesByStages<List<DtoCOMM_GetAuditPrivilegesByStages>>(
                    Database, Result.List<DtoCOMM_GetAuditPrivilegesByStages>);

                // No rows means there are no access changes to report, so the event is cancelled.
                if (!Context.Updates.Any())
                {
                    Cancel();
                }
            }

            protected override AuditPacket GetEvent()
            {
                return Context;
            }
        }

        /// <summary>
        /// Member order matters because WritePermission casts the stored column: 0 is Main, 1
        /// Process, 2 Stage.
        /// </summary>
        protected enum AttachmentKind
        {
            Main,
            Process,
            Stage,
        }

        #endregion
    }
}
