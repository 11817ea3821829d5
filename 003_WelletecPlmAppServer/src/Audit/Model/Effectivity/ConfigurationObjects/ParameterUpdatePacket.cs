/*
 * Audits changes to the quick parameters of a configuration object and writes them as an XML
 * event. The nested Scope reads all parameter values of the object before and after the change,
 * keyed by condition type and name, and GetEvent diffs the two snapshots into a packet that also
 * carries any exception passed to Failure. WriteBody then writes the success flag, the
 * configuration object and one element per changed parameter. Before is filled by
 * ResolveInitialState and After by ResolveModifiedState, both through GetState, which reads
 * Object.Id and Session.LockId, so both must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Effectivity;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.ConfigurationObjects;

using static Auditor;
using static DbLoodsmanSession;

using ParameterIdentity = (RuleConditionType Type, string Name);
using ParameterState = IReadOnlyDictionary<(RuleConditionType Type, string Name), QuickParameterValue>;

internal class ParameterUpdatePacket : AuditPacket
{
    internal class Scope : EventScope
    {
        internal ClientSession Session { get; set; }

        internal VersionSpecification Object { get; set; }

        internal ParameterState Before { get; private set; }

        internal ParameterState After { get; private set; }

        internal Exception Fault { get; private set; }

        protected override void OnCreate()
        {
            // State resolution reads Object.Id, so a scope without an object is refused at
            // creation.
            if (Object == null)
            {
                throw new InvalidOperationException("Объект конфигурации не указан");
            }
        }

        protected override void OnCancel()
        {
            // Cancelling drops every reference, so nothing from the cancelled change is kept.
            Session = null;
            Object  = null;
            Before  = null;
            After   = null;
            Fault   = null;
        }

        public override void Failure(Exception reason)
        {
            // The exception is stored before Confirm is called, so a packet built afterwards
            // reports the operation as unsuccessful with its message.
            Fault = reason;
            Confirm();
        }

        protected override void ResolveInitialState()
        {
            // Object is reassigned from ResolveVersion using only its Id, so the event writes the
            // resolved version rather than the instance the caller supplied.
            Object = ResolveVersion(Database, Object.Id);
            Before = GetState();
        }

        protected override void ResolveModifiedState()
        {
            After = GetState();
        }

        protected override AuditPacket GetEvent()
        {
            var changes = Compare(Before, After, AreEqual);
            return new ParameterUpdatePacket(Session)
            {
                Context = this,
                Changes = changes,
                Fault   = Fault,
            };
        }

        private ParameterState GetState()
        {
            IEnumerable<DtoDA_GetObject_VersionConfQuickParamValues> result =
                DA_GetObject_VersionConfQuickParamValues(Database, Object.Id, Session.LockId, Result.List);
            return result.Select(parameter =>
            {
                // Rows are keyed by the numeric parameter type cast to RuleConditionType plus the
                // name; ToDictionary throws if two rows share a key, and names differing only in
                // letter case are distinct keys.
                var key = (Type: (RuleConditionType)parameter._PARAMTYPE, parameter._PARAMNAME);
                var value = new QuickParameterValue(parameter._PARAMVALUE, parameter._ISANYVALUE);
                return (key, value);
            }).ToDictionary();
        }

        protected static IReadOnlyDictionary<TEntityKey, ValueChange<TState>> Compare<TEntityKey, TState>(
            IReadOnlyDictionary<TEntityKey, TState> before,
            IReadOnlyDictionary<TEntityKey, TState> after,
            Func<TState, TState, bool> areEqual)
        {
            var result = new Dictionary<TEntityKey, ValueChange<TState>>();
            // Each key present on either side is visited once; a key missing from one snapshot
            // leaves default for that side, which Check reads as absence when that default is
            // null. Example: before {A=1, B=2} and after {B=3, C=4} give A Remove, B Modify and C
            // Add.
            foreach (TEntityKey key in before.Keys.Union(after.Keys))
            {
                TState x;
                before.TryGetValue(key, out x);

                TState y;
                after.TryGetValue(key, out y);

                ValueChange<TState> diff = ValueChange.Check(x, y, areEqual);
                // Unchanged keys come back as null and are left out, so the result holds only real
                // changes.
                if (diff != null)
                {
                    result.Add(key, diff);
                }
            }
            return result;
        }

        private static bool AreEqual(QuickParameterValue x, QuickParameterValue y)
        {
            // A change of the any-value flag alone already counts as a modification.
            if (x.IsAnyValue != y.IsAnyValue)
            {
                return false;
            }

            if (x.ParamValue != y.ParamValue)
            {
                return false;
            }

            return true;
        }
    }

    internal Scope Context { get; init; }

    protected override string ElementName => "EffectivityOptionsModified";

    public required IReadOnlyDictionary<ParameterIdentity, ValueChange<QuickParameterValue>> Changes { get; init; }

    public required Exception Fault { get; init; }

    public ParameterUpdatePacket(ClientSession session) :
        base(session.Database.DatabaseName, session.Username)
    { }

    protected override void WriteBody(XmlWriter w)
    {
        if (Fault != null)
        {
            // These attributes are written first because XmlWriter accepts attributes only before
            // any child element of the current element.
            WriteAttribute(w, "successful", false);
            WriteAttribute(w, "failureReason", Fault.Message);
        }
        else
        {
            WriteAttribute(w, "successful", true);
        }

        w.WriteStartElement("Configuration");
        WriteVersionSpecification(w, Context.Object);
        w.WriteEndElement();

        w.WriteStartElement("QuickParameters");
        foreach ((ParameterIdentity parameter, ValueChange<QuickParameterValue> change) in Changes)
        {
            Write(w, parameter, change);
        }
        w.WriteEndElement();
    }

    /// <summary>
    /// Add writes the new value, Remove the old one and Modify both inside a Modified element; any
    /// other operation is written as Unknown and then throws.
    /// </summary>
    private static void Write(XmlWriter w, ParameterIdentity parameter, ValueChange<QuickParameterValue> change)
    {
        if (change == null)
        {
            return;
        }

        switch (change.Operation)
        {
            case AddRemoveModifyAccessType.Add:
                Write(w, "Added", parameter, change.After);
                break;

            case AddRemoveModifyAccessType.Remove:
                Write(w, "Removed", parameter, change.Before);
                break;

            case AddRemoveModifyAccessType.Modify:
                w.WriteStartElement("Modified");
                Write(w, "Before", parameter, change.Before);
                Write(w, "After", parameter, change.After);
                w.WriteEndElement();
                break;

            default:
                w.WriteStartElement("Unknown");
                WriteAttribute(w, "change", change.Operation);
                Write(w, "Before", parameter, change.Before);
                Write(w, "After", parameter, change.After);
                w.WriteEndElement();
                throw new NotImplementedException(change.Operation.ToString());
        }
    }

    private static void Write(XmlWriter w, string name, ParameterIdentity parameter, QuickParameterValue value)
    {
        w.WriteStartElement(name);
        switch (parameter.Type)
        {
            // The parameter name is not written for version states; only the value goes under
            // Name.
            case RuleConditionType.VersionState:
                w.WriteStartElement("VersionState");
                Write(w, "Name", value);
                w.WriteEndElement();
                break;

            case RuleConditionType.EffectivityAttribute:
                w.WriteStartElement("EffectivityAttribute");
                WriteAttribute(w, "name", parameter.Name);
                Write(w, "Value", value);
                w.WriteEndElement();
                break;

            default:
                w.WriteStartElement("Unknown");
                WriteAttribute(w, "type", parameter.Type);
                Write(w, "Value", value);
                w.WriteEndElement();
                throw new NotImplementedException(parameter.Type.ToString());
        }
        w.WriteEndElement();
    }

    private static void Write(XmlWriter w, string name, QuickParameterValue value)
    {
        w.WriteStartElement(name);
        // AnyValue takes precedence over the text, and null or whitespace-only text is written as
        // EmptyValue rather than as an empty Value element.
        if (value.IsAnyValue)
        {
            w.WriteStartElement("AnyValue");
            w.WriteEndElement();
        }
        else if (string.IsNullOrWhiteSpace(value.ParamValue))
        {
            w.WriteStartElement("EmptyValue");
            w.WriteEndElement();
        }
        else
        {
            w.WriteStartElement("Value");
            w.WriteString(value.ParamValue);
            w.WriteFullEndElement();
        }
        w.WriteEndElement();
    }
}
