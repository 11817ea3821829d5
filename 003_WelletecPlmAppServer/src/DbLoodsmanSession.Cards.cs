/*
 * Binds card, attribute, type, user-group and input-template arguments to stored procedures, each
 * written twice: a SQL Server text under dbo, and a PostgreSQL text under md_cards for cards or
 * md_templates for templates. Write wrappers run ExecuteCommand and return nothing, except
 * CED_NewTemplate, which reads back an output parameter. Read wrappers build a query with
 * CreateQuery, either typed to a Dto class or left as a plain IDbQuery, and return whatever the
 * caller's executor makes of it. Card writes identify cards by name, while card reads that pick
 * one card take a numeric id. These wrappers keep no state between calls.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the card (form) and input template configuration.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// Deletes by name rather than by id. The single key "name" must match :name: in both
        /// texts, and no row or output value is read back.
        /// </summary>
        public static void FDED_DelCard(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelCard @p_name = :name:";
            const string PGSQL = "exec md_cards.prDelCard(p_name => :name:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            db.ExecuteCommand(nameof(FDED_DelCard), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Uses the same single name key as FDED_DelCard but calls prDelCardAllAttr. The card is
        /// identified by name, and nothing comes back to show how many entries were affected.
        /// </summary>
        public static void FDED_DelCardAllAttr(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelCardAllAttr @p_name = :name:";
            const string PGSQL = "exec md_cards.prDelCardAllAttr(p_name => :name:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            db.ExecuteCommand(nameof(FDED_DelCardAllAttr), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the card and the type by name but no group name, which is what sets it apart from
        /// FDED_DelCardTypeUsergroup. The keys cardName and typeName must keep their placeholder
        /// spelling in both texts.
        /// </summary>
        public static void FDED_DelCardTypeAllUsergroup(this DbSession db, string cardName, string typeName)
        {
            const string MSSQL = "exec dbo.prDelCardTypeAllUsergroup @p_cardName = :cardName:, @p_typeName = :typeName:";
            const string PGSQL = "exec md_cards.prDelCardTypeAllUsergroup(p_cardName => :cardName:, p_typeName => :typeName:);";
            var parameters = new QueryParameters
            {
                { "cardName", DbType.String, cardName },
                { "typeName", DbType.String, typeName }
            };
            db.ExecuteCommand(nameof(FDED_DelCardTypeAllUsergroup), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Adds groupName to the two keys of FDED_DelCardTypeAllUsergroup, which narrows the call
        /// to one user group. FDED_NewCardTypeUsergroup binds the same three keys for its own
        /// procedure.
        /// </summary>
        public static void FDED_DelCardTypeUsergroup(this DbSession db, string cardName, string typeName, string groupName)
        {
            const string MSSQL = "exec dbo.prDelCardTypeUsergroup @p_cardName = :cardName:, @p_typeName = :typeName:, @p_groupName = :groupName:";
            const string PGSQL = "exec md_cards.prDelCardTypeUsergroup(p_cardName => :cardName:, p_typeName => :typeName:, p_groupName => :groupName:);";
            var parameters = new QueryParameters
            {
                { "cardName", DbType.String, cardName },
                { "typeName", DbType.String, typeName },
                { "groupName", DbType.String, groupName }
            };
            db.ExecuteCommand(nameof(FDED_DelCardTypeUsergroup), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Reads by numeric card id through an untyped IDbQuery, so the executor has to read the
        /// columns itself. On PostgreSQL, rows come through the cr =&gt; :pCr: cursor argument,
        /// which is not among the parameters built here.
        /// </summary>
        public static T CVI_GetAllCardGroupTypes<T>(this DbSession db, int idCard, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAllCardGroupTypes @p_idCard = :idCard:";
            const string PGSQL = "exec md_cards.prGetAllCardGroupTypes(p_idCard => :idCard:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCard", DbType.Int32, idCard }
            };
            return executor(db.CreateQuery(nameof(CVI_GetAllCardGroupTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Has no input, so its parameter set stays empty. The typed query maps rows to
        /// DtoCVI_GetAllCards, unlike FDVI_GetCards, which calls a different procedure and returns
        /// an untyped query.
        /// </summary>
        public static T CVI_GetAllCards<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetAllCards>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAllCards";
            const string PGSQL = "exec md_cards.prGetAllCards(cr => :pCr:);";
            // An empty set is still passed, because every CreateQuery call in these wrappers takes
            // one.
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_GetAllCards>(nameof(CVI_GetAllCards), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Typed read of a card's attributes by id, with the int bound as DbType.Int32. The same
        /// single idCard key drives FDVI_GetCardComponents and CVI_GetAllCardGroupTypes.
        /// </summary>
        public static T FDVI_GetCardAttributes<T>(this DbSession db, int idCard, Func<IDbQuery<DtoFDVI_GetCardAttributes>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetCardAttributes @p_idCard = :idCard:";
            const string PGSQL = "exec md_cards.prGetCardAttributes(p_idCard => :idCard:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCard", DbType.Int32, idCard }
            };
            return executor(db.CreateQuery<DtoFDVI_GetCardAttributes>(nameof(FDVI_GetCardAttributes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Has the same shape as FDVI_GetCardAttributes, with prGetCardComponents and
        /// DtoFDVI_GetCardComponents. One Dto serves both texts, so its columns have to fit the
        /// procedure's result on both servers.
        /// </summary>
        public static T FDVI_GetCardComponents<T>(this DbSession db, int idCard, Func<IDbQuery<DtoFDVI_GetCardComponents>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetCardComponents @p_idCard = :idCard:";
            const string PGSQL = "exec md_cards.prGetCardComponents(p_idCard => :idCard:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCard", DbType.Int32, idCard }
            };
            return executor(db.CreateQuery<DtoFDVI_GetCardComponents>(nameof(FDVI_GetCardComponents), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Parameterless, untyped read. The executor decides how the rows of prGetCards are read,
        /// so this wrapper fixes no columns.
        /// </summary>
        public static T FDVI_GetCards<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetCards";
            const string PGSQL = "exec md_cards.prGetCards(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery(nameof(FDVI_GetCards), MSSQL, PGSQL, parameters));
        }

        public static T FDVI_GetCardTypeGroups<T>(this DbSession db, int idCard, int idType, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetCardTypeGroups @p_idCard = :idCard:, @p_idType = :idType:";
            const string PGSQL = "exec md_cards.prGetCardTypeGroups(p_idCard => :idCard:, p_idType => :idType:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCard", DbType.Int32, idCard },
                { "idType", DbType.Int32, idType }
            };
            return executor(db.CreateQuery(nameof(FDVI_GetCardTypeGroups), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// isDocument is an int rather than a bool and is passed through unchanged as Int32, so the
        /// caller chooses the value the procedure receives. Rows map to DtoFDVI_GetCardTypes.
        /// </summary>
        public static T FDVI_GetCardTypes<T>(this DbSession db, int idCard, int isDocument, Func<IDbQuery<DtoFDVI_GetCardTypes>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetCardTypes @p_idCard = :idCard:, @p_isDocument = :isDocument:";
            const string PGSQL = "exec md_cards.prGetCardTypes(p_idCard => :idCard:, p_isDocument => :isDocument:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idCard", DbType.Int32, idCard },
                { "isDocument", DbType.Int32, isDocument }
            };
            return executor(db.CreateQuery<DtoFDVI_GetCardTypes>(nameof(FDVI_GetCardTypes), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Goes from a type id to cards, the reverse direction of FDVI_GetCardTypes, and returns an
        /// untyped query.
        /// </summary>
        public static T FDVI_GetTypeCards<T>(this DbSession db, int idType, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeCards @p_idType = :idType:";
            const string PGSQL = "exec md_cards.prGetTypeCards(p_idType => :idType:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType }
            };
            return executor(db.CreateQuery(nameof(FDVI_GetTypeCards), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Looks up by type id and user-group id together, both bound as Int32. The result is
        /// untyped, so the executor handles the case where no row comes back.
        /// </summary>
        public static T FDVI_GetTypeGroupCard<T>(this DbSession db, int idType, int idUserGroup, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeGroupCard @p_idType = :idType:, @p_idUserGroup = :idUserGroup:";
            const string PGSQL = "exec md_cards.prGetTypeGroupCard(p_idType => :idType:, p_idUserGroup => :idUserGroup:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idUserGroup", DbType.Int32, idUserGroup }
            };
            return executor(db.CreateQuery(nameof(FDVI_GetTypeGroupCard), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Sends the name and the components string as DbType.String without parsing them here, so
        /// the format of components is whatever the procedure accepts. FDED_UpdateCard sends the
        /// same pair plus newName.
        /// </summary>
        public static void FDED_NewCard(this DbSession db, string name, string components)
        {
            const string MSSQL = "exec dbo.prNewCard @p_name = :name:, @p_components = :components:";
            const string PGSQL = "exec md_cards.prNewCard(p_name => :name:, p_components => :components:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "components", DbType.String, components }
            };
            db.ExecuteCommand(nameof(FDED_NewCard), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Attaches an attribute to a card, both given by name, with its own components string. The
        /// keys cardName, attrName and components must keep matching the placeholders in both
        /// texts.
        /// </summary>
        public static void FDED_NewCardAttribute(this DbSession db, string cardName, string attrName, string components)
        {
            const string MSSQL = "exec dbo.prNewCardAttribute @p_cardName = :cardName:, @p_attrName = :attrName:, @p_components = :components:";
            const string PGSQL = "exec md_cards.prNewCardAttribute(p_cardName => :cardName:, p_attrName => :attrName:, p_components => :components:);";
            var parameters = new QueryParameters
            {
                { "cardName", DbType.String, cardName },
                { "attrName", DbType.String, attrName },
                { "components", DbType.String, components }
            };
            db.ExecuteCommand(nameof(FDED_NewCardAttribute), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Counterpart of FDED_DelCardTypeUsergroup, with the same three name keys, each bound as
        /// DbType.String.
        /// </summary>
        public static void FDED_NewCardTypeUsergroup(this DbSession db, string cardName, string typeName, string groupName)
        {
            const string MSSQL = "exec dbo.prNewCardTypeUsergroup @p_cardName = :cardName:, @p_typeName = :typeName:, @p_groupName = :groupName:";
            const string PGSQL = "exec md_cards.prNewCardTypeUsergroup(p_cardName => :cardName:, p_typeName => :typeName:, p_groupName => :groupName:);";
            var parameters = new QueryParameters
            {
                { "cardName", DbType.String, cardName },
                { "typeName", DbType.String, typeName },
                { "groupName", DbType.String, groupName }
            };
            db.ExecuteCommand(nameof(FDED_NewCardTypeUsergroup), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Sends only the current name and the new one. FDED_UpdateCard also carries a newName,
        /// together with components, in the same call.
        /// </summary>
        public static void FDED_RenameCard(this DbSession db, string name, string newName)
        {
            const string MSSQL = "exec dbo.prRenameCard @p_name = :name:, @p_newName = :newName:";
            const string PGSQL = "exec md_cards.prRenameCard(p_name => :name:, p_newName => :newName:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName }
            };
            db.ExecuteCommand(nameof(FDED_RenameCard), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Binds three string keys: the current name passed as name, plus newName and components.
        /// All three are sent on every call, and nothing is read back.
        /// </summary>
        public static void FDED_UpdateCard(this DbSession db, string name, string newName, string components)
        {
            const string MSSQL = "exec dbo.prUpdateCard @p_name = :name:, @p_newName = :newName:, @p_components = :components:";
            const string PGSQL = "exec md_cards.prUpdateCard(p_name => :name:, p_newName => :newName:, p_components => :components:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName },
                { "components", DbType.String, components }
            };
            db.ExecuteCommand(nameof(FDED_UpdateCard), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Ties an attribute to a template by ids. Here isActive is an int bound as Int32, unlike
        /// the next two template wrappers, where a short isActive binds as Int16.
        /// </summary>
        public static void CED_AddAttrTemplate(this DbSession db, int idAttr, int idTemplate, int isActive)
        {
            const string MSSQL = "exec dbo.prAddAttrTemplate @p_idAttr = :idAttr:, @p_idTemplate = :idTemplate:, @p_isActive = :isActive:";
            const string PGSQL = "exec md_templates.prAddAttrTemplate(p_idAttr => :idAttr:, p_idTemplate => :idTemplate:, p_isActive => :isActive:);";
            var parameters = new QueryParameters
            {
                { "idAttr", DbType.Int32, idAttr },
                { "idTemplate", DbType.Int32, idTemplate },
                { "isActive", DbType.Int32, isActive }
            };
            db.ExecuteCommand(nameof(CED_AddAttrTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The short isActive binds as DbType.Int16, matching the C# argument type, so a caller
        /// holding an int has to narrow it before the call.
        /// </summary>
        public static void CED_AddKeyAttrTemplate(this DbSession db, int idType, int idTemplate, short isActive)
        {
            const string MSSQL = "exec dbo.prAddKeyAttrTemplate @p_idType = :idType:, @p_idTemplate = :idTemplate:, @p_isActive = :isActive:";
            const string PGSQL = "exec md_templates.prAddKeyAttrTemplate(p_idType => :idType:, p_idTemplate => :idTemplate:, p_isActive => :isActive:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idTemplate", DbType.Int32, idTemplate },
                { "isActive", DbType.Int16, isActive }
            };
            db.ExecuteCommand(nameof(CED_AddKeyAttrTemplate), MSSQL, PGSQL, parameters);
        }

        public static void CED_AddTypeAttrTemplate(this DbSession db, int idType, int idAttr, int idTemplate, short isActive)
        {
            const string MSSQL = "exec dbo.prAddTypeAttrTemplate @p_idType = :idType:, @p_idAttr = :idAttr:, @p_idTemplate = :idTemplate:, @p_isActive = :isActive:";
            const string PGSQL = "exec md_templates.prAddTypeAttrTemplate(p_idType => :idType:, p_idAttr => :idAttr:, p_idTemplate => :idTemplate:, p_isActive => :isActive:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idAttr", DbType.Int32, idAttr },
                { "idTemplate", DbType.Int32, idTemplate },
                { "isActive", DbType.Int16, isActive }
            };
            db.ExecuteCommand(nameof(CED_AddTypeAttrTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Unlike the id-based template wrappers, every key here is a name: the parent, child,
        /// link, attribute and template names. Only isActive is numeric, bound as Int32, and the
        /// PostgreSQL text sits in md_templates like the other template procedures.
        /// </summary>
        public static void CVI_AddTypesLinkAttrTemplate(this DbSession db, string parentName, string childName, string linkName, string attrName, string templateName, int isActive)
        {
            const string MSSQL = "exec dbo.prAddTypesLinkAttrTemplate @p_parentName = :parentName:, @p_childName = :childName:, @p_linkName = :linkName:, @p_attrName = :attrName:, @p_templateName = :templateName:, @p_isActive = :isActive:";
            const string PGSQL = "exec md_templates.prAddTypesLinkAttrTemplate(p_parentName => :parentName:, p_childName => :childName:, p_linkName => :linkName:, p_attrName => :attrName:, p_templateName => :templateName:, p_isActive => :isActive:);";
            var parameters = new QueryParameters
            {
                { "parentName", DbType.String, parentName },
                { "childName", DbType.String, childName },
                { "linkName", DbType.String, linkName },
                { "attrName", DbType.String, attrName },
                { "templateName", DbType.String, templateName },
                { "isActive", DbType.Int32, isActive }
            };
            db.ExecuteCommand(nameof(CVI_AddTypesLinkAttrTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the same attribute and template ids as CED_AddAttrTemplate, with no isActive flag.
        /// </summary>
        public static void CED_DelAttrTemplate(this DbSession db, int idAttr, int idTemplate)
        {
            const string MSSQL = "exec dbo.prDelAttrTemplate @p_idAttr = :idAttr:, @p_idTemplate = :idTemplate:";
            const string PGSQL = "exec md_templates.prDelAttrTemplate(p_idAttr => :idAttr:, p_idTemplate => :idTemplate:);";
            var parameters = new QueryParameters
            {
                { "idAttr", DbType.Int32, idAttr },
                { "idTemplate", DbType.Int32, idTemplate }
            };
            db.ExecuteCommand(nameof(CED_DelAttrTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes only the type and template ids of CED_AddKeyAttrTemplate, both bound as Int32.
        /// </summary>
        public static void CED_DelKeyAttrTemplate(this DbSession db, int idType, int idTemplate)
        {
            const string MSSQL = "exec dbo.prDelKeyAttrTemplate @p_idType = :idType:, @p_idTemplate = :idTemplate:";
            const string PGSQL = "exec md_templates.prDelKeyAttrTemplate(p_idType => :idType:, p_idTemplate => :idTemplate:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idTemplate", DbType.Int32, idTemplate }
            };
            db.ExecuteCommand(nameof(CED_DelKeyAttrTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes a single template id, the same kind of value that CED_NewTemplate returns.
        /// </summary>
        public static void CED_DelTemplate(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDelTemplate @p_id = :id:";
            const string PGSQL = "exec md_templates.prDelTemplate(p_id => :id:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CED_DelTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the same three ids as CED_AddTypeAttrTemplate, with no flag.
        /// </summary>
        public static void CED_DelTypeAttrTemplate(this DbSession db, int idType, int idAttr, int idTemplate)
        {
            const string MSSQL = "exec dbo.prDelTypeAttrTemplate @p_idType = :idType:, @p_idAttr = :idAttr:, @p_idTemplate = :idTemplate:";
            const string PGSQL = "exec md_templates.prDelTypeAttrTemplate(p_idType => :idType:, p_idAttr => :idAttr:, p_idTemplate => :idTemplate:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idAttr", DbType.Int32, idAttr },
                { "idTemplate", DbType.Int32, idTemplate }
            };
            db.ExecuteCommand(nameof(CED_DelTypeAttrTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Uses the same five name keys as CVI_AddTypesLinkAttrTemplate, without isActive. Each
        /// name must match its placeholder in both texts.
        /// </summary>
        public static void CVI_DelTypesLinkAttrTemplate(this DbSession db, string parentName, string childName, string linkName, string attrName, string templateName)
        {
            const string MSSQL = "exec dbo.prDelTypesLinkAttrTemplate @p_parentName = :parentName:, @p_childName = :childName:, @p_linkName = :linkName:, @p_attrName = :attrName:, @p_templateName = :templateName:";
            const string PGSQL = "exec md_templates.prDelTypesLinkAttrTemplate(p_parentName => :parentName:, p_childName => :childName:, p_linkName => :linkName:, p_attrName => :attrName:, p_templateName => :templateName:);";
            var parameters = new QueryParameters
            {
                { "parentName", DbType.String, parentName },
                { "childName", DbType.String, childName },
                { "linkName", DbType.String, linkName },
                { "attrName", DbType.String, attrName },
                { "templateName", DbType.String, templateName }
            };
            db.ExecuteCommand(nameof(CVI_DelTypesLinkAttrTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Typed read of the templates for one attribute id, with rows mapped to
        /// DtoCVI_GetAttrTemplates.
        /// </summary>
        public static T CVI_GetAttrTemplates<T>(this DbSession db, int idAttr, Func<IDbQuery<DtoCVI_GetAttrTemplates>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAttrTemplates @p_idAttr = :idAttr:";
            const string PGSQL = "exec md_templates.prGetAttrTemplates(p_idAttr => :idAttr:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idAttr", DbType.Int32, idAttr }
            };
            return executor(db.CreateQuery<DtoCVI_GetAttrTemplates>(nameof(CVI_GetAttrTemplates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Parameterless typed read of all input templates, with an empty QueryParameters still
        /// passed.
        /// </summary>
        public static T CVI_GetInputTemplates<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetInputTemplates>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetInputTemplates";
            const string PGSQL = "exec md_templates.prGetInputTemplates(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_GetInputTemplates>(nameof(CVI_GetInputTemplates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Keyed by type id alone, the same key CED_AddKeyAttrTemplate binds as idType.
        /// </summary>
        public static T CVI_GetKeyAttrTemplates<T>(this DbSession db, int idType, Func<IDbQuery<DtoCVI_GetKeyAttrTemplates>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetKeyAttrTemplates @p_idType = :idType:";
            const string PGSQL = "exec md_templates.prGetKeyAttrTemplates(p_idType => :idType:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType }
            };
            return executor(db.CreateQuery<DtoCVI_GetKeyAttrTemplates>(nameof(CVI_GetKeyAttrTemplates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Keyed by type id and attribute id, the first two keys that CED_AddTypeAttrTemplate
        /// binds.
        /// </summary>
        public static T CVI_GetTypeAttrTemplates<T>(this DbSession db, int idType, int idAttr, Func<IDbQuery<DtoCVI_GetTypeAttrTemplates>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeAttrTemplates @p_idType = :idType:, @p_idAttr = :idAttr:";
            const string PGSQL = "exec md_templates.prGetTypeAttrTemplates(p_idType => :idType:, p_idAttr => :idAttr:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idType", DbType.Int32, idType },
                { "idAttr", DbType.Int32, idAttr }
            };
            return executor(db.CreateQuery<DtoCVI_GetTypeAttrTemplates>(nameof(CVI_GetTypeAttrTemplates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Takes idTypeLinks as a numeric key, whereas CVI_AddTypesLinkAttrTemplate and
        /// CVI_DelTypesLinkAttrTemplate name the parent, child and link by string.
        /// </summary>
        public static T CVI_GetTypeLinkAttrTemplates<T>(this DbSession db, int idTypeLinks, int idAttr, Func<IDbQuery<DtoCVI_GetTypeLinkAttrTemplates>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeLinkAttrTemplates @p_idTypeLinks = :idTypeLinks:, @p_idAttr = :idAttr:";
            const string PGSQL = "exec md_templates.prGetTypeLinkAttrTemplates(p_idTypeLinks => :idTypeLinks:, p_idAttr => :idAttr:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idTypeLinks", DbType.Int32, idTypeLinks },
                { "idAttr", DbType.Int32, idAttr }
            };
            return executor(db.CreateQuery<DtoCVI_GetTypeLinkAttrTemplates>(nameof(CVI_GetTypeLinkAttrTemplates), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The only wrapper in this file that returns a value. pResult is added as an Int32 output
        /// with no input value; the SQL Server text marks it out, and the PostgreSQL text binds it
        /// by name. After ExecuteCommand, GetOutputParameter&lt;int&gt;("pResult") reads the value
        /// back.
        /// </summary>
        public static int CED_NewTemplate(this DbSession db, string name, string mask, string description)
        {
            const string MSSQL = "exec dbo.prNewTemplate @p_name = :name:, @p_mask = :mask:, @p_description = :description:, @p_result = :pResult: out";
            const string PGSQL = "exec md_templates.prNewTemplate(p_name => :name:, p_mask => :mask:, p_description => :description:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "mask", DbType.String, mask },
                { "description", DbType.String, description },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_NewTemplate), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Identifies the template by its numeric id, unlike the card writes, which use names.
        /// Name, mask and description are all sent on every call.
        /// </summary>
        public static void CED_UpdateTemplate(this DbSession db, int id, string name, string mask, string description)
        {
            const string MSSQL = "exec dbo.prUpdateTemplate @p_id = :id:, @p_name = :name:, @p_mask = :mask:, @p_description = :description:";
            const string PGSQL = "exec md_templates.prUpdateTemplate(p_id => :id:, p_name => :name:, p_mask => :mask:, p_description => :description:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "name", DbType.String, name },
                { "mask", DbType.String, mask },
                { "description", DbType.String, description }
            };
            db.ExecuteCommand(nameof(CED_UpdateTemplate), MSSQL, PGSQL, parameters);
        }
    }
}
