-- The administration of the metadata (ConfigServer/ConfMetaDataSystem, DbLoodsmanSession.ConfMetaData.cs): object
-- types and their hierarchy, states, attributes, link types, the attributes and states of a type and the links
-- allowed between types, on the md_types tables of metadata*.sql. Objects name their type and state by name
-- (dt_objects.versions), so a rename follows on them and a type, state, attribute or link type in use is kept.
create schema if not exists md_conf;

alter table md_types.states add column if not exists alias text;
alter table md_types.states add column if not exists description text;
alter table md_types.states add column if not exists icon bytea;
alter table md_types.states add column if not exists save_history smallint not null default 0;
alter table md_types.attributes add column if not exists alias text;
alter table md_types.attributes add column if not exists description text;
alter table md_types.attributes add column if not exists source text;
alter table md_types.attributes add column if not exists method text;
alter table md_types.link_types add column if not exists alias text;
alter table md_types.link_types add column if not exists description text;
alter table md_types.link_types add column if not exists icon bytea;
alter table md_types.link_types add column if not exists link_order integer;
alter table md_types.type_states add column if not exists id serial;
alter table md_types.type_states add column if not exists is_versioning smallint not null default 1;
alter table md_types.type_states add column if not exists allowed_sign_roles integer not null default 0;
alter table md_types.type_attrs add column if not exists is_obligatory smallint not null default 0;
alter table md_types.type_attrs add column if not exists rule text;
alter table md_types.type_attrs add column if not exists copy_on_create_version smallint not null default 1;
alter table md_types.type_attrs add column if not exists copy_on_create_copy smallint not null default 1;
alter table md_types.type_links add column if not exists is_quantity smallint not null default 0;
alter table md_types.type_links add column if not exists mult_rule integer not null default 0;
alter table md_types.type_links add column if not exists trans_right smallint not null default 0;
alter table md_types.type_links add column if not exists on_create_version integer not null default 0;
alter table md_types.type_links add column if not exists on_create_copy integer not null default 0;
alter table md_types.type_links add column if not exists is_structural smallint not null default 0;
alter table md_types.type_links add column if not exists is_ordered smallint not null default 0;
alter table md_types.type_link_attrs add column if not exists id serial;
alter table md_types.type_link_attrs add column if not exists copy_on_create_version smallint not null default 1;
alter table md_types.type_link_attrs add column if not exists copy_on_create_copy smallint not null default 1;

-- The attributes of types and the links between types are metadata too: the version grows with their changes.
do $$
declare t text;
begin
   foreach t in array array['type_attrs', 'type_links'] loop
      execute format('drop trigger if exists bump_version on md_types.%I', t);
      execute format('create trigger bump_version after insert or update or delete on md_types.%I
         for each statement execute function md_types.bump_metadata_version()', t);
   end loop;
end $$;

-- The ids of elements named by the caller; an unknown name is an error.
create or replace function md_conf.type_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer := (select id from md_types.types where name = p_name);
begin
   if v_id is null then raise exception 'Тип [%] отсутствует в конфигурации.', p_name; end if;
   return v_id;
end $$;

create or replace function md_conf.state_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer := (select id from md_types.states where name = p_name);
begin
   if v_id is null then raise exception 'Состояние [%] отсутствует в конфигурации.', p_name; end if;
   return v_id;
end $$;

create or replace function md_conf.attr_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer := (select id from md_types.attributes where name = p_name);
begin
   if v_id is null then raise exception 'Атрибут [%] не найден.', p_name; end if;
   return v_id;
end $$;

create or replace function md_conf.link_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer := (select id from md_types.link_types where name = p_name);
begin
   if v_id is null then raise exception 'Тип связи [%] отсутствует в конфигурации.', p_name; end if;
   return v_id;
end $$;

create or replace function md_conf.type_link_id(p_parent text, p_child text, p_link text) returns integer language plpgsql stable as $$
declare v_id integer := (select id from md_types.type_links where id_parent_type = md_conf.type_id(p_parent)
                         and id_child_type = md_conf.type_id(p_child) and id_link_type = md_conf.link_id(p_link));
begin
   if v_id is null then raise exception 'Связь [%] между типами [%] и [%] отсутствует в конфигурации.', p_link, p_parent, p_child; end if;
   return v_id;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- Types. A type's initial state is its default state (md_types.prGetTypes' _STATE).
-- ---------------------------------------------------------------------------------------------------------------
create or replace function md_conf.set_default_state(p_idType integer, p_state text) returns void language plpgsql as $$
declare v_state integer := md_conf.state_id(p_state);
begin
   update md_types.type_states set is_default = 0 where id_type = p_idType and id_state <> v_state and is_default <> 0;
   insert into md_types.type_states (id_type, id_state, is_default) values (p_idType, v_state, 1)
   on conflict (id_type, id_state) do update set is_default = 1;
end $$;

create or replace function md_conf.prNewType(p_name text, p_keyAttr text, p_abstract smallint, p_noVersions smallint,
   p_document smallint, p_canBeProject smallint, p_icon bytea, p_parent text, p_state text, p_viewerId integer,
   p_alias text, p_description text, out p_result integer) language plpgsql as $$
begin
   insert into md_types.types (name, attribute, is_abstract, no_versions, is_document, can_project, icon, id_parent, viewer_id,
      alias, description)
   values (p_name, p_keyAttr, p_abstract, p_noVersions, p_document, p_canBeProject, p_icon,
      case when coalesce(p_parent, '') <> '' then md_conf.type_id(p_parent) end, p_viewerId, p_alias, p_description)
   returning id into p_result;
   if coalesce(p_state, '') <> '' then perform md_conf.set_default_state(p_result, p_state); end if;
end $$;

-- p_viewerId, p_alias and p_description null: kept; the icon only with p_updateIcon.
create or replace function md_conf.prUpdateType(p_name text, p_newName text, p_keyAttr text, p_abstract smallint,
   p_noVersions smallint, p_canBeProject smallint, p_icon bytea, p_state text, p_updateIcon smallint, p_viewerId integer,
   p_alias text, p_description text) returns void language plpgsql as $$
declare
   v_id integer := md_conf.type_id(p_name);
   v_newName text := coalesce(nullif(p_newName, ''), p_name);
begin
   update md_types.types set name = v_newName, attribute = p_keyAttr, is_abstract = p_abstract, no_versions = p_noVersions,
      can_project = p_canBeProject, icon = case when p_updateIcon <> 0 then p_icon else icon end,
      viewer_id = coalesce(p_viewerId, viewer_id), alias = coalesce(p_alias, alias), description = coalesce(p_description, description)
   where id = v_id;
   if v_newName <> p_name then
      update dt_objects.versions set type_name = v_newName where type_name = p_name;
   end if;
   if coalesce(p_state, '') <> '' then perform md_conf.set_default_state(v_id, p_state); end if;
end $$;

create or replace function md_conf.prDelType(p_name text) returns void language plpgsql as $$
declare v_id integer := md_conf.type_id(p_name);
begin
   if exists (select 1 from dt_objects.versions where type_name = p_name) then
      raise exception 'Тип [%] используется объектами и не может быть удалён.', p_name;
   end if;
   delete from md_types.type_link_attrs where id_parent_type = v_id or id_child_type = v_id;
   delete from md_types.type_states where id_type = v_id;
   delete from md_types.types where id = v_id;
end $$;

-- A type is put under another; a type cannot be put under itself or one of its descendants.
create or replace function md_conf.prAddTypeHierarchy(p_parent text, p_child text, out p_result integer) language plpgsql as $$
declare v_parent integer := md_conf.type_id(p_parent);
begin
   p_result := md_conf.type_id(p_child);
   if exists (select 1 from md_types.type_ancestors(v_parent) a where a.id = p_result) then
      raise exception 'Тип [%] не может быть потомком типа [%].', p_parent, p_child;
   end if;
   update md_types.types set id_parent = v_parent where id = p_result;
end $$;

create or replace function md_conf.prDelTypeHierarchy(p_parent text, p_child text) returns void language plpgsql as $$
begin
   update md_types.types set id_parent = null where id = md_conf.type_id(p_child) and id_parent = md_conf.type_id(p_parent);
   if not found then raise exception 'Тип [%] не является потомком типа [%].', p_child, p_parent; end if;
end $$;

-- The object types (p_document 0) or the document types (1) in tree order; _TREE_LEVEL 0 is a root.
create or replace function md_conf.prGetTypesHierarchy(p_document smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive h(id, lvl, path) as (
         select t.id, 0, array[t.id] from md_types.types t where t.id_parent is null
         union all
         select t.id, h.lvl + 1, h.path || t.id from md_types.types t join h on t.id_parent = h.id)
      select t.id as "_ID", t.name as "_NAME", t.alias as "_TYPE_ALIAS", t.description as "_TYPE_DESCRIPTION",
             (select s.name from md_types.type_states ts join md_types.states s on s.id = ts.id_state
              where ts.id_type = t.id and ts.is_default <> 0 limit 1) as "_STATE",
             t.attribute as "_ATTRIBUTE", t.is_abstract::integer as "_ABSTRACT", t.no_versions::integer as "_NOVERSIONS",
             t.icon as "_ICON", t.is_document::integer as "_IS_DOCUMENT", t.can_project::integer as "_CAN_PROJECT",
             t.id_parent as "_ID_PARENT", h.lvl as "_TREE_LEVEL"
      from h join md_types.types t on t.id = h.id
      where t.is_document = p_document
      order by h.path;
   return cr;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- States.
-- ---------------------------------------------------------------------------------------------------------------
create or replace function md_conf.prNewState(p_name text, p_icon bytea, p_saveHistory smallint, p_alias text,
   p_description text, out p_result integer) language sql as $$
   insert into md_types.states (name, icon, save_history, alias, description)
   values (p_name, p_icon, p_saveHistory, p_alias, p_description) returning id
$$;

-- p_saveHistory, p_alias and p_description null: kept; the icon only with p_updateIcon.
create or replace function md_conf.prUpdateState(p_name text, p_newName text, p_icon bytea, p_saveHistory smallint,
   p_updateIcon smallint, p_alias text, p_description text) returns void language plpgsql as $$
declare
   v_id integer := md_conf.state_id(p_name);
   v_newName text := coalesce(nullif(p_newName, ''), p_name);
begin
   update md_types.states set name = v_newName, icon = case when p_updateIcon <> 0 then p_icon else icon end,
      save_history = coalesce(p_saveHistory, save_history), alias = coalesce(p_alias, alias),
      description = coalesce(p_description, description)
   where id = v_id;
   if v_newName <> p_name then
      update dt_objects.versions set state = v_newName where state = p_name;
   end if;
end $$;

create or replace function md_conf.prDelState(p_name text) returns void language plpgsql as $$
declare v_id integer := md_conf.state_id(p_name);
begin
   if exists (select 1 from dt_objects.versions where state = p_name) then
      raise exception 'Состояние [%] используется объектами и не может быть удалено.', p_name;
   end if;
   if exists (select 1 from md_types.type_states where id_state = v_id) then
      raise exception 'Состояние [%] используется типами и не может быть удалено.', p_name;
   end if;
   delete from md_types.states where id = v_id;
end $$;

create or replace function md_conf.prGetStates(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID", s.name as "_NAME", s.alias as "_ALIAS", s.description as "_DESCRIPTION", s.icon as "_ICON",
             s.save_history as "_SAVEHISTORY",
             (exists (select 1 from dt_objects.versions v where v.state = s.name))::integer as "_HAS_VERSIONS"
      from md_types.states s order by s.id;
   return cr;
end $$;

-- The states of a type: its own and those of its ancestors (_INHERITED 1); a state the type has of its own is
-- given once, as its own.
create or replace function md_conf.prGetTypeStates(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select * from (
         select distinct on (s.id) ts.id as "_TYPE_STATE_ID", s.id as "_ID", s.name as "_NAME", s.alias as "_ALIAS",
                ts.is_versioning as "_IS_VERSIONING", (a.depth > 0)::integer as "_INHERITED",
                ts.allowed_sign_roles as "_ALLOWEDSIGNROLES", ts.is_default::integer as "_IS_DEFAULT"
         from md_types.type_ancestors(p_idType) a
         join md_types.type_states ts on ts.id_type = a.id
         join md_types.states s on s.id = ts.id_state
         order by s.id, a.depth) x
      order by "_INHERITED" desc, "_ID";
   return cr;
end $$;

create or replace function md_conf.prAddTypeState(p_type text, p_state text, p_versioning smallint, p_allowedSignRoles integer,
   out p_result integer) language sql as $$
   insert into md_types.type_states (id_type, id_state, is_versioning, allowed_sign_roles)
   values (md_conf.type_id(p_type), md_conf.state_id(p_state), p_versioning, p_allowedSignRoles) returning id
$$;

create or replace function md_conf.prDelTypeState(p_type text, p_state text) returns void language plpgsql as $$
begin
   if exists (select 1 from dt_objects.versions where type_name = p_type and state = p_state) then
      raise exception 'Объекты типа [%] находятся в состоянии [%].', p_type, p_state;
   end if;
   delete from md_types.type_states where id_type = md_conf.type_id(p_type) and id_state = md_conf.state_id(p_state);
   if not found then raise exception 'Состояние [%] не назначено типу [%].', p_state, p_type; end if;
   delete from md_types.state_transitions where id_type = md_conf.type_id(p_type)
      and md_conf.state_id(p_state) in (id_state, id_next_state);
end $$;

-- The types that have the state (p_document: document types or object types), inherited ones too, with the nearest
-- one's versioning.
create or replace function md_conf.prGetStateTypes(p_idState integer, p_document smallint, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select t.id as "_ID", t.name as "_NAME", t.alias as "_ALIAS", (min(a.depth) > 0)::integer as "_INHERITED",
             (array_agg(ts.is_versioning order by a.depth))[1] as "_IS_VERSIONING"
      from md_types.types t
      cross join lateral md_types.type_ancestors(t.id) a
      join md_types.type_states ts on ts.id_type = a.id and ts.id_state = p_idState
      where t.is_document = p_document
      group by t.id, t.name, t.alias
      order by t.id;
   return cr;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- Attributes.
-- ---------------------------------------------------------------------------------------------------------------
create or replace function md_conf.prNewAttribute(p_name text, p_type smallint, p_defValue text, p_source text, p_method text,
   p_list text, p_defAccess smallint, p_onlyListItems integer, p_system smallint, p_alias text, p_description text,
   out p_result integer) language sql as $$
   insert into md_types.attributes (name, attr_type, default_value, source, method, list_value, access_level, only_list_items,
      is_system, alias, description)
   values (p_name, p_type, p_defValue, p_source, p_method, p_list, coalesce(p_defAccess, 0), p_onlyListItems, p_system <> 0,
      p_alias, p_description)
   returning id
$$;

-- The values given null are kept.
create or replace function md_conf.prUpdateAttribute(p_name text, p_newName text, p_type smallint, p_defValue text,
   p_source text, p_method text, p_list text, p_defAccess smallint, p_onlyListItems integer, p_system smallint, p_alias text,
   p_description text) returns void language plpgsql as $$
begin
   update md_types.attributes set name = coalesce(nullif(p_newName, ''), name), attr_type = coalesce(p_type, attr_type),
      default_value = coalesce(p_defValue, default_value), source = coalesce(p_source, source),
      method = coalesce(p_method, method), list_value = coalesce(p_list, list_value),
      access_level = coalesce(p_defAccess, access_level), only_list_items = p_onlyListItems, is_system = p_system <> 0,
      alias = coalesce(p_alias, alias), description = coalesce(p_description, description)
   where id = md_conf.attr_id(p_name);
end $$;

create or replace function md_conf.prDelAttribute(p_name text) returns void language plpgsql as $$
declare v_id integer := md_conf.attr_id(p_name);
begin
   if exists (select 1 from dt_objects.attr_values where id_attr = v_id)
      or exists (select 1 from dt_objects.link_attr_values where id_attr = v_id) then
      raise exception 'Атрибут [%] имеет значения и не может быть удалён.', p_name;
   end if;
   delete from md_types.type_link_attrs where id_attr = v_id;
   delete from md_types.attributes where id = v_id;
end $$;

create or replace function md_conf.prGetAttrs(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID", a.name as "_NAME", a.attr_type::integer as "_ATTRTYPE", coalesce(a.default_value, '') as "_DEFAULT",
             a.alias as "_ALIAS", a.description as "_DESCRIPTION", a.source as "_SOURCE", a.source as "_NATIVENAME", a.method as "_METHOD",
             a.list_value as "_LIST", a.only_list_items::smallint as "_ONLYLISTITEMS", a.access_level as "_DEF_ACCESS",
             a.is_system::integer::smallint as "_SYSTEM"
      from md_types.attributes a order by a.id;
   return cr;
end $$;

-- The attributes of a type: its own and those of its ancestors (_INHERITED 1, _ID_TYPE_INHERITED_FROM the type that
-- has it); an attribute the type has of its own is given once, as its own.
create or replace function md_conf.prGetTypeAttrs(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select * from (
         select distinct on (x.id) ta.id as "_ID_TYPEATTR", x.id as "_ID", x.name as "_NAME", x.alias as "_ALIAS",
                (a.depth > 0)::integer as "_INHERITED", ta.rule as "_RULE", ta.is_obligatory as "_OBLIGATORY",
                x.is_system::integer::smallint as "_SYSTEM", x.attr_type::integer as "_TYPE_ATTR",
                ta.copy_on_create_version as "_COPY_ON_CREATE_VERSION", ta.copy_on_create_copy as "_COPY_ON_CREATE_COPY",
                ta.id_type as "_ID_TYPE_INHERITED_FROM"
         from md_types.type_ancestors(p_idType) a
         join md_types.type_attrs ta on ta.id_type = a.id
         join md_types.attributes x on x.id = ta.id_attr
         order by x.id, a.depth) y
      order by "_INHERITED" desc, "_ID";
   return cr;
end $$;

-- The types that have the attribute, of their own or from an ancestor.
create or replace function md_conf.prGetAttrTypes(p_idAttr integer, p_document smallint, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select ta.id as "_ID_TYPEATTR", t.id as "_ID", t.name as "_NAME", t.alias as "_ALIAS", (a.depth > 0)::integer as "_INHERITED",
             ta.rule as "_RULE", ta.is_obligatory as "_OBLIGATORY", ta.id_type as "_ID_TYPE_INHERITED_FROM"
      from md_types.types t
      cross join lateral md_types.type_ancestors(t.id) a
      join md_types.type_attrs ta on ta.id_type = a.id and ta.id_attr = p_idAttr
      where t.is_document = p_document
      order by t.id, a.depth;
   return cr;
end $$;

create or replace function md_conf.prAddTypeAttr(p_type text, p_attr text, p_obligatory smallint, p_rule text,
   out p_result integer) language sql as $$
   insert into md_types.type_attrs (id_type, id_attr, is_obligatory, rule)
   values (md_conf.type_id(p_type), md_conf.attr_id(p_attr), p_obligatory, p_rule) returning id
$$;

create or replace function md_conf.prDelTypeAttr(p_type text, p_attr text) returns void language plpgsql as $$
begin
   delete from md_types.type_attrs where id_type = md_conf.type_id(p_type) and id_attr = md_conf.attr_id(p_attr);
   if not found then raise exception 'Атрибут [%] не назначен типу [%].', p_attr, p_type; end if;
end $$;

create or replace function md_conf.prSetTypeAttributeCopyOptions(p_type text, p_attr text, p_onCreateVersion smallint,
   p_onCreateCopy smallint) returns void language plpgsql as $$
begin
   update md_types.type_attrs set copy_on_create_version = p_onCreateVersion, copy_on_create_copy = p_onCreateCopy
   where id_type = md_conf.type_id(p_type) and id_attr = md_conf.attr_id(p_attr);
   if not found then raise exception 'Атрибут [%] не назначен типу [%].', p_attr, p_type; end if;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- Link types, ordered by link_order (1, 2, ...).
-- ---------------------------------------------------------------------------------------------------------------
create or replace function md_conf.prNewLink(p_name text, p_type integer, p_inverseName text, p_icon bytea, p_order integer,
   p_alias text, p_description text, out p_result integer) language sql as $$
   insert into md_types.link_types (name, link_kind, inverse_name, icon, link_order, alias, description)
   values (p_name, p_type, p_inverseName, p_icon,
      coalesce(p_order, (select coalesce(max(link_order), 0) + 1 from md_types.link_types)), p_alias, p_description)
   returning id
$$;

-- The values given null are kept; the icon only with p_updateIcon.
create or replace function md_conf.prUpdateLink(p_name text, p_newName text, p_inverseName text, p_order integer,
   p_icon bytea, p_updateIcon smallint, p_alias text, p_description text) returns void language plpgsql as $$
begin
   update md_types.link_types set name = coalesce(nullif(p_newName, ''), name), inverse_name = coalesce(p_inverseName, inverse_name),
      link_order = coalesce(p_order, link_order), icon = case when p_updateIcon <> 0 then p_icon else icon end,
      alias = coalesce(p_alias, alias), description = coalesce(p_description, description)
   where id = md_conf.link_id(p_name);
end $$;

create or replace function md_conf.prDeleteLink(p_name text) returns void language plpgsql as $$
declare v_id integer := md_conf.link_id(p_name);
begin
   if exists (select 1 from dt_objects.links where id_link_type = v_id) then
      raise exception 'Тип связи [%] используется связями объектов и не может быть удалён.', p_name;
   end if;
   delete from md_types.type_link_attrs where id_link_type = v_id;
   delete from md_types.link_types where id = v_id;
end $$;

create or replace function md_conf.prGetLinks(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select l.id as "_ID", l.name as "_NAME", l.link_kind as "_TYPE", coalesce(l.inverse_name, '') as "_INVERSENAME",
             l.alias as "_ALIAS", l.description as "_DESCRIPTION", l.icon as "_ICON", l.link_order as "_ORDER"
      from md_types.link_types l order by l.link_order nulls last, l.id;
   return cr;
end $$;

-- The link type takes place p_order (1 .. the number of link types) and the others between keep their sequence.
-- p_result: 0 done, 1 no such link type, 2 the place is out of range.
create or replace function md_conf.prUpdateLinkOrder(p_name text, p_order integer, out p_result integer) language plpgsql as $$
declare
   v_id integer := (select id from md_types.link_types where name = p_name);
   v_ids integer[];
begin
   if v_id is null then p_result := 1; return; end if;
   if p_order < 1 or p_order > (select count(*) from md_types.link_types) then p_result := 2; return; end if;
   v_ids := array(select id from md_types.link_types where id <> v_id order by link_order nulls last, id);
   v_ids := v_ids[1:p_order - 1] || v_id || v_ids[p_order:];
   update md_types.link_types l set link_order = o.n
   from unnest(v_ids) with ordinality o(id, n) where l.id = o.id and l.link_order is distinct from o.n;
   p_result := 0;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- The links allowed between types and their attributes.
-- ---------------------------------------------------------------------------------------------------------------
create or replace function md_conf.prAddTypeLink(p_parent text, p_child text, p_link text, p_quantity smallint, p_multRule integer,
   p_transRight smallint, p_onCreateVersion integer, p_onCreateCopy integer, p_structural smallint, p_ordered smallint,
   out p_result integer) language sql as $$
   insert into md_types.type_links (id_parent_type, id_child_type, id_link_type, is_quantity, mult_rule, trans_right,
      on_create_version, on_create_copy, is_structural, is_ordered)
   values (md_conf.type_id(p_parent), md_conf.type_id(p_child), md_conf.link_id(p_link), p_quantity, p_multRule, p_transRight,
      p_onCreateVersion, p_onCreateCopy, p_structural, p_ordered)
   returning id
$$;

create or replace function md_conf.prDelTypeLink(p_parent text, p_child text, p_link text) returns void language plpgsql as $$
declare v_id integer := md_conf.type_link_id(p_parent, p_child, p_link);
begin
   delete from md_types.type_link_attrs x using md_types.type_links tl
   where tl.id = v_id and x.id_parent_type = tl.id_parent_type and x.id_child_type = tl.id_child_type
     and x.id_link_type = tl.id_link_type;
   delete from md_types.type_links where id = v_id;
end $$;

-- The links of a type (as the parent) and of its ancestors (_INHERITED 1).
create or replace view md_conf.type_links_of as
   select a.root as id_type, (a.depth > 0)::integer as inherited, tl.id, tl.id_parent_type, tl.id_child_type, tl.id_link_type,
          tl.is_quantity, tl.mult_rule, tl.trans_right, tl.on_create_version, tl.on_create_copy, tl.is_structural, tl.is_ordered
   from (select t.id as root, x.id, x.depth from md_types.types t cross join lateral md_types.type_ancestors(t.id) x) a
   join md_types.type_links tl on tl.id_parent_type = a.id;

create or replace function md_conf.prGetTypeTypes(p_idType integer, p_document smallint, p_link text, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select tl.id as "_ID_TYPETYPE", c.id as "_ID", c.name as "_TYPE", tl.is_quantity as "_IS_QUANTITY", tl.inherited as "_INHERITED",
             tl.mult_rule as "_RULE", tl.trans_right as "_IS_TRANS_RIGHT", tl.on_create_version as "_ON_CREATE_VERSION",
             tl.on_create_copy as "_ON_CREATE_COPY", tl.is_structural <> 0 as "_IS_STRUCTURAL", tl.is_ordered <> 0 as "_IS_ORDERED"
      from md_conf.type_links_of tl
      join md_types.types c on c.id = tl.id_child_type
      join md_types.link_types l on l.id = tl.id_link_type
      where tl.id_type = p_idType and c.is_document = p_document and (coalesce(p_link, '') = '' or l.name = p_link)
      order by tl.inherited desc, tl.id;
   return cr;
end $$;

-- _LINKS_META_TYPE: 0 between object types, 1 between document types, 2 between an object type and a document type.
create or replace function md_conf.prGetAllTypeLinks(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select tl.id as "_ID", p.id as "_ID_PARENT", p.name as "_PARENT", c.id as "_ID_CHILD", c.name as "_CHILD", c.alias as "_CHILD_ALIAS",
             l.id as "_ID_LINK", l.name as "_LINK", l.alias as "_LINK_ALIAS", tl.is_quantity as "_IS_QUANTITY",
             tl.inherited as "_INHERITED", tl.mult_rule as "_RULE", tl.trans_right as "_IS_TRANS_RIGHT",
             case when p.is_document = c.is_document then p.is_document::integer else 2 end as "_LINKS_META_TYPE",
             exists (select 1 from md_types.bo_link_rules r where r.type_and_type_id = tl.id) as "_IS_MAPPED",
             tl.on_create_version as "_ON_CREATE_VERSION", tl.on_create_copy as "_ON_CREATE_COPY",
             tl.is_structural as "_IS_STRUCTURAL", tl.is_ordered as "_IS_ORDERED"
      from md_conf.type_links_of tl
      join md_types.types p on p.id = tl.id_parent_type
      join md_types.types c on c.id = tl.id_child_type
      join md_types.link_types l on l.id = tl.id_link_type
      where tl.id_type = p_idType
      order by tl.inherited desc, tl.id;
   return cr;
end $$;

-- The links in which the type or one of its ancestors (_INHERITED 1) is the child.
create or replace function md_conf.prGetAllTypeParents(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select tl.id as "_ID", p.id as "_ID_PARENT", p.name as "_PARENT", c.id as "_ID_CHILD", c.name as "_CHILD",
             l.id as "_ID_LINK", l.name as "_LINK", tl.is_quantity as "_IS_QUANTITY", (a.depth > 0)::integer as "_INHERITED",
             tl.is_structural <> 0 as "_IS_STRUCTURAL", tl.is_ordered <> 0 as "_IS_ORDERED"
      from md_types.type_ancestors(p_idType) a
      join md_types.type_links tl on tl.id_child_type = a.id
      join md_types.types p on p.id = tl.id_parent_type
      join md_types.types c on c.id = tl.id_child_type
      join md_types.link_types l on l.id = tl.id_link_type
      order by a.depth desc, tl.id;
   return cr;
end $$;

-- An attribute of the links of one type with another by a link type, which must be allowed between them.
create or replace function md_conf.prAddLinkAttr(p_parent text, p_child text, p_link text, p_attr text, out p_result integer)
language plpgsql as $$
declare v_typeLink integer := md_conf.type_link_id(p_parent, p_child, p_link);
begin
   insert into md_types.type_link_attrs (id_parent_type, id_child_type, id_link_type, id_attr)
   select tl.id_parent_type, tl.id_child_type, tl.id_link_type, md_conf.attr_id(p_attr) from md_types.type_links tl where tl.id = v_typeLink
   returning id into p_result;
end $$;

create or replace function md_conf.prDelLinkAttr(p_parent text, p_child text, p_link text, p_attr text) returns void
language plpgsql as $$
begin
   delete from md_types.type_link_attrs where id_parent_type = md_conf.type_id(p_parent) and id_child_type = md_conf.type_id(p_child)
      and id_link_type = md_conf.link_id(p_link) and id_attr = md_conf.attr_id(p_attr);
   if not found then raise exception 'Атрибут [%] не назначен связи [%] между типами [%] и [%].', p_attr, p_link, p_parent, p_child; end if;
end $$;

create or replace function md_conf.prSetTypeLinkAttributeCopyOptions(p_parent text, p_child text, p_link text, p_attr text,
   p_onCreateVersion smallint, p_onCreateCopy smallint) returns void language plpgsql as $$
begin
   update md_types.type_link_attrs set copy_on_create_version = p_onCreateVersion, copy_on_create_copy = p_onCreateCopy
   where id_parent_type = md_conf.type_id(p_parent) and id_child_type = md_conf.type_id(p_child)
     and id_link_type = md_conf.link_id(p_link) and id_attr = md_conf.attr_id(p_attr);
   if not found then raise exception 'Атрибут [%] не назначен связи [%] между типами [%] и [%].', p_attr, p_link, p_parent, p_child; end if;
end $$;

-- The attributes of the links of one type with another (by a link type, or by any when p_link is empty).
create or replace function md_conf.prGetTypeTypeAttrs(p_idParent integer, p_idChild integer, p_link text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID", a.name as "_NAME", a.alias as "_ALIAS", a.is_system::integer::smallint as "_SYSTEM",
             a.attr_type::integer as "_TYPE_ATTR", x.copy_on_create_version as "_ON_CREATE_VERSION",
             x.copy_on_create_copy as "_ON_CREATE_COPY", x.id as "_TYPES_AND_LINK_ATTR_ID"
      from md_types.type_link_attrs x
      join md_types.attributes a on a.id = x.id_attr
      join md_types.link_types l on l.id = x.id_link_type
      where x.id_parent_type = p_idParent and x.id_child_type = p_idChild and (coalesce(p_link, '') = '' or l.name = p_link)
      order by a.id;
   return cr;
end $$;

-- The links between types that have the attribute.
create or replace function md_conf.prGetAttrLinks(p_idAttr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select p.id as "_ID_PARENT", p.name as "_PARENT_NAME", l.id as "_ID_LINK", l.name as "_LINK_NAME", c.id as "_ID_CHILD",
             c.name as "_CHILD_NAME", 0 as "_INHERITED",
             case when p.is_document = c.is_document then p.is_document::integer else 2 end as "_LINKS_META_TYPE"
      from md_types.type_link_attrs x
      join md_types.types p on p.id = x.id_parent_type
      join md_types.types c on c.id = x.id_child_type
      join md_types.link_types l on l.id = x.id_link_type
      where x.id_attr = p_idAttr
      order by x.id;
   return cr;
end $$;

-- The links between object or document types (p_parentDocument, p_childDocument) by a link type whose links have
-- (p_has 1) or have not (0) the attribute.
create or replace function md_conf.prGetAttrTypeTypes(p_idAttr integer, p_link text, p_parentDocument smallint, p_childDocument smallint,
   p_has smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select p.name as "_PARENT", p.id as "_ID_PARENT", c.name as "_CHILD", c.id as "_ID_CHILD", 0 as "_INHERITED"
      from md_types.type_links tl
      join md_types.link_types l on l.id = tl.id_link_type and l.name = p_link
      join md_types.types p on p.id = tl.id_parent_type and p.is_document = p_parentDocument
      join md_types.types c on c.id = tl.id_child_type and c.is_document = p_childDocument
      where exists (select 1 from md_types.type_link_attrs x where x.id_parent_type = tl.id_parent_type
                    and x.id_child_type = tl.id_child_type and x.id_link_type = tl.id_link_type and x.id_attr = p_idAttr) = (p_has <> 0)
      order by tl.id;
   return cr;
end $$;

-- The document types that an attribute of a type determines (md_integration.doc_attrs).
create or replace function md_conf.prGetTypeAttrDocs(p_idTypeAttr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select t.id as "_ID", t.name as "_NAME"
      from md_integration.doc_attrs d join md_types.types t on t.id = d.id_document
      where d.id_typeattr = p_idTypeAttr order by t.id;
   return cr;
end $$;

-- The document types that a link between types determines (md_integration.doc_links), with their key attribute, or
-- the attribute set for the document and the link (md_effectivity.link_doc_attrs) where one is.
create or replace function md_conf.prGetTypeTypeDocs(p_idTypeLink integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select t.id as "_ID", t.name as "_NAME", coalesce(a.name, t.attribute) as "_KEY_ATTR"
      from md_integration.doc_links d join md_types.types t on t.id = d.id_document
      left join md_effectivity.link_doc_attrs la on la.id_doc = d.id_document and la.id_type_rel = d.id_typelink
      left join md_types.attributes a on a.id = la.id_attr
      where d.id_typelink = p_idTypeLink order by t.id;
   return cr;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- The transitions between the states of a type (both states the type's, its own or inherited).
-- ---------------------------------------------------------------------------------------------------------------
create table if not exists md_types.state_transitions (
   id               serial primary key,
   id_type          integer not null references md_types.types (id) on delete cascade,
   id_state         integer not null references md_types.states (id),
   id_next_state    integer not null references md_types.states (id),
   trans_sign_roles smallint not null default 0,
   unique (id_type, id_state, id_next_state)
);
drop trigger if exists bump_version on md_types.state_transitions;
create trigger bump_version after insert or update or delete on md_types.state_transitions
   for each statement execute function md_types.bump_metadata_version();

create or replace function md_conf.type_state_id(p_type text, p_state text) returns integer language plpgsql stable as $$
declare v_state integer := md_conf.state_id(p_state);
begin
   if not exists (select 1 from md_types.type_ancestors(md_conf.type_id(p_type)) a
                  join md_types.type_states ts on ts.id_type = a.id and ts.id_state = v_state) then
      raise exception 'Состояние [%] не назначено типу [%].', p_state, p_type;
   end if;
   return v_state;
end $$;

create or replace function md_conf.prAddStateState(p_type text, p_state text, p_nextState text, p_transSignRoles smallint,
   out p_result integer) language sql as $$
   insert into md_types.state_transitions (id_type, id_state, id_next_state, trans_sign_roles)
   values (md_conf.type_id(p_type), md_conf.type_state_id(p_type, p_state), md_conf.type_state_id(p_type, p_nextState), p_transSignRoles)
   returning id
$$;

create or replace function md_conf.prUpdStateTransition(p_type text, p_state text, p_nextState text, p_transSignRoles smallint)
returns void language plpgsql as $$
begin
   update md_types.state_transitions set trans_sign_roles = p_transSignRoles
   where id_type = md_conf.type_id(p_type) and id_state = md_conf.state_id(p_state) and id_next_state = md_conf.state_id(p_nextState);
   if not found then raise exception 'Перехода типа [%] из состояния [%] в [%] нет.', p_type, p_state, p_nextState; end if;
end $$;

create or replace function md_conf.prDelStateState(p_type text, p_state text, p_nextState text) returns void language plpgsql as $$
begin
   delete from md_types.state_transitions
   where id_type = md_conf.type_id(p_type) and id_state = md_conf.state_id(p_state) and id_next_state = md_conf.state_id(p_nextState);
   if not found then raise exception 'Перехода типа [%] из состояния [%] в [%] нет.', p_type, p_state, p_nextState; end if;
end $$;

create or replace function md_conf.prGetStateTransitions(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select x.id as "_ID", t.id as "_ID_TYPE", s.id as "_ID_STATE", n.id as "_ID_NEXTSTATE", t.name as "_TYPE", s.name as "_STATE",
             n.name as "_NEXTSTATE", x.trans_sign_roles as "_TRANSSIGNROLES"
      from md_types.state_transitions x
      join md_types.types t on t.id = x.id_type
      join md_types.states s on s.id = x.id_state
      join md_types.states n on n.id = x.id_next_state
      order by x.id;
   return cr;
end $$;

-- The states a type's objects go to from a state (p_next 1), or come from to it (0).
create or replace function md_conf.prGetStateNextStates(p_idType integer, p_idState integer, p_next smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID", s.name as "_NAME"
      from md_types.state_transitions x
      join md_types.states s on s.id = case when p_next <> 0 then x.id_next_state else x.id_state end
      where x.id_type = p_idType and p_idState = case when p_next <> 0 then x.id_state else x.id_next_state end
      order by s.id;
   return cr;
end $$;
