-- The client's metadata reads (MainSystem/MetaDataSystem, DbLoodsmanSession.MetaDataSystem.cs).

-- The logged-in user (GetUserInfo, GetInfoAboutCurrentUser).
create or replace function md_types.prGetUserInfo(p_inIdUser integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", fullname as "_FULLNAME", profile as "_PROFILE", profile_id as "_ID_PROFILE",
             userdir as "_USERDIR", filedir as "_FILEDIR"
      from md_types.users where id = p_inIdUser;
   return cr;
end $$;

-- The attributes (GetAttributeList2) by mode: 0 all, 1 those that are not system, 2 the system ones.
alter table md_types.attributes add column if not exists alias text;

create or replace function md_types.prGetAttributeList2(p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID", a.name as "_NAME", a.attr_type::integer as "_ATTRTYPE", coalesce(a.default_value, '') as "_DEFAULT",
             a.list_value as "_LIST", a.is_system::integer as "_SYSTEM", a.only_list_items as "_ONLYLISTITEMS",
             a.access_level::integer as "_ACCESSLEVEL", a.id_nature as "_ID_NATURE", a.alias as "_ALIAS"
      from md_types.attributes a
      where p_inMode = 0 or (p_inMode = 1 and not a.is_system) or (p_inMode = 2 and a.is_system)
      order by a.id;
   return cr;
end $$;

-- The user groups (roles) of the database (GetUserGroupList).
create or replace function md_types.prGetUserGroupList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", fullname as "_FULLNAME", is_admin::integer as "_IS_ADMIN"
      from md_types.groups order by id;
   return cr;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- Types, link types and their attributes as the client reads them (the md_types tables that ConfMetaDataSystem
-- writes, metadataconf.sql). Tables of files that sort after this one are read in plpgsql bodies only.
-- ---------------------------------------------------------------------------------------------------------------

-- A type's id by its name; 0 for none.
create or replace function md_types.prGetTypeId(p_stTypeName text, out p_inIdType integer) language sql stable as $$
   select coalesce((select id from md_types.types where name = p_stTypeName), 0)
$$;

create or replace function md_types.prGetAttrId(p_stAttrName text, out p_inIdAttr integer) language sql stable as $$
   select coalesce((select id from md_types.attributes where name = p_stAttrName), 0)
$$;

-- The object types (GetTypeList, GetTypeListEx, GetInfoAboutCurrentBase mode 6): the key attribute's default, list and
-- system flag, the initial state, the server of the external model the type is integrated with and its class node;
-- _TOOL and _EXTENSION: the document type and extensions of the type's first use case (metadataconf2.sql's
-- prGetTypeTools), _NATIVENAME: the concept of the type's first catalogue binding rule.
create or replace function md_types.prGetTypeList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select t.id as "_ID", t.name as "_TYPENAME", t.icon as "_ICON", t.attribute as "_ATTRNAME",
             (select d.name from md_integration.use_cases u join md_types.types d on d.id = u.id_document
              where u.id_parent = t.id order by u.id limit 1) as "_TOOL",
             (select u.extension from md_integration.use_cases u where u.id_parent = t.id order by u.id limit 1) as "_EXTENSION",
             (select b.class from md_types.type_bo b where b.id_type = t.id order by b.ord, b.id limit 1) as "_NATIVENAME",
             coalesce(a.default_value, '') as "_DEFAULT", a.list_value as "_LIST", coalesce(a.is_system::integer, 0) as "_SYSTEM",
             t.is_document::integer as "_DOCUMENT", t.can_project::integer as "_CANBEPROJECT", t.no_versions::integer as "_NOVERSIONS",
             (t.is_abstract = 0)::integer as "_CANCREATE",
             (select s.name from md_types.type_states ts join md_types.states s on s.id = ts.id_state
              where ts.id_type = t.id and ts.is_default <> 0 limit 1) as "_DEFAULTSTATE",
             sv.name as "_SERVERNAME", sv.connectionstring as "_CONNECTIONSTRING",
             (select b.type_node from md_types.type_bo b where b.id_type = t.id order by b.id limit 1) as "_NODE",
             (exists (select 1 from md_types.type_bo b where b.id_type = t.id and b.state is not null))::integer as "_STATE_MAPPED",
             t.is_abstract as "_ABSTRACT", t.alias as "_TYPE_ALIAS", coalesce(t.id_parent, 0) as "_PARENT_TYPE_ID"
      from md_types.types t
      left join md_types.attributes a on a.name = t.attribute
      left join md_bo.type_polynom p on p.id_type = t.id and p.is_integrated
      left join md_bo.servers sv on sv.name = p.server
      order by t.id;
   return cr;
end $$;

-- The states of a type: its own and its ancestors' (the nearest one's settings; the initial state is the type's own).
create or replace function md_types.type_states_of(p_idType integer)
returns table (id integer, name text, is_versioning smallint, is_default integer) language sql stable as $$
   select distinct on (s.id) s.id, s.name, ts.is_versioning, (a.depth = 0 and ts.is_default <> 0)::integer
   from md_types.type_ancestors(p_idType) a
   join md_types.type_states ts on ts.id_type = a.id
   join md_types.states s on s.id = ts.id_state
   order by s.id, a.depth
$$;

-- The attributes of a type: its own and its ancestors' (the nearest one's settings), with the default value, list and
-- only-list flag the type overrides (typeoverrides.sql, read at run time; _ISOVERRIDE 1); _OBJECTATTRIBUTENAME: the
-- property of the external model the attribute is bound to (md_bo.dependent_rules of the type's binding).
create or replace function md_types.type_attrs_of(p_idType integer)
returns table ("_ID" integer, "_NAME" text, "_ATTRTYPE" integer, "_DEFAULT" text, "_LIST" text, "_SYSTEM" integer,
   "_ACCESSLEVEL" integer, "_ONLYLISTITEMS" integer, "_OBLIGATORY" integer, "_OBJECTATTRIBUTENAME" text,
   "_COPY_ON_CREATE_VERSION" smallint, "_COPY_ON_CREATE_COPY" smallint, "_ISOVERRIDE" smallint) language plpgsql stable as $$
begin
   return query
   select distinct on (x.id) x.id, x.name, x.attr_type::integer,
          coalesce(case when o.id_type is null then x.default_value else o.default_value end, ''),
          case when o.id_type is null then x.list_value else o.list_value end, x.is_system::integer,
          x.access_level::integer, coalesce(o.only_list_items, x.only_list_items), ta.is_obligatory::integer,
          (select r.binding_rule from md_bo.dependent_rules r join md_types.type_bo b on b.id = r.id_type_bo
           where b.id_type = p_idType and r.id_type_link is null and r.id_attr = x.id order by r.id limit 1),
          ta.copy_on_create_version, ta.copy_on_create_copy, (o.id_type is not null)::integer::smallint
   from md_types.type_ancestors(p_idType) a
   join md_types.type_attrs ta on ta.id_type = a.id
   join md_types.attributes x on x.id = ta.id_attr
   left join md_types.type_attr_overrides o on o.id_type = p_idType and o.id_attr = x.id
   order by x.id, a.depth;
end $$;

-- The links allowed between types seen from each type: as the parent (direction 1, md_conf.type_links_of: its
-- ancestors' links inherited) and as the child (direction -1, likewise).
create or replace view md_types.type_link_sides as
   select id_type, id_child_type as id_other, 1 as direction, inherited, id, id_link_type, is_quantity, mult_rule, trans_right,
          on_create_version, on_create_copy, is_structural, is_ordered
   from md_conf.type_links_of
   union all
   select a.root, tl.id_parent_type, -1, (a.depth > 0)::integer, tl.id, tl.id_link_type, tl.is_quantity, tl.mult_rule,
          tl.trans_right, tl.on_create_version, tl.on_create_copy, tl.is_structural, tl.is_ordered
   from (select t.id as root, x.id, x.depth from md_types.types t cross join lateral md_types.type_ancestors(t.id) x) a
   join md_types.type_links tl on tl.id_child_type = a.id;

-- GetLinkListEx: every link allowed between types from either side.
create or replace function md_types.prGetLinkListEx(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_TYPE_RELATION_ID", t1.id as "_TYPE_ID_1", t1.name as "_TYPE_NAME_1", t2.id as "_TYPE_ID_2",
             t2.name as "_TYPE_NAME_2", t2.alias as "_TYPE_ALIAS_2", l.id as "_ID_LINKTYPE", l.name as "_LINKTYPE",
             coalesce(l.inverse_name, '') as "_INVERSENAME", l.link_kind as "_LINKKIND", l.alias as "_LINK_ALIAS",
             s.direction as "_DIRECTION", s.is_quantity as "_IS_QUANTITY",
             (exists (select 1 from md_types.bo_link_rules r where r.type_and_type_id = s.id))::integer as "_IS_MAP_BO",
             s.inherited as "_INHERITED", s.mult_rule as "_RULE", s.trans_right as "_IS_TRANS_RIGHT",
             case when t1.is_document = t2.is_document then t1.is_document::integer else 2 end as "_LINKS_META_TYPE",
             s.is_structural as "_IS_STRUCTURAL", s.is_ordered as "_IS_ORDERED", s.on_create_version as "_ON_CREATE_VERSION",
             s.on_create_copy as "_ON_CREATE_COPY"
      from md_types.type_link_sides s
      join md_types.types t1 on t1.id = s.id_type
      join md_types.types t2 on t2.id = s.id_other
      join md_types.link_types l on l.id = s.id_link_type
      order by t1.id, s.id, s.direction desc;
   return cr;
end $$;

-- GetInfoAboutType by mode: 2 and 3 the type's states, 4 and 11 its links from either side, 6 the proxies (use cases)
-- that edit the document type, 9 its bindings to classes of the external model, 10 its attributes bound to properties
-- of that model, 12 its attributes (with the type's overrides), 13 these in each of its states.
create or replace function md_types.prGetInfoAboutType(p_inIdType integer, p_inMode integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   case p_inMode
   when 2, 3 then
      open cr for select s.name as "_NAME", s.is_versioning::integer as "_VERSIONING", s.is_default::integer as "_ISDEFAULT"
                  from md_types.type_states_of(p_inIdType) s order by s.id;
   when 4, 11 then
      open cr for select o.name as "_TYPE", case p_inMode when 4 then o.name else l.name end as "_NAME", s.direction as "_DIRECTION",
                         l.id as "_ID_LINKTYPE", l.name as "_LINKTYPE", coalesce(l.inverse_name, '') as "_INVERSENAME",
                         l.icon as "_LINKICON", l.link_order as "_LINKORDER", l.link_kind as "_LINKKIND", l.alias as "_LINK_ALIAS",
                         (o.is_abstract = 0)::integer as "_CANCREATE", s.is_quantity as "_IS_QUANTITY"
                  from md_types.type_link_sides s
                  join md_types.types o on o.id = s.id_other
                  join md_types.link_types l on l.id = s.id_link_type
                  where s.id_type = p_inIdType order by s.id, s.direction desc;
   when 6 then
      open cr for select p.name as "_TOOLNAME", coalesce(u.extension, '') as "_EXTENSION"
                  from md_integration.use_cases u join md_integration.proxies p on p.id = u.id_proxy
                  where u.id_document = p_inIdType order by p.name;
   when 9 then
      open cr for select b.class as "_NAME", b.attr as "_PRODUCTSOURCE", b.state as "_STATESOURCE", b.id as "_CLASS_ID",
                         b.caption as "_CAPTION", b.class_node as "_NODE"
                  from md_types.type_bo b where b.id_type = p_inIdType order by b.id;
   when 10 then
      open cr for select x."_NAME", x."_OBJECTATTRIBUTENAME", x."_ATTRTYPE"
                  from md_types.type_attrs_of(p_inIdType) x where x."_OBJECTATTRIBUTENAME" is not null order by x."_ID";
   when 12 then
      open cr for select x.* from md_types.type_attrs_of(p_inIdType) x order by x."_ID";
   else
      open cr for select x.*, s.id as "_STATE_ID", s.name as "_STATE_NAME", x."_ACCESSLEVEL" as "_ATTRACCESS"
                  from md_types.type_attrs_of(p_inIdType) x cross join md_types.type_states_of(p_inIdType) s
                  order by x."_ID", s.id;
   end case;
   return cr;
end $$;

-- GetLinkAttrForTypes2: the attributes of the links between two types by a link type, with the default value, list and
-- only-list flag that link between types overrides (typeoverrides.sql; _ISOVERRIDE 1); mode 0 all, 1 those that are not
-- system, 2 the system ones, 3 all in each state of the parent type. Unknown names give no rows.
create or replace function md_types.prGetLinkAttrForTypes2(p_stParentType text, p_stChildType text, p_stLinkType text,
   p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID", a.name as "_NAME", a.attr_type::integer as "_ATTRTYPE",
             coalesce(case when o.id_type_link is null then a.default_value else o.default_value end, '') as "_DEFAULT",
             case when o.id_type_link is null then a.list_value else o.list_value end as "_LIST", a.is_system::integer as "_SYSTEM",
             a.access_level::integer as "_ACCESSLEVEL", coalesce(o.only_list_items, a.only_list_items) as "_ONLYLISTITEMS",
             (exists (select 1 from md_bo.dependent_rules r where r.id_type_link = tl.id and r.id_attr = a.id))::integer as "_IS_MAP_BO",
             x.copy_on_create_version as "_ON_CREATE_VERSION", x.copy_on_create_copy as "_ON_CREATE_COPY",
             (o.id_type_link is not null)::integer as "_ISOVERRIDE",
             s.id as "_STATE_ID_PARENT", s.name as "_STATE_NAME_PARENT", a.access_level::integer as "_ATTRACCESS"
      from md_types.type_links tl
      join md_types.types p on p.id = tl.id_parent_type and p.name = p_stParentType
      join md_types.types c on c.id = tl.id_child_type and c.name = p_stChildType
      join md_types.link_types l on l.id = tl.id_link_type and l.name = p_stLinkType
      join md_types.type_link_attrs x on x.id_parent_type = p.id and x.id_child_type = c.id and x.id_link_type = l.id
      join md_types.attributes a on a.id = x.id_attr
      left join md_types.type_link_attr_overrides o on o.id_type_link = tl.id and o.id_attr = a.id
      left join lateral md_types.type_states_of(p.id) s on p_inMode = 3
      where p_inMode in (0, 3) or (p_inMode = 1 and not a.is_system) or (p_inMode = 2 and a.is_system)
      order by a.id, s.id;
   return cr;
end $$;

-- GetInfoAboutAttribute by mode: 1 the attribute, 3 the measures a type overrides of it, each with its default flag and
-- unit, 4 those a link between types overrides (type_measures.sql, typeoverrides.sql); mode 2 is the measure system's.
create or replace function md_types.prGetInfoAboutAttribute(p_stAttrName text, p_inMode integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   if p_inMode = 1 then
      open cr for select a.id as "_ID", a.name as "_NAME", a.attr_type::integer as "_ATTRTYPE", coalesce(a.default_value, '') as "_DEFAULT",
                         a.list_value as "_LIST", a.is_system::integer as "_SYSTEM", a.only_list_items as "_ONLYLISTITEMS",
                         a.access_level::integer as "_ACCESSLEVEL", a.id_nature as "_ID_NATURE", a.alias as "_ALIAS"
                  from md_types.attributes a where a.name = p_stAttrName;
   elsif p_inMode = 3 then
      open cr for select m.id as "_ID", u.id_type as "_TYPE_ID", m.guid as "_ID_MEASURE", m.display as "_NAME",
                         u.is_default as "_DEFAULT", u.default_unit_code as "_DEFAULT_UNIT_CODE"
                  from md_measures.type_attr_units u
                  join md_types.attributes a on a.id = u.id_attr and a.name = p_stAttrName
                  join md_measures.measures m on m.id = u.id_measure
                  order by u.id_type, m.display;
   else
      open cr for select m.id as "_ID", tl.id as "_LINK_ID", p.name as "_PARENT_TYPE_NAME", c.name as "_CHILD_TYPE_NAME",
                         l.name as "_LINK_NAME", m.guid as "_ID_MEASURE", m.display as "_NAME", u.is_default as "_DEFAULT",
                         u.default_unit_code as "_DEFAULT_UNIT_CODE"
                  from md_measures.type_link_attr_units u
                  join md_types.attributes a on a.id = u.id_attr and a.name = p_stAttrName
                  join md_measures.measures m on m.id = u.id_measure
                  join md_types.type_links tl on tl.id = u.id_type_link
                  join md_types.types p on p.id = tl.id_parent_type
                  join md_types.types c on c.id = tl.id_child_type
                  join md_types.link_types l on l.id = tl.id_link_type
                  order by tl.id, m.display;
   end if;
   return cr;
end $$;

-- GetTypeStateAccess2: the subjects with access to the objects of a type in one of its states: the roles (_TYPE 3) with
-- their rights there, the type's own or its nearest ancestor's (md_conf.type_state_rules), and the administrators
-- (users, _TYPE 0), who hold full access (dt_objects.fnAccessLevel).
create or replace function md_types.prGetTypeStateAccess2(p_inIdType integer, p_inIdState integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select x.* from (
         select u.id as "_ID", u.name as "_NAME", u.fullname as "_FULLNAME", 3 as "_ACCESSLEVEL", 3 as "_MAXACCESSLEVEL", 0 as "_TYPE"
         from md_types.users u
         where u.is_admin <> 0 and exists (select 1 from md_types.type_states_of(p_inIdType) s where s.id = p_inIdState)
         union all
         select g.id, g.name, g.fullname, r.def_level, r.max_level, 3
         from md_conf.type_state_rules(p_inIdType) r join md_types.groups g on g.id = r.id_group
         where r.id_state = p_inIdState) x
      order by x."_TYPE", x."_ID";
   return cr;
end $$;

-- GetInfoAboutCurrentBase's modes of its own: 2 the versions in the session user's work projects, 3 his user sets,
-- 10 the reports with their templates and parameters, 12 the report templates, 51 the users with their groups,
-- 61 the types with their parents.
create or replace function md_types.prGetInfoAboutCurrentBase(p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
declare v_user integer := nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
begin
   case p_inMode
   when 2 then
      open cr for select p.id as "_CHECKOUTNAME", v.id as "_ID_VERSION", v.type_name as "_TYPE", v.product as "_PRODUCT",
                         v.version as "_VERSION", p.created as "_DATEOFCREATE"
                  from dt_checkout.projects p
                  join dt_checkout.objects o on o.id_project = p.id
                  join dt_objects.versions v on v.id = o.id_version
                  where p.id_user = v_user order by p.id, v.id;
   when 3 then
      open cr for select s.name as "_USERSET" from dt_usersets.sets s where s.id_owner = v_user order by s.name;
   when 10 then
      open cr for select r.id as "_ID", coalesce(r.id_template, 0) as "_ID_REPORT", r.name as "_NAME", t.name as "_REP_NAME",
                         (coalesce(r.proc_name, '') <> '' and to_regproc(r.proc_name) is null)::integer as "_PROC_MISS", 0 as "_DISABLED",
                         (select string_agg(x.name, ';' order by x.position) from md_reports.report_params x where x.id_report = r.id) as "_PARAMS",
                         r.proc_name as "_PROC_NAME"
                  from md_reports.reports r left join md_reports.report_templates t on t.id = r.id_template
                  where r.object_type = 1 order by r.id;
   when 12 then
      open cr for select t.id as "_ID_TEMPLATE", t.name as "_NAME", t.file_path as "_PATH" from md_reports.report_templates t order by t.id;
   when 51 then
      open cr for select u.id as "_ID_USER", u.name as "_USERNAME", u.fullname as "_FULLUSERNAME", u.mail as "_MAIL", g.id as "_ID_GROUP",
                         g.name as "_GROUPNAME", g.fullname as "_FULLGROUPNAME", g.is_admin::integer as "_IS_ADMIN"
                  from md_types.group_users gu
                  join md_types.users u on u.id = gu.id_user
                  join md_types.groups g on g.id = gu.id_group
                  order by u.id, g.id;
   else
      open cr for select coalesce(t.id_parent, 0) as "_ID_PARENT_TYPE", t.id as "_ID_TYPE", t.name as "_TYPENAME",
                         t.is_abstract::integer as "_IS_ABSTRACT", t.is_document::integer as "_DOCUMENT", t.icon as "_ICON"
                  from md_types.types t order by t.id;
   end case;
   return cr;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- Use cases (md_integration, metadata5.sql) and input templates (md_templates, metadata3.sql).
-- ---------------------------------------------------------------------------------------------------------------

-- The use cases of a proxy, parent type and document type (0: any) with their rules for a command.
create or replace function md_integration.prGetProxyUseCasesAndRules(p_idProxy integer, p_idParent integer, p_idDocument integer,
   p_command integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select u.*, r.command as "_COMMAND", u."_ID_PROXY" as "_APPLICATION", r.get_attributes as "_GET_ATTRIBUTES",
             r.request_attribute as "_REQUEST_ATTRIBUTE", r.get_structure as "_GET_STRUCTURE", r.request_structure as "_REQUEST_STRUCTURE",
             r.get_sv as "_GET_SV", r.request_sv as "_REQUEST_SV"
      from md_integration.use_case_rows u
      join md_integration.use_case_rules r on r.id_use_case = u."_ID" and r.command = p_command
      where p_idProxy in (0, u."_ID_PROXY") and p_idParent in (0, u."_ID_PARENT") and p_idDocument in (0, u."_ID_DOCUMENT")
      order by u."_ID";
   return cr;
end $$;

-- The conditions of a use case (its condition group).
create or replace function md_integration.prGetUseCaseConditions(p_idUseCase integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   return md_integration.prGetCondGroup(coalesce((select id_condition from md_integration.use_cases where id = p_idUseCase), 0), cr);
end $$;

-- The active templates of the attributes of a type, its ancestors' bindings included.
create or replace function md_templates.prGetTypeInputTemplates(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select distinct p_idType as "_TYPE_ID", x.id_attr as "_ATTR_ID", x.id_template as "_TEMPLATE_ID"
               from md_types.type_ancestors(p_idType) a join md_templates.type_attr_templates x on x.id_type = a.id
               where x.is_active <> 0 order by 2, 3;
   return cr;
end $$;

-- The active templates of the attributes of links between types.
create or replace function md_templates.prGetLinkAttrInputTemplates(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select tl.id_parent_type as "_PARENT_TYPE", tl.id_child_type as "_CHILD_TYPE", tl.id_link_type as "_LINKTYPE",
                      x.id_attr as "_ATTR_ID", x.id_template as "_TEMPLATE_ID"
               from md_templates.type_link_attr_templates x join md_types.type_links tl on tl.id = x.id_type_link
               where x.is_active <> 0 order by tl.id, x.id_attr, x.id_template;
   return cr;
end $$;

-- The templates of an attribute of the links between two types by a link type, all given by name.
create or replace function md_templates.prGetTypeLinkAttrTemplatesByNames(p_parentName text, p_childName text, p_linkName text,
   p_attrName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   return md_templates.prGetTypeLinkAttrTemplates(coalesce(md_templates.type_link_id(p_parentName, p_childName, p_linkName), 0),
      (select md_types.prGetAttrId(p_attrName)), cr);
end $$;
