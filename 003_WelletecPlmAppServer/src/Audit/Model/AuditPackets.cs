/*
 * Defines the audit packet types, each of which turns one kind of audited event into XML. Every
 * packet gets a database and a user name through the AuditPacket base constructor and is filled in
 * through its properties. It then overrides ElementName and WriteBody, which writes attributes and
 * nested elements on the given XmlWriter using the base helpers WriteAttribute and
 * WriteVersionSpecification. Helper classes such as EntityAccess, LinkAccess and ObjectAccess
 * carry the outcome of each single item, and the packets loop over them. In each WriteBody the
 * element's own attributes are written before its first child element, because once a child
 * starts, later attributes land on the child.
 */
namespace Welletec.Plm.AppServer.Audit.Model;

using System;
using System.Collections.Generic;
using System.Xml;

using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.Common.Extensions;

/// <summary>
/// Records an access to deleted links as a successful attribute, an optional failure reason and one
/// Object child per version. Each version's id, type, product and version are written as flat
/// attributes rather than through WriteVersionSpecification.
/// </summary>
public class DeletedLinksAccessPacket : AuditPacket
{
  protected override string ElementName => "DeletedLinksAccess";

  public IEnumerable<VersionSpecification> Versions { get; set; }

  public bool Successful { get; set; }

  public string FailureReason { get; set; }

  public DeletedLinksAccessPacket(string database, string user) : base(database, user)
  {
  }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "successful", Successful);

    // failureReason appears only on failure; with Successful true, only the successful attribute
    // is written before the children.
    if (!Successful)
      WriteAttribute(w, "failureReason", FailureReason);

    // Versions passes through EmptyIfNull before the loop, whereas Links and Objects in the
    // packets below are iterated directly.
    foreach (var version in Versions.EmptyIfNull())
    {
      w.WriteStartElement("Object");
      WriteAttribute(w, "versionId", version.Id);
      WriteAttribute(w, "type", version.Type);
      WriteAttribute(w, "product", version.Product);
      WriteAttribute(w, "version", version.Version);
      w.WriteEndElement();
    }
  }
}

/// <summary>
/// Records an access to an effectivity identified by IdEff and TypeEff. The affected object
/// versions, a link and an AbsLink are optional, and each is written as nested elements after the
/// packet's attributes.
/// </summary>
public class EffectivityAccessPacket : AuditPacket
{
  public EffectivityAccessPacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "EffectivityAccess";

  public EntityAccessType Access { get; set; }

  /// <summary>
  /// Written as the id attribute, and TypeEff as type.
  /// </summary>
  public int IdEff { get; set; }

  public string TypeEff { get; set; }

  public bool Successful { get; set; }

  public string FailureReason { get; set; }

  /// <summary>
  /// Array here, unlike the IEnumerable in DeletedLinksAccessPacket, and checked for null in
  /// WriteBody.
  /// </summary>
  public VersionSpecification[] Versions { get; set; }

  public LinkAccess Link { get; set; }

  public AbsLinkType AbsLink { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "id", IdEff);
    WriteAttribute(w, "type", TypeEff);
    WriteAttribute(w, "successful", Successful);
    if (!Successful)
      WriteAttribute(w, "failureReason", FailureReason);

    // A null Versions just omits the Object children, and an empty array gives the same result.
    if (Versions != null)
    {
      foreach (var version in Versions)
      {
        w.WriteWhitespace(Environment.NewLine);
        w.WriteStartElement("Object");
        // The try/finally closes each opened element even when writing its content throws, keeping
        // start and end calls paired on the writer.
        try
        {
          WriteVersionSpecification(w, version);
        }
        finally
        {
          w.WriteEndElement();
        }
      }
    }
    // Link reuses LinkAccess, but only its id, type and two versions are written; the Access,
    // Successful and FailureReason it inherits from EntityAccess are not emitted here.
    if (Link != null)
    {
      w.WriteWhitespace(Environment.NewLine);
      w.WriteStartElement("Link");
      try
      {
        WriteAttribute(w, "id", Link.LinkId);
        WriteAttribute(w, "type", Link.LinkType);

        // Parent and Child are nested inside Link, so the output is a Link element holding a
        // Parent and a Child element, each with one version specification.
        w.WriteWhitespace(Environment.NewLine);
        w.WriteStartElement("Parent");
        try
        {
          WriteVersionSpecification(w, Link.ParentVersion);
        }
        finally
        {
          w.WriteEndElement();
        }

        w.WriteWhitespace(Environment.NewLine);
        w.WriteStartElement("Child");
        try
        {
          WriteVersionSpecification(w, Link.ChildVersion);
        }
        finally
        {
          w.WriteEndElement();
        }
      }
      finally
      {
        w.WriteEndElement();
      }
    }

    // AbsLink.Versions is iterated without a null check, so once AbsLink is set its Versions must
    // be non-null, since foreach over null throws NullReferenceException.
    if (AbsLink != null)
    {
      w.WriteWhitespace(Environment.NewLine);
      w.WriteStartElement("AbsLink");
      try
      {
        WriteAttribute(w, "id", AbsLink.Id);
        WriteAttribute(w, "type", AbsLink.LinkType);
        foreach (var v in AbsLink.Versions)
        {
          w.WriteWhitespace(Environment.NewLine);
          w.WriteStartElement("Object");
          try
          {
            WriteVersionSpecification(w, v);
          }
          finally
          {
            w.WriteEndElement();
          }
        }
      }
      finally
      {
        w.WriteEndElement();
      }
    }
  }
}

/// <summary>
/// Records adding, removing or modifying an end-product reference for the named effectivity type.
/// </summary>
public class EffectivityEndProductReferencePacket : AuditPacket
{
  public EffectivityEndProductReferencePacket(string database, string user) : base(database, user) { }
  protected override string ElementName => "EffectivityEndProductReference";

  public AddRemoveModifyAccessType Access { get; set; }

  public string EffTypeName { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "effectivityType", EffTypeName);
    WriteAttribute(w, "access", Access);
  }
}

/// <summary>
/// Records adding, removing or modifying an attribute of an effectivity type; both names and the
/// access kind are always written.
/// </summary>
public class EffTypeAttributePacket : AuditPacket
{
  public EffTypeAttributePacket(string database, string user) : base(database, user) { }

  public string AttributeName { get; set; }
  public string EffTypeName { get; set; }
  public AddRemoveModifyAccessType Access { get; set; }

  protected override string ElementName => "EffectivityAttributes";

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "effectivityType", EffTypeName);
    WriteAttribute(w, "attribute", AttributeName);
    WriteAttribute(w, "access", Access);
  }
}

/// <summary>
/// Outcome of one access to one entity; LinkAccess and ObjectAccess extend it with what was
/// accessed, and the packets write failureReason only when Successful is false.
/// </summary>
public class EntityAccess
{
  public EntityAccessType Access { get; set; }

  public bool Successful { get; set; }

  public string FailureReason { get; set; }
}

/// <summary>
/// Shared base for packets tied to an optional checkout lock.
/// </summary>
public abstract class EntityAccessPacket : AuditPacket
{
  /// <summary>
  /// Null means no lock. LinkAccessPacket and ObjectAccessPacket write lockId for any non-null
  /// value including 0, while OccurrenceAccessPacket and StructureAccessPacket also skip 0.
  /// </summary>
  public int? LockId { get; set; }

  public EntityAccessPacket(string database, string user) : base(database, user) { }
}

/// <summary>
/// Records one operation on a file belonging to an object version, with its outcome.
/// </summary>
public class FileAccessPacket : AuditPacket
{
  public FileAccessPacket(string database, string user) : base(database, user) { }

  // состояние доступа
  public FileAccessType Access { get; set; }

  // версия объекта, которому принадлежит файл, чей доступ описан пакетом
  public VersionSpecification Version { get; set; }

  // имя файла
  public string Filename { get; set; }

  // имя локального файла
  public string Localname { get; set; }

  /// <summary>
  /// Both paths are optional; WriteBody leaves out each attribute when its value is null or empty.
  /// </summary>
  public string SourcePath { get; set; }
  public string DestinationPath { get; set; }

  public bool Successful { get; set; }

  public string FailureReason { get; set; }

  protected override string ElementName => "FileAccess";

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    // Version must be set, since its members are read directly and a null Version throws
    // NullReferenceException here.
    WriteAttribute(w, "versionId", Version.Id);
    WriteAttribute(w, "type", Version.Type);
    WriteAttribute(w, "product", Version.Product);
    WriteAttribute(w, "version", Version.Version);
    WriteAttribute(w, "filename", Filename);
    WriteAttribute(w, "localname", Localname);
    if (!string.IsNullOrEmpty(SourcePath))
      WriteAttribute(w, "sourcePath", SourcePath);
    if (!string.IsNullOrEmpty(DestinationPath))
      WriteAttribute(w, "destinationPath", DestinationPath);

    // The outcome comes last, so the attribute order is access, version fields, file names,
    // optional paths, then successful and failureReason.
    WriteAttribute(w, "successful", Successful);
    if (!Successful)
      WriteAttribute(w, "failureReason", FailureReason);
  }
}

/// <summary>
/// One link between a parent and a child version, identified by LinkId and LinkType, plus the
/// inherited access outcome.
/// </summary>
public class LinkAccess : EntityAccess
{
  public VersionSpecification ParentVersion { get; set; }

  public VersionSpecification ChildVersion { get; set; }

  public string LinkType { get; set; }

  public int LinkId { get; set; }
}

/// <summary>
/// Records accesses to several links under an optional lock, writing one Link child per entry.
/// </summary>
public class LinkAccessPacket : EntityAccessPacket
{
  public LinkAccessPacket(string database, string user) : base(database, user) { }

  public LinkAccess[] Links { get; set; }

  protected override string ElementName => "LinkAccess";

  protected override void WriteBody(XmlWriter w)
  {
    if (LockId != null)
      WriteAttribute(w, "lockId", LockId.Value);

    // Links must be non-null; an empty array yields an element with only the optional lockId.
    foreach (var link in Links)
    {
      w.WriteWhitespace(Environment.NewLine);
      w.WriteStartElement("Link");

      // Unlike EffectivityAccessPacket, the parent and child versions are flattened into prefixed
      // attributes on Link rather than nested Parent and Child elements, and each link carries its
      // own access kind and outcome.
      WriteAttribute(w, "access", link.Access);

      WriteAttribute(w, "parentId", link.ParentVersion.Id);
      WriteAttribute(w, "parentType", link.ParentVersion.Type);
      WriteAttribute(w, "parentProduct", link.ParentVersion.Product);
      WriteAttribute(w, "parentVersion", link.ParentVersion.Version);

      WriteAttribute(w, "childId", link.ChildVersion.Id);
      WriteAttribute(w, "childType", link.ChildVersion.Type);
      WriteAttribute(w, "childProduct", link.ChildVersion.Product);
      WriteAttribute(w, "childVersion", link.ChildVersion.Version);

      WriteAttribute(w, "linkType", link.LinkType);

      WriteAttribute(w, "successful", link.Successful);
      if (!link.Successful)
        WriteAttribute(w, "failureReason", link.FailureReason);

      w.WriteEndElement();
    }
  }
}

/// <summary>
/// One access to one object version with its own outcome.
/// </summary>
public class ObjectAccess : EntityAccess
{
  public VersionSpecification Version { get; set; }
}

/// <summary>
/// Records accesses to several object versions under an optional lock.
/// </summary>
public class ObjectAccessPacket : EntityAccessPacket
{
  public ObjectAccessPacket(string database, string user) : base(database, user) { }

  public ObjectAccess[] Objects { get; set; }

  protected override string ElementName => "ObjectAccess";

  protected override void WriteBody(XmlWriter w)
  {
    if (LockId != null)
      WriteAttribute(w, "lockId", LockId.Value);

    // Objects must be non-null, and so must each entry's Version, since both are dereferenced
    // without checks.
    foreach (var obj in Objects)
    {
      w.WriteWhitespace(Environment.NewLine);
      w.WriteStartElement("Object");

      WriteAttribute(w, "access", obj.Access);
      WriteAttribute(w, "versionId", obj.Version.Id);
      WriteAttribute(w, "type", obj.Version.Type);
      WriteAttribute(w, "product", obj.Version.Product);
      WriteAttribute(w, "version", obj.Version.Version);
      WriteAttribute(w, "successful", obj.Successful);
      if (!obj.Successful)
        WriteAttribute(w, "failureReason", obj.FailureReason);

      w.WriteEndElement();
    }
  }
}

/// <summary>
/// Records a read of one object version's history.
/// </summary>
public class ObjectHistoryAccessPacket : AuditPacket
{
  protected override string ElementName => "ObjectHistoryAccess";

  public VersionSpecification Version { get; set; }
  public bool Successful { get; set; }
  public string FailureReason { get; set; }

  public ObjectHistoryAccessPacket(string database, string user) : base(database, user) { }

  protected override void WriteBody(XmlWriter w)
  {
    // The outcome attributes must come before the Object child: once it starts they would belong
    // to it, and after it ends XmlWriter refuses attributes.
    WriteAttribute(w, "successful", Successful);
    if (!Successful)
      WriteAttribute(w, "failureReason", FailureReason);

    w.WriteStartElement("Object");

    WriteAttribute(w, "versionId", Version.Id);
    WriteAttribute(w, "type", Version.Type);
    WriteAttribute(w, "product", Version.Product);
    WriteAttribute(w, "version", Version.Version);

    w.WriteEndElement();
  }
}

/// <summary>
/// Records one access kind applied to several occurrences, each linking a parent version within a
/// named structure to a child family.
/// </summary>
public class OccurrenceAccessPacket : EntityAccessPacket
{
  public OccurrenceAccessPacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "OccurrenceAccess";

  public EntityAccessType Access { get; set; }

  // входящие в пакет вхождения
  public OccurrenceType[] Occurrences { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    // Both null and 0 suppress lockId; for example, LockId = 0 gives no attribute, while LockId =
    // 7 writes lockId 7.
    if (LockId != null && LockId != 0)
      WriteAttribute(w, "lockId", LockId.Value);

    foreach (var occ in Occurrences)
    {
      w.WriteWhitespace(Environment.NewLine);
      w.WriteStartElement("Occurrence");
      try
      {
        // Each occurrence carries its own outcome, while the access kind is written once on the
        // packet element.
        WriteAttribute(w, "id", occ.LinkId);
        WriteAttribute(w, "type", occ.LinkType);
        WriteAttribute(w, "successful", occ.Successful);
        if (!occ.Successful)
          WriteAttribute(w, "failureReason", occ.FailureReason);

        w.WriteWhitespace(Environment.NewLine);
        w.WriteStartElement("Parent");
        try
        {
          WriteVersionSpecification(w, occ.ParentVersion);
          WriteAttribute(w, "structure", occ.ParentStructureName);
        }
        finally
        {
          w.WriteEndElement();
        }

        w.WriteWhitespace(Environment.NewLine);
        // ChildFamily writes the child's id, type and product but not its Version member, unlike
        // Parent, which gets the full specification plus the structure name.
        w.WriteStartElement("ChildFamily");
        try
        {
          WriteAttribute(w, "id", occ.ChildVersion.Id);
          WriteAttribute(w, "type", occ.ChildVersion.Type);
          WriteAttribute(w, "product", occ.ChildVersion.Product);
        }
        finally
        {
          w.WriteEndElement();
        }
      }
      finally
      {
        w.WriteEndElement();
      }
    }
  }
}

/// <summary>
/// Records saving a checkout identified by LockId, listing each changed object version and whether
/// the objects were returned.
/// </summary>
public class SaveCheckoutPacket : AuditPacket
{
  protected override string ElementName => "SaveCheckout";

  // идентификатор checkout-а
  public int LockId { get; set; }

  // выполнялся ли возврат объектов
  public bool ReturnCheckout { get; set; }

  // изменения версий объектов
  public ObjectChange[] Changes { get; set; }

  public SaveCheckoutPacket(string database, string user) : base(database, user) { }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "lockId", LockId);
    // LockId is a plain int here, so lockId is always written, even when 0.
    WriteAttribute(w, "return", ReturnCheckout);

    w.WriteWhitespace(Environment.NewLine);
    // The Changes wrapper is always written; Changes must be non-null, and an empty array gives an
    // empty Changes element.
    w.WriteStartElement("Changes");

    foreach (var change in Changes)
    {
      w.WriteWhitespace(Environment.NewLine);
      w.WriteStartElement("Object");

      WriteAttribute(w, "access", change.Access);
      WriteAttribute(w, "versionId", change.Version.Id);
      WriteAttribute(w, "type", change.Version.Type);
      WriteAttribute(w, "product", change.Version.Product);
      WriteAttribute(w, "version", change.Version.Version);

      w.WriteEndElement();
    }

    w.WriteEndElement();
  }

  // класс изменения версии объекта
  public class ObjectChange
  {
    // состояние доступа
    public EntityAccessType Access { get; set; }

    // версия объекта
    public VersionSpecification Version { get; set; }
  }
}

/// <summary>
/// Marks the end of a session and has no WriteBody override of its own.
/// </summary>
class SessionEndPacket : AuditPacket
{
  protected override string ElementName => "SessionEnd";

  public SessionEndPacket(string database, string user) : base(database, user) { }
}

/// <summary>
/// Records a login attempt and, on failure, its reason.
/// </summary>
class SessionStartPacket : AuditPacket
{
  protected override string ElementName => "SessionStart";

  public bool Successful { get; set; }

  public string Reason { get; set; }

  /// <summary>
  /// Only whether this is null matters, because WriteBody never writes its value.
  /// </summary>
  public string IncorrectPassword { get; set; }

  public SessionStartPacket(string database, string user) : base(database, user) { }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "successful", Successful);
    if (!Successful)
    {
      WriteAttribute(w, "reason", Reason);
      // The password attribute holds the fixed mask "***" instead of the value, so the log shows
      // that a wrong password was given without recording it.
      if (IncorrectPassword != null)
        WriteAttribute(w, "password", "***");
    }
  }
}

/// <summary>
/// Records a change of kind Access to a state, identified by its name before the change.
/// </summary>
public class StateChangePacket : AuditPacket
{
  protected override string ElementName => "StateChange";

  // состояние доступа к состоянию
  public ChangeMetaAccessType Access { get; set; }

  // имя состояния (до изменения)
  public string Name { get; set; }

  // новое имя состояния
  public string NewName { get; set; }

  public StateChangePacket(string database, string user) : base(database, user) { }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "name", Name);
    // Unlike TypeChangePacket, newName is written whenever it is non-empty, whatever the access
    // kind.
    if (!string.IsNullOrEmpty(NewName))
      WriteAttribute(w, "newName", NewName);
  }
}

/// <summary>
/// Records adding, removing or modifying a state transition for a role on a type; all five
/// attributes are always written.
/// </summary>
public class StateTransitionAccessPacket : AuditPacket
{
  public StateTransitionAccessPacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "StateTransitionAccess";

  public AddRemoveModifyAccessType Access { get; set; }

  public string Role { get; set; }

  public string Type { get; set; }

  public string State { get; set; }

  public string NextState { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "role", Role);
    WriteAttribute(w, "type", Type);
    WriteAttribute(w, "state", State);
    WriteAttribute(w, "nextState", NextState);
  }
}

/// <summary>
/// Same as StateTransitionAccessPacket but without the role attribute.
/// </summary>
public class StateTransitionChangesPacket : AuditPacket
{
  public StateTransitionChangesPacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "StateTransitionChange";

  public AddRemoveModifyAccessType Access { get; set; }

  public string Type { get; set; }

  public string State { get; set; }

  public string NextState { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "type", Type);
    WriteAttribute(w, "state", State);
    WriteAttribute(w, "nextState", NextState);
  }
}

/// <summary>
/// Records one access to the structures of a single object version, with an optional list of
/// structure type names.
/// </summary>
public class StructureAccessPacket : EntityAccessPacket
{
  public StructureAccessPacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "StructureAccess";

  public EntityAccessType Access { get; set; }

  public string FailureReason { get; set; }

  /// <summary>
  /// Each name becomes one Structure element with a type attribute.
  /// </summary>
  public string[] StructureTypeNames { get; set; }

  public bool Successful { get; set; }

  public VersionSpecification Version { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    // Null and 0 both suppress lockId, as in OccurrenceAccessPacket.
    if (LockId != null && LockId != 0)
      WriteAttribute(w, "lockId", LockId.Value);
    WriteAttribute(w, "successful", Successful);
    if (!Successful)
      WriteAttribute(w, "failureReason", FailureReason);
    // A null array omits Structures entirely, while an empty array writes an empty Structures
    // element.
    if (StructureTypeNames != null)
    {
      w.WriteWhitespace(Environment.NewLine);
      w.WriteStartElement("Structures");
      try
      {
        foreach (var structureTypeName in StructureTypeNames)
        {
          w.WriteWhitespace(Environment.NewLine);
          w.WriteStartElement("Structure");
          try
          {
            WriteAttribute(w, "type", structureTypeName);
          }
          finally
          {
            w.WriteEndElement();
          }
        }
      }
      finally
      {
        w.WriteEndElement();
      }
    }
    // The Object element is written in every case, after the optional Structures.
    w.WriteWhitespace(Environment.NewLine);
    w.WriteStartElement("Object");
    try
    {
      WriteVersionSpecification(w, Version);
    }
    finally
    {
      w.WriteEndElement();
    }
  }
}

/// <summary>
/// Records adding, removing or modifying a relation of kind RelationType between two named
/// subjects.
/// </summary>
public class SubjectsRelationAccessPacket : AuditPacket
{
  public SubjectsRelationAccessPacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "SubjectsRelationAccess";

  public AddRemoveModifyAccessType Access { get; set; }

  public SubjectsRelationType RelationType { get; set; }

  public string Subject1 { get; set; }

  public string Subject2 { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "relation", RelationType);
    WriteAttribute(w, "subject1", Subject1);
    WriteAttribute(w, "subject2", Subject2);
  }
}

/// <summary>
/// Records a change to a type, with an optional new name and parent.
/// </summary>
public class TypeChangePacket : AuditPacket
{
  protected override string ElementName => "TypeChange";

  // состояние доступа к типу
  public ChangeMetaAccessType Access { get; set; }

  // имя типа
  public string Name { get; set; }

  // новое имя типа
  public string NewName { get; set; }

  // имя родителя
  public string Parent { get; set; }

  public TypeChangePacket(string database, string user) : base(database, user) { }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "name", Name);
    // newName is written only for Modify; for example, Access = Create with NewName set still
    // writes just access and name.
    if (!string.IsNullOrEmpty(NewName) && Access == ChangeMetaAccessType.Modify)
      WriteAttribute(w, "newName", NewName);
    // Parent is checked only for null, so an empty string still produces an empty parent
    // attribute.
    if (Parent != null)
      WriteAttribute(w, "parent", Parent);
  }
}

/// <summary>
/// Sets Access to Create at construction; since Access is protected, choosing the subclass is how
/// callers pick the kind.
/// </summary>
public class TypeEffectivityCreatePacket : TypeEffectivityPacket
{
  public TypeEffectivityCreatePacket(string database, string user) : base(database, user)
  {
    Access = ChangeMetaAccessType.Create;
  }
}

/// <summary>
/// Sets Access to Delete at construction.
/// </summary>
public class TypeEffectivityDeletePacket : TypeEffectivityPacket
{
  public TypeEffectivityDeletePacket(string database, string user) : base(database, user)
  {
    Access = ChangeMetaAccessType.Delete;
  }
}

/// <summary>
/// Sets Access to Modify, the only one of the three kinds whose newName can be written.
/// </summary>
public class TypeEffectivityModifyPacket : TypeEffectivityPacket
{
  public TypeEffectivityModifyPacket(string database, string user) : base(database, user)
  {
    Access = ChangeMetaAccessType.Modify;
  }
}

/// <summary>
/// Base for the effectivity type create, delete and modify packets, which share the
/// TypeEffectivityAccess element.
/// </summary>
public abstract class TypeEffectivityPacket : AuditPacket
{
  public TypeEffectivityPacket(string database, string user) : base(database, user) { }

  // состояние доступа к типу
  protected ChangeMetaAccessType Access { get; set; }

  // имя типа
  public string Name { get; set; }

  // новое имя типа
  public string NewName { get; set; }

  protected override string ElementName => "TypeEffectivityAccess";

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "name", Name);
    // For example, a Delete packet with NewName set writes only access and name.
    if (Access == ChangeMetaAccessType.Modify && !string.IsNullOrEmpty(NewName))
      WriteAttribute(w, "newName", NewName);
  }
}

/// <summary>
/// Records adding, removing or modifying the availability of an effectivity for a type.
/// </summary>
public class TypeEffectivityTypeAvailabilityPacket : AuditPacket
{
  public TypeEffectivityTypeAvailabilityPacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "TypeEffectivityTypeAvailability";

  public AddRemoveModifyAccessType Access { get; set; }

  public string EffectivityName { get; set; }

  public string TypeName { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "type", TypeName);
    WriteAttribute(w, "effectivity", EffectivityName);
    WriteAttribute(w, "access", Access);
  }
}

/// <summary>
/// Records adding, removing or modifying a role's access to a type in a given state.
/// </summary>
public class TypeStateAccessPacket : AuditPacket
{
  public TypeStateAccessPacket(string database, string user) : base(database, user) { }

  public AddRemoveModifyAccessType Access { get; set; }

  public string Role { get; set; }

  public string Type { get; set; }

  public string State { get; set; }

  /// <summary>
  /// Written only when Access is Add, like MaxLevel and CanCreate.
  /// </summary>
  public int DefLevel { get; set; }

  public int MaxLevel { get; set; }

  public bool CanCreate { get; set; }

  protected override string ElementName => "TypeStateAccess";

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "role", Role);
    WriteAttribute(w, "type", Type);
    WriteAttribute(w, "state", State);
    // The level and canCreate attributes are written only for Add; any other access kind writes
    // just the four identifying attributes, even when these properties are set.
    if (Access == AddRemoveModifyAccessType.Add)
    {
      WriteAttribute(w, "defLevel", DefLevel);
      WriteAttribute(w, "maxLevel", MaxLevel);
      WriteAttribute(w, "canCreate", CanCreate);
    }
  }
}

/// <summary>
/// Records adding, removing or modifying a state on a type.
/// </summary>
public class TypeStateChangePacket : AuditPacket
{
  public TypeStateChangePacket(string database, string user) : base(database, user) { }

  public AddRemoveModifyAccessType Access { get; set; }

  public string Type { get; set; }

  public string State { get; set; }

  protected override string ElementName => "TypeStateChange";

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "type", Type);
    WriteAttribute(w, "state", State);
  }
}

/// <summary>
/// Records adding, removing or modifying the access level a role has on a type in a state for an
/// effectivity type; all six attributes are always written.
/// </summary>
public class TypeStateEffectivityAccessControlPacket : AuditPacket
{
  public TypeStateEffectivityAccessControlPacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "TypeStateEffectivityAccessControl";

  public AddRemoveModifyAccessType Access { get; set; }

  public AccessLevelType AccessLevel { get; set; }

  public string EffectivityType { get; set; }

  public string RoleName { get; set; }

  public string TypeName { get; set; }

  public string StateName { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "type", TypeName);
    WriteAttribute(w, "state", StateName);
    WriteAttribute(w, "effectivity", EffectivityType);
    WriteAttribute(w, "role", RoleName);
    WriteAttribute(w, "accessLevel", AccessLevel);
  }
}

/// <summary>
/// Base for structure type packets that share the TypeStructureAccess element. Access is protected,
/// so only a derived class can set it, and newName appears only for Modify with a non-empty value.
/// </summary>
public abstract class TypeStructurePacket : AuditPacket
{
  public TypeStructurePacket(string database, string user) : base(database, user) { }

  protected override string ElementName => "TypeStructureAccess";

  // состояние доступа к типу структуры
  protected ChangeMetaAccessType Access { get; set; }

  // имя типа структуры
  public string Name { get; set; }

  // новое имя типа структуры
  public string NewName { get; set; }

  protected override void WriteBody(XmlWriter w)
  {
    WriteAttribute(w, "access", Access);
    WriteAttribute(w, "name", Name);
    if (Access == ChangeMetaAccessType.Modify && !string.IsNullOrEmpty(NewName))
      WriteAttribute(w, "newName", NewName);
  }
}
