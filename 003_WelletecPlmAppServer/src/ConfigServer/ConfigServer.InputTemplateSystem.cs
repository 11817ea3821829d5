/*
 * Serves the input-template part of the configuration contract by forwarding each call to a
 * DbLoodsmanSession wrapper, together with the db session inherited from ServiceComponentBase; the
 * class keeps no state of its own. Read methods return a TableResult built through
 * MethodResultLongColumns("_MASK"). Write methods create, update or delete templates and bind them
 * to attributes, to key attributes of a type, to an attribute of a type or to an attribute of a
 * link type. Most writes return the constant 1 once the database call returns, and any exception
 * from the call reaches the caller unchanged because nothing here catches it.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Contracts.Server;
using Microsoft.AspNetCore.Http;
using System;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;

namespace Welletec.Plm.AppServer.ConfigServer
{
    /// <summary>
    /// InputTemplates
    /// </summary>
    internal class InputTemplateSystem : ServiceComponentBase, IInputTemplatesContract
    {
        public InputTemplateSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor) : base(dbSessionProvider, httpContextAccessor)
        {
        }

        public Contracts.TableResult GetAttrTemplates(int inIdAttr)
        {
            // Every read in this class passes the _MASK column name to the inherited
            // MethodResultLongColumns helper when building its table.
            return DbLoodsmanSession.CVI_GetAttrTemplates<Contracts.TableResult>(db, inIdAttr, MethodResultLongColumns("_MASK"));
        }

        public Contracts.TableResult GetInputTemplates()
        {
            return DbLoodsmanSession.CVI_GetInputTemplates<Contracts.TableResult>(db, MethodResultLongColumns("_MASK"));
        }

        public Contracts.TableResult GetKeyAttrTemplates(int inIdType)
        {
            return DbLoodsmanSession.CVI_GetKeyAttrTemplates<Contracts.TableResult>(db, inIdType, MethodResultLongColumns("_MASK"));
        }

        public Contracts.TableResult GetTypeAttrTemplates(int inIdType, int inIdAttr)
        {
            return DbLoodsmanSession.CVI_GetTypeAttrTemplates<Contracts.TableResult>(db, inIdType, inIdAttr, MethodResultLongColumns("_MASK"));
        }

        public Contracts.TableResult GetTypeLinkAttrTemplates(int ID_TYPE_LINKS, int ID_ATTRIBUTE)
        {
            return DbLoodsmanSession.CVI_GetTypeLinkAttrTemplates<Contracts.TableResult>(db, ID_TYPE_LINKS, ID_ATTRIBUTE, MethodResultLongColumns("_MASK"));
        }

        public object NewTemplate(string stName, string stMask, string stDescription)
        {
            // Returns whatever CED_NewTemplate returns, unlike the other writes, which end with
            // the constant 1.
            return DbLoodsmanSession.CED_NewTemplate(db, stName, stMask, stDescription);
        }

        public object UpdateTemplate(int inId, string stName, string stMask, string stDescription)
        {
            DbLoodsmanSession.CED_UpdateTemplate(db, inId, stName, stMask, stDescription);
            return 1;
        }

        public object AddKeyAttrTemplate(int inIdType, int inIdTemplate, bool biActive)
        {
            // The flag becomes 0 or 1 as an Int32 and is then narrowed to Int16, so true is sent
            // as (short)1.
            DbLoodsmanSession.CED_AddKeyAttrTemplate(db, inIdType, inIdTemplate, Convert.ToInt16(Convert.ToInt32(biActive)));
            return 1;
        }

        public object DelKeyAttrTemplate(int inIdType, int inIdTemplate)
        {
            DbLoodsmanSession.CED_DelKeyAttrTemplate(db, inIdType, inIdTemplate);
            return 1;
        }

        public object AddTypeAttrTemplate(int inIdType, int inIdAttr, int inIdTemplate, bool biActive)
        {
            DbLoodsmanSession.CED_AddTypeAttrTemplate(db, inIdType, inIdAttr, inIdTemplate, Convert.ToInt16(Convert.ToInt32(biActive)));
            return 1;
        }

        public object DelTypeAttrTemplate(int inIdType, int inIdAttr, int inIdTemplate)
        {
            DbLoodsmanSession.CED_DelTypeAttrTemplate(db, inIdType, inIdAttr, inIdTemplate);
            return 1;
        }

        public object AddAttrTemplate(int inIdAttr, int inIdTemplate, bool biActive)
        {
            // Here the flag stays an Int32 (true gives 1), unlike the key and type bindings, which
            // send an Int16.
            DbLoodsmanSession.CED_AddAttrTemplate(db, inIdAttr, inIdTemplate, Convert.ToInt32(biActive));
            return 1;
        }

        public object DelAttrTemplate(int inIdAttr, int inIdTemplate)
        {
            DbLoodsmanSession.CED_DelAttrTemplate(db, inIdAttr, inIdTemplate);
            return 1;
        }

        public object DelTemplate(int inId)
        {
            DbLoodsmanSession.CED_DelTemplate(db, inId);
            return 1;
        }

        /// <summary>
        /// This binding is addressed by type, link, attribute and template names instead of ids;
        /// IS_ACTIVE goes through as an int unchanged, and nothing is returned.
        /// </summary>
        public void AddTypesLinkAttrTemplate(string PARENT_NAME, string CHILD_NAME, string LINK_NAME, string ATTR_NAME, string TEMPLATE_NAME, int IS_ACTIVE)
        {
            DbLoodsmanSession.CVI_AddTypesLinkAttrTemplate(db, PARENT_NAME, CHILD_NAME, LINK_NAME, ATTR_NAME, TEMPLATE_NAME, IS_ACTIVE);
        }

        public void DelTypesLinkAttrTemplate(string PARENT_NAME, string CHILD_NAME, string LINK_NAME, string ATTR_NAME, string TEMPLATE_NAME)
        {
            DbLoodsmanSession.CVI_DelTypesLinkAttrTemplate(db, PARENT_NAME, CHILD_NAME, LINK_NAME, ATTR_NAME, TEMPLATE_NAME);
        }
    }
}
