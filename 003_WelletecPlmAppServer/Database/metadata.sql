-- The metadata the metadata cache reads (DbLoodsmanSession.Metadata.cs): object types, their states,
-- their bindings to server object-model classes and the link rules of those, attributes, link types,
-- users, special-character substitutes and event handlers. md_types.metadata_version grows with every
-- change a trigger sees on these tables.
create schema if not exists md_types;

create table if not exists md_types.types (
   id          serial primary key,
   name        text not null unique,
   alias       text,
   description text,
   attribute   text,
   is_abstract smallint not null default 0,
   no_versions smallint not null default 0,
   icon        bytea,
   is_document smallint not null default 0,
   can_project smallint not null default 0,
   id_parent   integer references md_types.types (id),
   viewer_id   integer
);

create table if not exists md_types.states (
   id   serial primary key,
   name text not null unique
);

create table if not exists md_types.type_states (
   id_type     integer not null references md_types.types (id),
   id_state    integer not null references md_types.states (id),
   is_default  smallint not null default 0,
   inherited   smallint not null default 0,
   primary key (id_type, id_state)
);

-- A type bound to a class of a server object model (BO server).
create table if not exists md_types.type_bo (
   id         serial primary key,
   id_type    integer not null references md_types.types (id),
   id_server  integer not null default 0,
   server     text,
   class      text,
   attr       text,
   state      text,
   caption    text,
   class_node text,
   type_node  text
);

-- The binding rules of the links of a bound type.
create table if not exists md_types.bo_link_rules (
   id_type_bo       integer not null references md_types.type_bo (id),
   type_and_type_id integer not null,
   child_id         integer not null references md_types.types (id),
   link_id          integer not null,
   is_quantity      boolean not null default false,
   binding_rule     text,
   link_code        text
);

create table if not exists md_types.link_types (
   id           serial primary key,
   name         text not null unique,
   inverse_name text,
   link_kind    integer not null default 0
);

create table if not exists md_types.attributes (
   id              serial primary key,
   name            text not null unique,
   attr_type       smallint not null default 0,
   default_value   text,
   list_value      text,
   is_system       boolean not null default false,
   only_list_items integer not null default 0,
   access_level    smallint not null default 0,
   id_nature       text
);

-- The attributes of the links between two types.
create table if not exists md_types.type_link_attrs (
   id_parent_type integer not null references md_types.types (id),
   id_child_type  integer not null references md_types.types (id),
   id_link_type   integer not null references md_types.link_types (id),
   id_attr        integer not null references md_types.attributes (id),
   unique (id_parent_type, id_child_type, id_link_type, id_attr)
);

create table if not exists md_types.users (
   id              serial primary key,
   id_actor        integer not null default 0,
   name            text not null unique,
   fullname        text,
   mail            text,
   workdir         text not null default '',
   filedir         text not null default '',
   profile_id      integer not null default 0,
   profile         text not null default '',
   winuser         integer not null default 0,
   phone           text not null default '',
   skype           text not null default '',
   im              text not null default '',
   webpage         text not null default '',
   note            text not null default '',
   status          integer not null default 0,
   mainposition_id integer,
   path            text not null default '',
   is_admin        integer not null default 0,
   is_missing_user integer not null default 0,
   has_password    integer not null default 0,
   guid            text not null default '',
   userdir         text not null default '',
   last_login_date timestamp not null default localtimestamp,
   sso_guid        text not null default ''
);

create table if not exists md_types.spec_char_substitutes (
   id         serial primary key,
   char_code  integer not null unique,
   sub_string text not null
);

create table if not exists md_types.events (
   id          serial primary key,
   name        text not null unique,
   description text
);

create table if not exists md_types.handlers (
   id        serial primary key,
   name      text not null,
   file_name text not null,
   modified  timestamp not null default localtimestamp,
   clsid     text,
   content   bytea
);

create table if not exists md_types.event_handlers (
   id          serial primary key,
   id_event    integer not null references md_types.events (id),
   id_handler  integer not null references md_types.handlers (id),
   timeout     integer not null default 0,
   status      integer not null default 0,
   event_order integer not null default 0
);

create table if not exists md_types.metadata_version (
   version bigint not null
);
insert into md_types.metadata_version select 1 where not exists (select 1 from md_types.metadata_version);

create or replace function md_types.bump_metadata_version() returns trigger language plpgsql as $$
begin
   update md_types.metadata_version set version = version + 1;
   return null;
end $$;

do $$
declare t text;
begin
   foreach t in array array['types', 'states', 'type_states', 'type_bo', 'bo_link_rules', 'link_types', 'attributes',
      'type_link_attrs', 'users', 'spec_char_substitutes', 'events', 'handlers', 'event_handlers'] loop
      execute format('drop trigger if exists bump_version on md_types.%I', t);
      execute format('create trigger bump_version after insert or update or delete on md_types.%I
         for each statement execute function md_types.bump_metadata_version()', t);
   end loop;
end $$;

create or replace function md_types.prGetMetadataVersion(out p_biVersion bigint) language sql stable as $$
   select version from md_types.metadata_version
$$;

create or replace function md_types.prGetTypes(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select t.id as "_ID", t.name as "_NAME",
             (select s.name from md_types.type_states ts join md_types.states s on s.id = ts.id_state
              where ts.id_type = t.id and ts.is_default <> 0 limit 1) as "_STATE",
             t.attribute as "_ATTRIBUTE", t.alias as "_ALIAS", t.description as "_DESCRIPTION",
             t.is_abstract::integer as "_ABSTRACT", t.no_versions::integer as "_NOVERSIONS", t.icon as "_ICON",
             t.is_document::integer as "_IS_DOCUMENT", t.can_project::integer as "_CAN_PROJECT",
             t.id_parent as "_ID_PARENT", t.viewer_id as "_VIEWER_ID"
      from md_types.types t order by t.id;
   return cr;
end $$;

create or replace function md_types.prGetTypesAndStates(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select t.id as "_ID_TYPE", t.name as "_TYPE", t.is_document::integer as "_DOCUMENT", s.id as "_ID_STATE",
             s.name as "_STATE", t.is_abstract::integer as "_IS_ABSTRACT",
             (t.no_versions = 0)::integer as "_IS_VERSIONING", ts.inherited::integer as "_INHERITED"
      from md_types.type_states ts
      join md_types.types t on t.id = ts.id_type
      join md_types.states s on s.id = ts.id_state
      order by t.id, s.id;
   return cr;
end $$;

create or replace function md_types.prGetTypesBO(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select b.id as "_ID", b.id_type as "_ID_TYPE", t.name as "_TYPE", b.id_server as "_ID_SERVER",
             b.server as "_SERVER", b.class as "_CLASS", b.attr as "_ATTR", b.state as "_STATE",
             b.caption as "_CAPTION", b.class_node as "_CLASS_NODE", b.type_node as "_TYPE_NODE"
      from md_types.type_bo b join md_types.types t on t.id = b.id_type
      order by b.id;
   return cr;
end $$;

-- The link rules of the binding of a type to a class (group = class node, concept = class).
create or replace function md_types.prGetBOLinkBindingRules(p_stTypeName text, p_stGroupName text, p_stConceptName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.type_and_type_id as "_TYPE_AND_TYPE_ID", r.child_id as "_CHILD_ID", c.name as "_CHILD_NAME",
             r.link_id as "_LINK_ID", l.name as "_LINK_NAME", r.is_quantity as "_IS_QUANTITY",
             r.binding_rule as "_BINDING_RULE", r.link_code as "_LINK_CODE"
      from md_types.bo_link_rules r
      join md_types.type_bo b on b.id = r.id_type_bo
      join md_types.types t on t.id = b.id_type
      join md_types.types c on c.id = r.child_id
      left join md_types.link_types l on l.id = r.link_id
      where t.name = p_stTypeName
        and b.class_node is not distinct from p_stGroupName
        and b.class is not distinct from p_stConceptName
      order by r.type_and_type_id;
   return cr;
end $$;

create or replace function md_types.prGetAttributeList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID", a.name as "_NAME", a.attr_type as "_ATTRTYPE", coalesce(a.default_value, '') as "_DEFAULT",
             a.list_value as "_LIST", a.is_system as "_SYSTEM", a.only_list_items as "_ONLYLISTITEMS",
             a.access_level as "_ACCESSLEVEL", a.id_nature as "_ID_NATURE"
      from md_types.attributes a order by a.id;
   return cr;
end $$;

create or replace function md_types.prGetAllTypeLinkAttrs(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select p.id as "_PARENT_TYPE_ID", p.name as "_PARENT_TYPE_NAME", c.id as "_CHILD_TYPE_ID", c.name as "_CHILD_TYPE_NAME",
             l.id as "_LINKTYPE_ID", l.name as "_LINKTYPE_NAME", coalesce(l.inverse_name, '') as "_INVERSENAME",
             l.link_kind as "_LINKKIND", a.id as "_ATTR_ID", a.name as "_ATTR_NAME", a.attr_type::integer as "_ATTRTYPE",
             a.is_system::integer as "_SYSTEM"
      from md_types.type_link_attrs x
      join md_types.types p on p.id = x.id_parent_type
      join md_types.types c on c.id = x.id_child_type
      join md_types.link_types l on l.id = x.id_link_type
      join md_types.attributes a on a.id = x.id_attr;
   return cr;
end $$;

create or replace function md_types.prGetUserList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", id_actor as "_IDACTOR", name as "_NAME", fullname as "_FULLNAME", mail as "_MAIL",
             workdir as "_WORKDIR", filedir as "_FILEDIR", profile_id as "_PROFILE_ID", profile as "_PROFILE",
             winuser as "_WINUSER", phone as "_PHONE", skype as "_SKYPE", im as "_IM", webpage as "_WEBPAGE",
             note as "_NOTE", status as "_STATUS", mainposition_id as "_MAINPOSITION_ID", path as "_PATH",
             is_admin as "_IS_ADMIN", is_missing_user as "_IS_MISSING_USER", has_password as "_HAS_PASSWORD",
             guid as "_GUID", userdir as "_USERDIR", last_login_date as "_LAST_LOGIN_DATE", sso_guid as "_SSO_GUID"
      from md_types.users order by id;
   return cr;
end $$;

create or replace function md_types.prGetSpecCharSubstitutes(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", char_code as "_CHAR_CODE", sub_string as "_SUB_STRING"
      from md_types.spec_char_substitutes order by char_code;
   return cr;
end $$;

create or replace function md_types.prGetEventHandlersList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select eh.id as "_ID_EVENT_HANDLER", eh.timeout as "_TIMEOUT", eh.status as "_STATUS", e.id as "_ID_EVENT",
             e.name as "_EVENT_NAME", coalesce(e.description, '') as "_EVENT_DESC", h.id as "_ID_HANDLER",
             h.name as "_HANDLER_NAME", h.file_name as "_FILENAME", h.modified as "_MODIFIED",
             coalesce(h.clsid, '') as "_CLSID", eh.event_order as "_EVENT_ORDER"
      from md_types.event_handlers eh
      join md_types.events e on e.id = eh.id_event
      join md_types.handlers h on h.id = eh.id_handler
      order by e.name, eh.event_order;
   return cr;
end $$;
