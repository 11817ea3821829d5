/*
 * Audits changes to a configuration object's effectivity options: its final product, its rule and
 * whether its structure is dynamic. The nested Scope reads the options row before and after the
 * change into ConfigurationOptions, and GetEvent checks each of the three groups separately with
 * its own equality, producing a tuple of changes in which unchanged groups are null. WriteBody
 * writes the success flag from the scope's Fault, the configuration object, and then an element
 * only for each changed group. Before and After come from GetState, which needs Object and Session
 * set.
 */
using System;
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.ConfigurationObjects;

using static Auditor;
using static DbLoodsmanSession;

internal class PropertyUpdatePacket : AuditPacket
{
    internal class Scope : EventScope
    {
        internal ClientSession Session { get; set; }

        internal VersionSpecification Object { get; set; }

        internal ConfigurationOptions Before { get; private set; }

        internal ConfigurationOptions After { get; private set; }

        internal Exception Fault { get; private set; }

        protected override void OnCreate()
        {
            if (Object == null)
            {
                throw new InvalidOperationException("Объект конфигурации не указан");
            }
        }

        protected override void OnCancel()
        {
            Session = null;
            Object  = null;
            Before  = null;
            After   = null;
            Fault   = null;
        }

        public override void Failure(Exception reason)
        {
            // Fault is not copied into the packet; WriteBody reads it through Context, so clearing
            // the scope after GetEvent would also clear what WriteBody reports.
            Fault = reason;
            Confirm();
        }

        protected override void ResolveInitialState()
        {
            // Object is replaced by what ResolveVersion returns for its Id before the first
            // snapshot is taken.
            Object = ResolveVersion(Database, Object.Id);
            Before = GetState();
        }

        protected override void ResolveModifiedState()
        {
            After = GetState();
        }

        protected override AuditPacket GetEvent()
        {
            // Before or After is null when no options row exists, and the null-conditional reads
            // turn that into absence, so each non-null group of the other snapshot becomes an Add
            // or Remove.
            var changes = (
                FinalProduct: ValueChange.Check(Before?.FinalProduct, After?.FinalProduct, AreEqual),
                Rule: ValueChange.Check(Before?.Rule, After?.Rule, AreEqual),
                Structure: ValueChange.Check(Before?.Structure, After?.Structure, AreEqual)
                );
            return new PropertyUpdatePacket(Session)
            {
                Context = this,
                PropertyChanges = changes,
            };
        }

        private static bool AreEqual(ConfigurationOptions.ProductProperties x, ConfigurationOptions.ProductProperties y)
        {
            // Products match when their resolved versions match; for VersionSpecification that
            // means the same Id, whatever the names.
            return object.Equals(x.Version, y.Version);
        }

        private static bool AreEqual(ConfigurationOptions.RuleProperties x, ConfigurationOptions.RuleProperties y)
        {
            // Rules match only when both Id and Name agree, so a rename with the same Id is still
            // a modification.
            if (x.Id != y.Id)
            {
                return false;
            }

            if (x.Name != y.Name)
            {
                return false;
            }

            return true;
        }

        private static bool AreEqual(ConfigurationOptions.StructureProperties x, ConfigurationOptions.StructureProperties y)
        {
            if (x.IsDynamic != y.IsDynamic)
            {
                return false;
            }

            return true;
        }

        private ConfigurationOptions GetState()
        {
            // Reads at most one options row for the object under the session's lock id; no row
            // yields a null snapshot.
            DtoGetVersionConfOptions data = GetVersionConfOptions(
                Database, Object.Id,
                Object.Type, Object.Product, Object.Version,
                Session.LockId, Result.SingleOrDefault<DtoGetVersionConfOptions>);
            if (data == null)
            {
                return null;
            }

            ConfigurationOptions.RuleProperties GetRule(DtoGetVersionConfOptions options)
            {
                // A missing or zero rule id means no rule, which Check then treats as absence
                // rather than as a changed value.
                if (options._RULE_ID.GetValueOrDefault() == 0)
                {
                    return null;
                }

                return new ConfigurationOptions.RuleProperties
                {
                    Id   = options._RULE_ID.Value,
                    Name = options._RULE_NAME,
                };
            }

            ConfigurationOptions.ProductProperties GetProduct(DtoGetVersionConfOptions options)
            {
                // A deleted final product counts as no product even when its id is still set;
                // otherwise the id is resolved to a full version.
                if (Convert.ToBoolean(options._FINAL_PRODUCT_IS_DELETED))
                {
                    return null;
                }

                if (options._FINAL_PRODUCT_ID == null)
                {
                    return null;
                }

                return new ConfigurationOptions.ProductProperties
                {
                    Version = ResolveVersion(Database, options._FINAL_PRODUCT_ID.Value),
                };
            }


            // Structure is always present once a row exists, so a structure change can only be an
            // Add or Remove when the whole row appears or disappears.
            return new ConfigurationOptions
            {
                Rule         = GetRule(data),
                FinalProduct = GetProduct(data),
                Structure = new ConfigurationOptions.StructureProperties
                {
                    IsDynamic = Convert.ToBoolean(data._IS_DYNAMIC_STRUCTURE),
                },
            };
        }
    }

    internal Scope Context { get; init; }

    protected override string ElementName => "EffectivityOptionsModified";

    /// <summary>
    /// The tuple is ordered product, rule, structure, and WriteBody picks the parts by Item1 to
    /// Item3 in that order.
    /// </summary>
    public required
        (
        ValueChange<ConfigurationOptions.ProductProperties>,
        ValueChange<ConfigurationOptions.RuleProperties>,
        ValueChange<ConfigurationOptions.StructureProperties>
        ) PropertyChanges { get; init; }

    public PropertyUpdatePacket(ClientSession session) :
        base(session.Database.DatabaseName, session.Username)
    { }

    protected override void WriteBody(XmlWriter w)
    {
        if (Context.Fault != null)
        {
            WriteAttribute(w, "successful", false);
            WriteAttribute(w, "failureReason", Context.Fault.Message);
        }
        else
        {
            WriteAttribute(w, "successful", true);
        }

        w.WriteStartElement("Configuration");
        WriteVersionSpecification(w, Context.Object);
        w.WriteEndElement();

        // Rule is written before FinalProduct even though it is Item2 of the tuple.
        Write(w, "Rule", PropertyChanges.Item2, WriteState);
        Write(w, "FinalProduct", PropertyChanges.Item1, WriteState);
        Write(w, "Structure", PropertyChanges.Item3, WriteState);
    }

    private static void WriteState(XmlWriter w, string name, ConfigurationOptions.RuleProperties state)
    {
        w.WriteStartElement(name);
        WriteAttribute(w, "id", state.Id);
        WriteAttribute(w, "name", state.Name);
        w.WriteEndElement();
    }

    private static void WriteState(XmlWriter w, string name, ConfigurationOptions.ProductProperties state)
    {
        w.WriteStartElement(name);
        WriteVersionSpecification(w, state.Version);
        w.WriteEndElement();
    }

    private void WriteState(XmlWriter w, string name, ConfigurationOptions.StructureProperties state)
    {
        w.WriteStartElement(name);
        WriteAttribute(w, "dynamic", state.IsDynamic);
        w.WriteEndElement();
    }

    private static void Write<TState>(
        XmlWriter w, string name,
        ValueChange<TState> change, Action<XmlWriter, string, TState> writer)
    {
        // An unchanged group writes nothing, not even its named element.
        if (change == null)
        {
            return;
        }

        // The group element wraps Added, Removed or a Modified pair of Before and After, each
        // written by the matching WriteState overload.
        w.WriteStartElement(name);
        switch (change.Operation)
        {
            case AddRemoveModifyAccessType.Add:
                writer.Invoke(w, "Added", change.After);
                break;

            case AddRemoveModifyAccessType.Remove:
                writer.Invoke(w, "Removed", change.Before);
                break;

            case AddRemoveModifyAccessType.Modify:
                w.WriteStartElement("Modified");
                writer.Invoke(w, "Before", change.Before);
                writer.Invoke(w, "After", change.After);
                w.WriteEndElement();
                break;

            default:
                // An unknown operation closes the group element before throwing.
                w.WriteEndElement();
                throw new NotImplementedException(change.Operation.ToString());
        }
        w.WriteEndElement();
    }
}
