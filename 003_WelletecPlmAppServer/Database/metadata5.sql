-- Integration configuration (DbLoodsmanSession.Integration.cs): proxies (client applications) and their
-- translators, use cases (a document type a proxy works with, by file extension) and their command rules,
-- condition groups (entities a proxy maps: entity type 0 object type, 1 attribute, 2 link type), and the
-- type attributes and type links that determine a document.
create schema if not exists md_integration;

-- The attributes of a type.
create table if not exists md_types.type_attrs (
   id      serial primary key,
   id_type integer not null references md_types.types (id) on delete cascade,
   id_attr integer not null references md_types.attributes (id) on delete cascade,
   unique (id_type, id_attr)
);

create table if not exists md_integration.condition_groups (
   id serial primary key
);
create table if not exists md_integration.conditions (
   id_group     integer not null references md_integration.condition_groups (id) on delete cascade,
   id_entity    integer not null,
   entity_type  smallint not null,
   proxy_entity text,
   primary key (id_group, id_entity, entity_type)
);
create table if not exists md_integration.proxies (
   id            serial primary key,
   name          text not null unique,
   module        text,
   id_conditions integer references md_integration.condition_groups (id) on delete set null,
   content       bytea,
   can_create    integer not null default 1,
   can_open      integer not null default 1,
   can_read      integer not null default 1
);
create table if not exists md_integration.translators (
   id          serial primary key,
   id_proxy    integer not null references md_integration.proxies (id) on delete cascade,
   name        text not null,
   description text,
   direction   smallint not null,
   lang        smallint not null,
   content     bytea
);
create table if not exists md_integration.use_cases (
   id               serial primary key,
   id_proxy         integer not null references md_integration.proxies (id) on delete cascade,
   id_document      integer not null references md_types.types (id) on delete cascade,
   id_parent        integer references md_types.types (id) on delete set null,
   description      text,
   extension        text,
   id_intranslator  integer references md_integration.translators (id) on delete set null,
   id_outtranslator integer references md_integration.translators (id) on delete set null,
   id_condition     integer references md_integration.condition_groups (id) on delete set null
);
create table if not exists md_integration.use_case_rules (
   id_use_case        integer not null references md_integration.use_cases (id) on delete cascade,
   command            integer not null,
   get_attributes     integer not null,
   request_attribute  integer not null,
   get_structure      integer not null,
   request_structure  integer not null,
   get_sv             integer not null,
   request_sv         integer not null,
   primary key (id_use_case, command)
);
create table if not exists md_integration.doc_attrs (
   id_document integer not null references md_types.types (id) on delete cascade,
   id_typeattr integer not null references md_types.type_attrs (id) on delete cascade,
   primary key (id_document, id_typeattr)
);
create table if not exists md_integration.doc_links (
   id_document integer not null references md_types.types (id) on delete cascade,
   id_typelink integer not null references md_types.type_links (id) on delete cascade,
   primary key (id_document, id_typelink)
);

create or replace function md_integration.type_id(p_name text) returns integer language sql stable as $$
   select id from md_types.types where name = p_name
$$;

create or replace function md_integration.prAddAttrDetermination(p_idDocument integer, p_idTypeAttr integer) returns void language sql as $$
   insert into md_integration.doc_attrs values (p_idDocument, p_idTypeAttr) on conflict do nothing
$$;

create or replace function md_integration.prAddAttrDetermination_Names(p_documentName text, p_typeName text, p_attrName text)
returns void language sql as $$
   insert into md_integration.doc_attrs
   select md_integration.type_id(p_documentName), ta.id from md_types.type_attrs ta join md_types.attributes a on a.id = ta.id_attr
   where ta.id_type = md_integration.type_id(p_typeName) and a.name = p_attrName
   on conflict do nothing
$$;

create or replace function md_integration.prAddCondition(p_idCondGroup integer, p_idEntity integer, p_entityType smallint,
   p_proxyEntity text) returns void language sql as $$
   insert into md_integration.conditions values (p_idCondGroup, p_idEntity, p_entityType, p_proxyEntity)
   on conflict (id_group, id_entity, entity_type) do update set proxy_entity = excluded.proxy_entity
$$;

create or replace function md_integration.prAddLinkDetermination(p_idDocument integer, p_idTypeLink integer) returns void language sql as $$
   insert into md_integration.doc_links values (p_idDocument, p_idTypeLink) on conflict do nothing
$$;

create or replace function md_integration.prAddLinkDetermination_Names(p_documentName text, p_parentName text, p_childName text,
   p_linkName text) returns void language sql as $$
   insert into md_integration.doc_links
   select md_integration.type_id(p_documentName), tl.id from md_types.type_links tl join md_types.link_types l on l.id = tl.id_link_type
   where tl.id_parent_type = md_integration.type_id(p_parentName) and tl.id_child_type = md_integration.type_id(p_childName)
     and l.name = p_linkName
   on conflict do nothing
$$;

create or replace function md_integration.prNewProxyUseCase(p_idProxy integer, p_idDocument integer, p_idParent integer,
   p_description text, p_idInTranslator integer, p_idOutTranslator integer, p_extensions text, p_idCondGroup integer,
   out p_result integer) language sql as $$
   insert into md_integration.use_cases (id_proxy, id_document, id_parent, description, extension, id_intranslator,
      id_outtranslator, id_condition)
   values (p_idProxy, p_idDocument, p_idParent, p_description, p_extensions, p_idInTranslator, p_idOutTranslator, p_idCondGroup)
   returning id
$$;

create or replace function md_integration.prClearConditionGroup(p_idCondGroup integer) returns void language sql as $$
   delete from md_integration.conditions where id_group = p_idCondGroup
$$;

create or replace function md_integration.prDelAttrDetermination(p_idDocument integer, p_idTypeAttr integer) returns void language sql as $$
   delete from md_integration.doc_attrs where id_document = p_idDocument and id_typeattr = p_idTypeAttr
$$;

create or replace function md_integration.prDelConditionGroup(p_idCondGroup integer) returns void language sql as $$
   delete from md_integration.condition_groups where id = p_idCondGroup
$$;

create or replace function md_integration.prDropCondition(p_idCondGroup integer, p_idEntity integer, p_entityType smallint)
returns void language sql as $$
   delete from md_integration.conditions where id_group = p_idCondGroup and id_entity = p_idEntity and entity_type = p_entityType
$$;

create or replace function md_integration.prDelLinkDetermination(p_idDocument integer, p_idTypeLink integer) returns void language sql as $$
   delete from md_integration.doc_links where id_document = p_idDocument and id_typelink = p_idTypeLink
$$;

create or replace function md_integration.prDelProxy(p_id integer) returns void language sql as $$
   delete from md_integration.proxies where id = p_id
$$;

create or replace function md_integration.prDelTranslator(p_id integer) returns void language sql as $$
   delete from md_integration.translators where id = p_id
$$;

create or replace function md_integration.prDelProxyUseCase(p_id integer) returns void language sql as $$
   delete from md_integration.use_cases where id = p_id
$$;

create or replace function md_integration.prGetCondGroup(p_idCondGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select c.entity_type::integer as "_ENTY_CODE", c.id_entity as "_ID",
      coalesce(case c.entity_type when 0 then (select name from md_types.types where id = c.id_entity)
                                  when 1 then (select name from md_types.attributes where id = c.id_entity)
                                  when 2 then (select name from md_types.link_types where id = c.id_entity) end, '') as "_NAME",
      coalesce(c.proxy_entity, '') as "_PROXYNAME"
   from md_integration.conditions c where c.id_group = p_idCondGroup order by c.entity_type, c.id_entity;
   return cr;
end $$;

create or replace function md_integration.prGetDocDeterAttrs(p_idDocument integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select ta.id as "_ID_TYPEATTR", t.name as "_TYPE", a.name as "_ATTR"
   from md_integration.doc_attrs d join md_types.type_attrs ta on ta.id = d.id_typeattr
   join md_types.types t on t.id = ta.id_type join md_types.attributes a on a.id = ta.id_attr
   where d.id_document = p_idDocument order by t.name, a.name;
   return cr;
end $$;

create or replace function md_integration.prGetDocDeterLinks(p_idDocument integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select tl.id as "_ID_TYPELINK", p.name as "_PARENT", c.name as "_CHILD", l.name as "_LINK",
      coalesce(a.name, c.attribute, '') as "_KEY_ATTR"
   from md_integration.doc_links d join md_types.type_links tl on tl.id = d.id_typelink
   join md_types.types p on p.id = tl.id_parent_type join md_types.types c on c.id = tl.id_child_type
   join md_types.link_types l on l.id = tl.id_link_type
   left join md_effectivity.link_doc_attrs la on la.id_doc = d.id_document and la.id_type_rel = d.id_typelink
   left join md_types.attributes a on a.id = la.id_attr
   where d.id_document = p_idDocument order by p.name, c.name;
   return cr;
end $$;

create or replace function md_integration.prGetProxies(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", coalesce(module, '') as "_MODULE", id_conditions as "_ID_CONDITIONS",
      content as "_CONTENT", can_create as "_CAN_CREATE", can_open as "_CAN_OPEN", can_read as "_CAN_READ"
   from md_integration.proxies order by name;
   return cr;
end $$;

create or replace function md_integration.prGetProxyTranslators(p_idProxy integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", coalesce(description, '') as "_DESCRIPTION", direction::integer as "_DIRECTION",
      lang::integer as "_LANG" from md_integration.translators where id_proxy = p_idProxy order by name;
   return cr;
end $$;

create or replace function md_integration.prGetProxyUseCaseRules(p_idProxyUseCase integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select r.command as "_COMMAND", u.id_proxy as "_APPLICATION", r.get_attributes as "_GET_ATTRIBUTES",
      r.request_attribute as "_REQUEST_ATTRIBUTE", r.get_structure as "_GET_STRUCTURE", r.request_structure as "_REQUEST_STRUCTURE",
      r.get_sv as "_GET_SV", r.request_sv as "_REQUEST_SV"
   from md_integration.use_case_rules r join md_integration.use_cases u on u.id = r.id_use_case
   where r.id_use_case = p_idProxyUseCase order by r.command;
   return cr;
end $$;

create or replace function md_integration.prGetTranslatorInfo(p_idTranslator integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", coalesce(description, '') as "_DESCRIPTION", direction::integer as "_DIRECTION",
      lang::integer as "_LANG", content as "_CONTENT" from md_integration.translators where id = p_idTranslator;
   return cr;
end $$;

create or replace view md_integration.use_case_rows as
   select u.id as "_ID", u.id_proxy as "_ID_PROXY", p.name as "_PROXYNAME", u.id_document as "_ID_DOCUMENT", d.name as "_DOCNAME",
      u.id_parent as "_ID_PARENT", coalesce(pt.name, '') as "_PARENTNAME", coalesce(u.description, '') as "_DESCRIPTION",
      coalesce(u.extension, '') as "_EXTENSION", u.id_intranslator as "_ID_INTRANSLATOR", coalesce(it.name, '') as "_NAME_INTRANSLATOR",
      u.id_outtranslator as "_ID_OUTRANSLATOR", coalesce(ot.name, '') as "_NAME_OUTRANSLATOR", u.id_condition as "_ID_CONDITION",
      p.can_create as "_CAN_CREATE", p.can_open as "_CAN_OPEN", p.can_read as "_CAN_READ"
   from md_integration.use_cases u
   join md_integration.proxies p on p.id = u.id_proxy
   join md_types.types d on d.id = u.id_document
   left join md_types.types pt on pt.id = u.id_parent
   left join md_integration.translators it on it.id = u.id_intranslator
   left join md_integration.translators ot on ot.id = u.id_outtranslator;

-- Null arguments select every proxy, document or parent.
create or replace function md_integration.prGetUseCase(p_idProxy integer, p_idDocument integer, p_idParent integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select * from md_integration.use_case_rows
   where (p_idProxy is null or "_ID_PROXY" = p_idProxy) and (p_idDocument is null or "_ID_DOCUMENT" = p_idDocument)
     and (p_idParent is null or "_ID_PARENT" = p_idParent)
   order by "_ID";
   return cr;
end $$;

-- The use cases whose extension list (separated by ';' or ',') holds the extension, in any case.
create or replace function md_integration.prGetUseCaseByExt(p_extension text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from md_integration.use_case_rows
   where lower(ltrim(p_extension, '.')) = any (select lower(ltrim(trim(e), '.')) from regexp_split_to_table("_EXTENSION", '[;,]') e)
   order by "_ID";
   return cr;
end $$;

create or replace function md_integration.prGetUseCaseInfo(p_idUseCase integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select u.id as "_ID", u.id_proxy as "_ID_PROXY", p.name as "_PROXYNAME", coalesce(p.module, '') as "_PROXYMODULE",
      p.content as "_PROXYCONTENT", u.id_document as "_ID_DOCUMENT", d.name as "_DOCNAME", u.id_parent as "_ID_PARENT",
      coalesce(pt.name, '') as "_PARENTNAME", coalesce(u.description, '') as "_DESCRIPTION", coalesce(u.extension, '') as "_EXTENSION",
      u.id_intranslator as "_ID_INTRANSLATOR", coalesce(it.name, '') as "_INTRANS_NAME", it.lang::integer as "_INTRANS_LANG",
      it.content as "_INTRANS_CONTENT", u.id_outtranslator as "_ID_OUTRANSLATOR", coalesce(ot.name, '') as "_OUTRANS_NAME",
      ot.lang::integer as "_OUTRANS_LANG", ot.content as "_OUTRANS_CONTENT", coalesce(u.id_condition, 0) as "_ID_CONDITION",
      p.can_create as "_CAN_CREATE", p.can_open as "_CAN_OPEN", p.can_read as "_CAN_READ"
   from md_integration.use_cases u
   join md_integration.proxies p on p.id = u.id_proxy
   join md_types.types d on d.id = u.id_document
   left join md_types.types pt on pt.id = u.id_parent
   left join md_integration.translators it on it.id = u.id_intranslator
   left join md_integration.translators ot on ot.id = u.id_outtranslator
   where u.id = p_idUseCase;
   return cr;
end $$;

create or replace function md_integration.prCreateConditionGroup(out p_result integer) language sql as $$
   insert into md_integration.condition_groups default values returning id
$$;

create or replace function md_integration.prNewProxy(p_name text, p_module text, p_idCondGroup integer, p_content bytea,
   out p_result integer) language sql as $$
   insert into md_integration.proxies (name, module, id_conditions, content)
   values (p_name, p_module, nullif(p_idCondGroup, 0), p_content) returning id
$$;

create or replace function md_integration.prNewTranslator(p_idProxy integer, p_name text, p_description text, p_direction smallint,
   p_language smallint, p_content bytea, out p_result integer) language sql as $$
   insert into md_integration.translators (id_proxy, name, description, direction, lang, content)
   values (p_idProxy, p_name, p_description, p_direction, p_language, p_content) returning id
$$;

create or replace function md_integration.prSetProxyUseCaseRule(p_idProxyUseCase integer, p_command integer, p_getAttributes integer,
   p_requestOfAttribute integer, p_getStructure integer, p_requestOfStructure integer, p_getAltView integer,
   p_requestOfAltView integer) returns void language sql as $$
   insert into md_integration.use_case_rules values (p_idProxyUseCase, p_command, p_getAttributes, p_requestOfAttribute,
      p_getStructure, p_requestOfStructure, p_getAltView, p_requestOfAltView)
   on conflict (id_use_case, command) do update set get_attributes = excluded.get_attributes,
      request_attribute = excluded.request_attribute, get_structure = excluded.get_structure,
      request_structure = excluded.request_structure, get_sv = excluded.get_sv, request_sv = excluded.request_sv
$$;

-- The content changes only with p_updateContent 1.
create or replace function md_integration.prUpdateProxy(p_id integer, p_name text, p_module text, p_idCondGroup integer,
   p_content bytea, p_updateContent smallint) returns void language sql as $$
   update md_integration.proxies set name = p_name, module = p_module, id_conditions = nullif(p_idCondGroup, 0),
      content = case when p_updateContent <> 0 then p_content else content end
   where id = p_id
$$;

create or replace function md_integration.prUpdateTranslator(p_id integer, p_name text, p_description text, p_direction smallint,
   p_language smallint, p_content bytea, p_updateContent smallint) returns void language sql as $$
   update md_integration.translators set name = p_name, description = p_description, direction = p_direction, lang = p_language,
      content = case when p_updateContent <> 0 then p_content else content end
   where id = p_id
$$;

create or replace function md_integration.prUpdateProxyUseCase(p_id integer, p_idParent integer, p_description text,
   p_idInTranslator integer, p_idOutTranslator integer, p_extensions text, p_idCondGroup integer) returns void language sql as $$
   update md_integration.use_cases set id_parent = p_idParent, description = p_description, id_intranslator = p_idInTranslator,
      id_outtranslator = p_idOutTranslator, extension = p_extensions, id_condition = p_idCondGroup
   where id = p_id
$$;

create or replace function md_integration.prSetProxyAbility(p_proxyId integer, p_canCreate smallint, p_canOpen smallint,
   p_canRead smallint) returns void language sql as $$
   update md_integration.proxies set can_create = p_canCreate, can_open = p_canOpen, can_read = p_canRead where id = p_proxyId
$$;
