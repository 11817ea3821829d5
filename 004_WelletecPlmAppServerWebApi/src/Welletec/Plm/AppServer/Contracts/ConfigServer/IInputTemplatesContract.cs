/*
 * Declares the WCF operations that manage templates, each with a name, mask and description. They
 * attach templates, with an active flag, to attributes, to a type's key attributes, to an
 * attribute within a type, and to attributes on links between types.
 */
using System;
using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Отвечает за шаблоны для авторасчета.
    /// </summary>
    [ServiceContract]
    public interface IInputTemplatesContract
    {
        [OperationContract()]
        object AddAttrTemplate(int inIdAttr, int inIdTemplate, bool biActive);
        [OperationContract()]
        object AddKeyAttrTemplate(int inIdType, int inIdTemplate, bool biActive);
        [OperationContract()]
        object AddTypeAttrTemplate(int inIdType, int inIdAttr, int inIdTemplate, bool biActive);
        /// <summary>
        /// Unlike the other attach operations, the link form identifies everything by names, takes
        /// the active flag as an int and returns void.
        /// </summary>
        [OperationContract()]
        void AddTypesLinkAttrTemplate(String PARENT_NAME, String CHILD_NAME, String LINK_NAME, String ATTR_NAME, String TEMPLATE_NAME, int IS_ACTIVE);
        [OperationContract()]
        object DelAttrTemplate(int inIdAttr, int inIdTemplate);
        [OperationContract()]
        object DelKeyAttrTemplate(int inIdType, int inIdTemplate);

        /// <summary>
        /// Operations with an explicit Name are called by clients under that name, so renaming the
        /// method keeps the contract, but removing the Name changes what clients must call.
        /// </summary>
        [OperationContract(Name = "Config_DelTemplate")]
        object DelTemplate(int inId);

        [OperationContract()]
        object DelTypeAttrTemplate(int inIdType, int inIdAttr, int inIdTemplate);
        [OperationContract()]
        void DelTypesLinkAttrTemplate(String PARENT_NAME, String CHILD_NAME, String LINK_NAME, String ATTR_NAME, String TEMPLATE_NAME);
        [OperationContract(Name = "Config_GetAttrTemplates")]
        TableResult GetAttrTemplates(int inIdAttr);

        [OperationContract(Name = "Config_GetInputTemplates")]
        TableResult GetInputTemplates();

        [OperationContract(Name ="Config_GetKeyAttrTemplates")]
        TableResult GetKeyAttrTemplates(int inIdType);
        [OperationContract(Name = "Config_GetTypeAttrTemplates")]
        TableResult GetTypeAttrTemplates(int inIdType, int inIdAttr);
        /// <summary>
        /// The link template read takes a type-link id and an attribute id, while its add and
        /// delete counterparts take names.
        /// </summary>
        [OperationContract(Name = "Config_GetTypeLinkAttrTemplates")]
        TableResult GetTypeLinkAttrTemplates(int ID_TYPE_LINKS, int ID_ATTRIBUTE);

        [OperationContract(Name = "Config_NewTemplate")]
        object NewTemplate(string stName, string stMask, string stDescription);
        [OperationContract()]
        object UpdateTemplate(int inId, string stName, string stMask, string stDescription); 
    }
}
