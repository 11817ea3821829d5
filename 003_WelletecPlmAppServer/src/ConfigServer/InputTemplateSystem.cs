/*
 * Manages input templates and attaches them to attributes, to key attributes of types, to type
 * attributes and to type link attributes. Each method makes exactly one database call on the
 * shared session. The bool biActive flags are turned into 1 or 0 before they are sent. Id-based
 * writes return the constant 1, NewTemplate returns the database result, and the name-based
 * type-link methods return nothing. Every getter passes _MASK to MethodResultLongColumns instead
 * of using plain MethodResult.
 */
using System;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class InputTemplateSystem : ServiceComponentBase, IInputTemplatesContract
    {
        public InputTemplateSystem(DbSessionProvider dbSessionProvider)
            : base(dbSessionProvider)
        {
        }

        public object AddAttrTemplate(int inIdAttr, int inIdTemplate, bool biActive)
        {
            // Convert.ToInt32 maps true to 1 and false to 0. This call takes the int as is.
            DbLoodsmanSession.CED_AddAttrTemplate(db, inIdAttr, inIdTemplate, Convert.ToInt32(biActive));

            return 1;
        }

        public object AddKeyAttrTemplate(int inIdType, int inIdTemplate, bool biActive)
        {
            // The (short) cast cannot lose data, because the converted value is only ever 0 or 1.
            DbLoodsmanSession.CED_AddKeyAttrTemplate(db, inIdType, inIdTemplate, (short)Convert.ToInt32(biActive));

            return 1;
        }

        public object AddTypeAttrTemplate(int inIdType, int inIdAttr, int inIdTemplate, bool biActive)
        {
            // Narrows the flag to short in the same way as AddKeyAttrTemplate.
            DbLoodsmanSession.CED_AddTypeAttrTemplate(db, inIdType, inIdAttr, inIdTemplate, (short)Convert.ToInt32(biActive));

            return 1;
        }

        /// <summary>
        /// Identifies the target by parent, child, link, attribute and template names instead of
        /// ids. The active flag arrives already as an int and is passed on unconverted.
        /// </summary>
        public void AddTypesLinkAttrTemplate(string PARENT_NAME, string CHILD_NAME, string LINK_NAME, string ATTR_NAME, string TEMPLATE_NAME, int IS_ACTIVE)
        {
            DbLoodsmanSession.CVI_AddTypesLinkAttrTemplate(db, PARENT_NAME, CHILD_NAME, LINK_NAME, ATTR_NAME, TEMPLATE_NAME, IS_ACTIVE);
        }

        public object DelAttrTemplate(int inIdAttr, int inIdTemplate)
        {
            DbLoodsmanSession.CED_DelAttrTemplate(db, inIdAttr, inIdTemplate);

            return 1;
        }

        public object DelKeyAttrTemplate(int inIdType, int inIdTemplate)
        {
            DbLoodsmanSession.CED_DelKeyAttrTemplate(db, inIdType, inIdTemplate);

            return 1;
        }

        /// <summary>
        /// Removes the template itself by its id. The other Del methods only detach a template from
        /// an attribute or type.
        /// </summary>
        public object DelTemplate(int inId)
        {
            DbLoodsmanSession.CED_DelTemplate(db, inId);

            return 1;
        }

        public object DelTypeAttrTemplate(int inIdType, int inIdAttr, int inIdTemplate)
        {
            DbLoodsmanSession.CED_DelTypeAttrTemplate(db, inIdType, inIdAttr, inIdTemplate);

            return 1;
        }

        /// <summary>
        /// Uses the same five-name key as AddTypesLinkAttrTemplate, without the flag.
        /// </summary>
        public void DelTypesLinkAttrTemplate(string PARENT_NAME, string CHILD_NAME, string LINK_NAME, string ATTR_NAME, string TEMPLATE_NAME)
        {
            DbLoodsmanSession.CVI_DelTypesLinkAttrTemplate(db, PARENT_NAME, CHILD_NAME, LINK_NAME, ATTR_NAME, TEMPLATE_NAME);
        }

        public TableResult GetAttrTemplates(int inIdAttr)
        {
            return DbLoodsmanSession.CVI_GetAttrTemplates(db, inIdAttr, MethodResultLongColumns("_MASK"));
        }

        public TableResult GetInputTemplates()
        {
            return DbLoodsmanSession.CVI_GetInputTemplates(db, MethodResultLongColumns("_MASK"));
        }

        public TableResult GetKeyAttrTemplates(int inIdType)
        {
            return DbLoodsmanSession.CVI_GetKeyAttrTemplates(db, inIdType, MethodResultLongColumns("_MASK"));
        }

        public TableResult GetTypeAttrTemplates(int inIdType, int inIdAttr)
        {
            return DbLoodsmanSession.CVI_GetTypeAttrTemplates(db, inIdType, inIdAttr, MethodResultLongColumns("_MASK"));
        }

        /// <summary>
        /// Unlike the type-link add and delete, this reads by ids: the type link id and the
        /// attribute id.
        /// </summary>
        public TableResult GetTypeLinkAttrTemplates(int ID_TYPE_LINKS, int ID_ATTRIBUTE)
        {
            return DbLoodsmanSession.CVI_GetTypeLinkAttrTemplates(db, ID_TYPE_LINKS, ID_ATTRIBUTE, MethodResultLongColumns("_MASK"));
        }

        /// <summary>
        /// Returns whatever the database call yields, not a fixed 1.
        /// </summary>
        public object NewTemplate(string stName, string stMask, string stDescription)
        {
            return DbLoodsmanSession.CED_NewTemplate(db, stName, stMask, stDescription);
        }

        /// <summary>
        /// The name, mask and description are all sent together for template inId.
        /// </summary>
        public object UpdateTemplate(int inId, string stName, string stMask, string stDescription)
        {
            DbLoodsmanSession.CED_UpdateTemplate(db, inId, stName, stMask, stDescription);

            return 1;
        }
    }
}
