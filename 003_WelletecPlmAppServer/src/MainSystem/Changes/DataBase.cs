using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.MainSystem.Changes;

[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class DataBase
{
    private TypeGroup[] typeGroupsField;

    private ManageVersion manageVersionField;

    private string dBNameField;

    [XmlArrayItemAttribute(IsNullable = false)]
    public TypeGroup[] TypeGroups
    {
        get
        {
            return this.typeGroupsField;
        }
        set
        {
            this.typeGroupsField = value;
        }
    }

    public ManageVersion ManageVersion
    {
        get
        {
            return this.manageVersionField;
        }
        set
        {
            this.manageVersionField = value;
        }
    }

    [XmlAttributeAttribute()]
    public string DBName
    {
        get
        {
            return this.dBNameField;
        }
        set
        {
            this.dBNameField = value;
        }
    }

}

[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class TypeGroup
{

    private string nameField;

    private short specialGroupField;

    private TypesForGroupsTypeItem[] typesField;

    public string Name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }

    public short SpecialGroup
    {
        get
        {
            return this.specialGroupField;
        }
        set
        {
            this.specialGroupField = value;
        }
    }

    [XmlArrayItemAttribute("TypeItem", IsNullable = false)]
    public TypesForGroupsTypeItem[] Types
    {
        get
        {
            return this.typesField;
        }
        set
        {
            this.typesField = value;
        }
    }
}

[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class States
{

    private UnitType[] stateField;

    private bool allField;

    private bool allFieldSpecified;

    [XmlElementAttribute("State")]
    public UnitType[] State
    {
        get
        {
            return this.stateField;
        }
        set
        {
            this.stateField = value;
        }
    }

    [XmlAttributeAttribute()]
    public bool all
    {
        get
        {
            return this.allField;
        }
        set
        {
            this.allField = value;
        }
    }

    [XmlIgnoreAttribute()]
    public bool allSpecified
    {
        get
        {
            return this.allFieldSpecified;
        }
        set
        {
            this.allFieldSpecified = value;
        }
    }
}


[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class SomeType: UnitType
{

    private bool isGroupField;

    private bool isGroupFieldSpecified;

    [XmlAttributeAttribute()]
    public bool IsGroup
    {
        get
        {
            return this.isGroupField;
        }
        set
        {
            this.isGroupField = value;
        }
    }

    [XmlIgnoreAttribute()]
    public bool IsGroupSpecified
    {
        get
        {
            return this.isGroupFieldSpecified;
        }
        set
        {
            this.isGroupFieldSpecified = value;
        }
    }
}

[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class Links
{

    private UnitType[] linkField;

    private bool allField;

    private bool allFieldSpecified;

    [XmlElementAttribute("Link")]
    public UnitType[] Link
    {
        get
        {
            return this.linkField;
        }
        set
        {
            this.linkField = value;
        }
    }

    [XmlAttributeAttribute()]
    public bool all
    {
        get
        {
            return this.allField;
        }
        set
        {
            this.allField = value;
        }
    }

    [XmlIgnoreAttribute()]
    public bool allSpecified
    {
        get
        {
            return this.allFieldSpecified;
        }
        set
        {
            this.allFieldSpecified = value;
        }
    }
}

[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class Types
{

    private SomeType[] typeField;

    private string[] textField;

    private bool allField;

    private bool allFieldSpecified;

    [XmlElementAttribute("Type")]
    public SomeType[] Type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }

    [XmlTextAttribute()]
    public string[] Text
    {
        get
        {
            return this.textField;
        }
        set
        {
            this.textField = value;
        }
    }

    [XmlAttributeAttribute()]
    public bool all
    {
        get
        {
            return this.allField;
        }
        set
        {
            this.allField = value;
        }
    }

    [XmlIgnoreAttribute()]
    public bool allSpecified
    {
        get
        {
            return this.allFieldSpecified;
        }
        set
        {
            this.allFieldSpecified = value;
        }
    }
}

[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class Rule
{

    private Types mutableTypesField;

    private Links linksField;

    private Types relatedTypesField;

    private States relatedStatesField;

    private ActionType actionField;

    private short optionField;

    private bool optionFieldSpecified;

    public Types MutableTypes
    {
        get
        {
            return this.mutableTypesField;
        }
        set
        {
            this.mutableTypesField = value;
        }
    }

    public Links Links
    {
        get
        {
            return this.linksField;
        }
        set
        {
            this.linksField = value;
        }
    }

    public Types RelatedTypes
    {
        get
        {
            return this.relatedTypesField;
        }
        set
        {
            this.relatedTypesField = value;
        }
    }

    public States RelatedStates
    {
        get
        {
            return this.relatedStatesField;
        }
        set
        {
            this.relatedStatesField = value;
        }
    }

    [XmlAttributeAttribute()]
    public ActionType Action
    {
        get
        {
            return this.actionField;
        }
        set
        {
            this.actionField = value;
        }
    }

    [XmlAttributeAttribute()]
    public short Option
    {
        get
        {
            return this.optionField;
        }
        set
        {
            this.optionField = value;
        }
    }

    [XmlIgnoreAttribute()]
    public bool OptionSpecified
    {
        get
        {
            return this.optionFieldSpecified;
        }
        set
        {
            this.optionFieldSpecified = value;
        }
    }
}

[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class ManageVersion
{

    private ManageVersionLinkProcessingRules linkProcessingRulesField;

    private ManageVersionToken[] tokensField;

    public ManageVersionLinkProcessingRules LinkProcessingRules
    {
        get
        {
            return this.linkProcessingRulesField;
        }
        set
        {
            this.linkProcessingRulesField = value;
        }
    }

    [XmlArrayItemAttribute("Token", IsNullable = false)]
    public ManageVersionToken[] Tokens
    {
        get
        {
            return this.tokensField;
        }
        set
        {
            this.tokensField = value;
        }
    }
}

[Serializable]
[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlTypeAttribute(AnonymousType = true)]
public class ManageVersionToken
{

    private States statesField;

    private string typeField;

    private string linkToInitialVersionField;

    private string linkToNewVersionField;

    private string linkToRelatedChangesField;

    public States States
    {
        get
        {
            return this.statesField;
        }
        set
        {
            this.statesField = value;
        }
    }

    [XmlAttributeAttribute()]
    public string Type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }

    [XmlAttributeAttribute()]
    public string LinkToInitialVersion
    {
        get
        {
            return this.linkToInitialVersionField;
        }
        set
        {
            this.linkToInitialVersionField = value;
        }
    }

    [XmlAttributeAttribute()]
    public string LinkToNewVersion
    {
        get
        {
            return this.linkToNewVersionField;
        }
        set
        {
            this.linkToNewVersionField = value;
        }
    }

    [XmlAttributeAttribute()]
    public string LinkToRelatedChanges
    {
        get
        {
            return this.linkToRelatedChangesField;
        }
        set
        {
            this.linkToRelatedChangesField = value;
        }
    }
}
