using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Metadata;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

internal partial class ComparisonStructuresSystem : ServiceComponentBase, IComparisonStructuresContract
{
    [Flags]
    private enum ComparedValueType
    {
        cvPairObjects = 1,
        cvAllObjects = 2,
    }
}

public class QuickParamValue
{
    public int TypeId { get; set; }

    public string Name { get; set; }

    public string Value { get; set; }

    public bool IsAnyValue { get; set; }
}

public class DynamicTreeParams
{
    public int VersionConfigId { get; set; }

    public int RuleId { get; set; }

    public int FinalProductId { get; set; }

    public QuickParamValue[] QuickParamValues { get; set; }

    public object[] GetQuickParams()
    {
        if (QuickParamValues == null)
            return null;

        var result = new object[QuickParamValues.Length];
        for (var i = 0; i < QuickParamValues.Length; i++)
        {
            var value = QuickParamValues[i];
            result[i] = new object[] { value.TypeId, value.Name, value.Value, value.IsAnyValue };
        }

        return result;
    }

    public int FixedContextId { get; set; }

    public int Option { get; set; }
}

public class ComparisonLink
{
    public ComparisonType ParentType;
    public MetaLinkType LinkType;
    public ComparisonType ChildType;
    public int Direction;
    public bool RootLevel;
    public bool IsStuctural;
}

public class ComparisonType
{
    public int Id;
    public string Name;
    public string Guid;
    public int IncomingLinkTypeId;
    public bool LookSimilar;
    public bool CompareComposition;
    public bool CompareParent;
    public SearchCriteria AnalogRules;
    public CompareAttributesAttribute[] ComparedAttributes;
    public string EtalonLink;
}

public class ComparisonRule
{
    public ComparisonModel CompareModel;
    public ComparisonModel EtalonModel;

    public string Id { get; private set; }

    public Dictionary<int, bool> LookSimilarTypeDic = new Dictionary<int, bool>();

    public ComparisonRule(string id)
    {
        Id = id;
        CompareModel = new ComparisonModel(ModelType.mtComparison);
        EtalonModel = new ComparisonModel(ModelType.mtEtalon);
    }
}

public class ComparisonModel
{
    public Dictionary<int, ComparisonType> RootTypes { get; set; } = new Dictionary<int, ComparisonType>();

    public bool LinkRecursive { get; set; } = true;

    public ComparisonModel(ModelType type)
    {
        ModelType = type;
        Links = new List<ComparisonLink>();
    }

    public ModelType ModelType { get; private set; }

    public List<ComparisonLink> Links { get; set; }

    public int TreeOpeningLevel { get; set; }

    public List<ComparisonLink> GetRootLinks(int idType)
    {
        return Links.Where(x => x.RootLevel).Where(x => x.ParentType.Id == idType).ToList();
    }

    public List<ComparisonLink> GetLinks(int idType)
    {
        return Links.Where(x => x.ParentType.Id == idType).ToList();
    }
}

[Serializable]
[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(AnonymousType = true)]
[XmlRoot(Namespace = "", IsNullable = false)]
public class ComparisonRules
{
    private Rule[] rulesField;
    private Group[] typeGroupsField;

    [XmlArrayItem(IsNullable = false)]
    public Rule[] Rules
    {
        get { return rulesField; }
        set { rulesField = value; }
    }

    [XmlArrayItem(IsNullable = false)]
    public Group[] TypeGroups
    {
        get { return typeGroupsField; }
        set { typeGroupsField = value; }
    }
}

[Serializable]
[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class Rule
{
    private CompareModel compareModelField;
    private EtalonModel etalonModelField;
    private string nameField;
    private string descriptionField;
    private string guidField;
    private byte[] dataField;

    public CompareModel CompareModel
    {
        get { return compareModelField; }
        set { compareModelField = value; }
    }

    public EtalonModel EtalonModel
    {
        get { return etalonModelField; }
        set { etalonModelField = value; }
    }

    [XmlAttribute]
    public string Name
    {
        get { return nameField; }
        set { nameField = value; }
    }

    [XmlAttribute]
    public string Description
    {
        get { return descriptionField; }
        set { descriptionField = value; }
    }

    [XmlAttribute]
    public string Guid
    {
        get { return guidField; }
        set { guidField = value; }
    }

    [XmlAttribute(DataType = "base64Binary")]
    public byte[] Data
    {
        get { return dataField; }
        set { dataField = value; }
    }
}

[Serializable]
[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class CompareModel
{
    private CompareGroup compareGroupField;
    private string layoutField;
    private bool linkRecursiveField;
    private int treeOpeningLevelField;
    private bool treeOpeningLevelFieldSpecified;

    public CompareGroup CompareGroup
    {
        get { return compareGroupField; }
        set { compareGroupField = value; }
    }

    [XmlAttribute]
    public string Layout
    {
        get { return layoutField; }
        set { layoutField = value; }
    }

    [XmlAttribute]
    public bool LinkRecursive
    {
        get { return linkRecursiveField; }
        set { linkRecursiveField = value; }
    }

    [XmlAttribute]
    public int TreeOpeningLevel
    {
        get { return treeOpeningLevelField; }
        set { treeOpeningLevelField = value; }
    }

    [XmlIgnore]
    public bool TreeOpeningLevelSpecified
    {
        get { return treeOpeningLevelFieldSpecified; }
        set { treeOpeningLevelFieldSpecified = value; }
    }
}

[Serializable]
[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class CompareGroup
{
    private CompareAttributesAttribute[] compareAttributesField;
    private SearchCriteria searchCriteriaField;
    private CompareLink[] compareLinkField;
    private string nameField;
    private int typeField;
    private int lookSimilarField;
    private int compareCompositionField;
    private int compareParentField;
    private string etalonLinkField;

    [XmlArrayItem("Attribute", IsNullable = false)]
    public CompareAttributesAttribute[] CompareAttributes
    {
        get { return compareAttributesField; }
        set { compareAttributesField = value; }
    }

    public SearchCriteria SearchCriteria
    {
        get { return searchCriteriaField; }
        set { searchCriteriaField = value; }
    }

    [XmlElement("CompareLink")]
    public CompareLink[] CompareLink
    {
        get { return compareLinkField; }
        set { compareLinkField = value; }
    }

    [XmlAttribute]
    public string Name
    {
        get { return nameField; }
        set { nameField = value; }
    }

    [XmlAttribute]
    public int Type
    {
        get { return typeField; }
        set { typeField = value; }
    }

    [XmlAttribute]
    public int LookSimilar
    {
        get { return lookSimilarField; }
        set { lookSimilarField = value; }
    }

    [XmlAttribute]
    public int CompareComposition
    {
        get { return compareCompositionField; }
        set { compareCompositionField = value; }
    }

    [XmlAttribute]
    public int CompareParent
    {
        get { return compareParentField; }
        set { compareParentField = value; }
    }

    [XmlAttribute]
    public string EtalonLink
    {
        get { return etalonLinkField; }
        set { etalonLinkField = value; }
    }
}
