-- Configuration services (DbLoodsmanSession.ConfigServer.cs): notification settings, task attributes,
-- view parameters, event handlers (tables in metadata.sql) and client event handlers. The session's
-- user is dt_id.lv_current_uid. Booleans come as smallint (0 or 1), as DbSession sends them.
create schema if not exists md_notify;
create schema if not exists md_tasks;
create schema if not exists md_viewparams;
create schema if not exists md_clientevents;

-- User groups and their members.
create table if not exists md_types.groups (
   id       serial primary key,
   name     text not null unique,
   is_admin boolean not null default false
);
create table if not exists md_types.group_users (
   id_group integer not null references md_types.groups (id) on delete cascade,
   id_user  integer not null references md_types.users (id) on delete cascade,
   primary key (id_group, id_user)
);

-- Notification settings: per event code, which participants are notified; a user may be excluded.
create table if not exists md_notify.settings (
   code       integer primary key,
   initiator  boolean not null default false,
   executor   boolean not null default false,
   subscriber boolean not null default false,
   checker    boolean not null default false
);
create table if not exists md_notify.ignore_users (
   code       integer not null,
   id_user    integer not null,
   initiator  boolean not null default false,
   executor   boolean not null default false,
   subscriber boolean not null default false,
   checker    boolean not null default false,
   primary key (code, id_user)
);

create or replace function md_notify.prGetNotifySettings(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select code as "_CODE", initiator as "_INITIATOR", executor as "_EXECUTOR", subscriber as "_SUBSCRIBER",
      checker as "_CHECKER" from md_notify.settings order by code;
   return cr;
end $$;

create or replace function md_notify.prSetNotifySettings(p_code integer, p_initiator integer, p_executor integer,
   p_subscriber integer, p_checker integer) returns void language sql as $$
   insert into md_notify.settings values (p_code, p_initiator <> 0, p_executor <> 0, p_subscriber <> 0, p_checker <> 0)
   on conflict (code) do update set initiator = excluded.initiator, executor = excluded.executor,
      subscriber = excluded.subscriber, checker = excluded.checker
$$;

create or replace function md_notify.prSetIgnoreNotifyUser(p_code integer, p_userId integer, p_initiator integer,
   p_executor integer, p_subscriber integer, p_checker integer) returns void language sql as $$
   insert into md_notify.ignore_users values (p_code, p_userId, p_initiator <> 0, p_executor <> 0, p_subscriber <> 0, p_checker <> 0)
   on conflict (code, id_user) do update set initiator = excluded.initiator, executor = excluded.executor,
      subscriber = excluded.subscriber, checker = excluded.checker
$$;

create or replace function md_notify.prDelIgnoreNotifyUser(p_code integer, p_userId integer) returns void language sql as $$
   delete from md_notify.ignore_users where code = p_code and id_user = p_userId
$$;

create or replace function md_notify.prGetIgnoreNotifyUsers(p_code integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id_user as "_ID", u.name as "_NAME", u.fullname as "_FULLNAME", u.status as "_STATUS", i.initiator as "_INITIATOR",
      i.executor as "_EXECUTOR", i.subscriber as "_SUBSCRIBER", i.checker as "_CHECKER"
   from md_notify.ignore_users i left join md_types.users u on u.id = i.id_user
   where i.code = p_code order by u.name;
   return cr;
end $$;

-- Task attributes; used_for says what tasks or plans an attribute is used for (0: not used).
create table if not exists md_tasks.attributes (
   id              serial primary key,
   name            text not null unique,
   attr_type       integer not null,
   list            text,
   only_list_items boolean not null default false,
   used_for        integer not null default 0
);

create or replace function md_tasks.prNewTaskAttribute(p_name text, p_attrType integer, p_list text,
   p_onlyListItems smallint, out p_result integer) language sql as $$
   insert into md_tasks.attributes (name, attr_type, list, only_list_items) values (p_name, p_attrType, p_list, p_onlyListItems <> 0)
   returning id
$$;

create or replace function md_tasks.prUpdateTaskAttribute(p_id integer, p_name text, p_attrType integer, p_list text,
   p_onlyListItems smallint) returns void language sql as $$
   update md_tasks.attributes set name = p_name, attr_type = p_attrType, list = p_list, only_list_items = p_onlyListItems <> 0
   where id = p_id
$$;

create or replace function md_tasks.prSetTaskAttributeUsed(p_id integer, p_usedFor integer) returns void language sql as $$
   update md_tasks.attributes set used_for = p_usedFor where id = p_id
$$;

create or replace function md_tasks.prDeleteTaskAttribute(p_id integer) returns void language sql as $$
   delete from md_tasks.attributes where id = p_id
$$;

create or replace function md_tasks.prGetTaskAttributes(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", attr_type as "_ATTRTYPE", coalesce(list, '') as "_LIST",
      only_list_items::integer as "_ONLYLISTITEMS" from md_tasks.attributes order by name;
   return cr;
end $$;

-- The attributes used for the given kinds (a bit mask).
create or replace function md_tasks.prGetTaskPlanAttributes(p_usedFor integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", attr_type as "_ATTRTYPE", coalesce(list, '') as "_LIST",
      only_list_items::integer as "_ONLYLISTITEMS", used_for as "_USEDFOR"
   from md_tasks.attributes where used_for & p_usedFor <> 0 order by name;
   return cr;
end $$;

-- View parameters: named bodies, bound to types; a binding may be limited to user groups.
create table if not exists md_viewparams.params (
   id   serial primary key,
   name text not null unique,
   body text not null default ''
);
create table if not exists md_viewparams.type_params (
   id        serial primary key,
   id_type   integer not null references md_types.types (id) on delete cascade,
   id_params integer not null references md_viewparams.params (id) on delete cascade,
   unique (id_type, id_params)
);
create table if not exists md_viewparams.type_params_access (
   id_type_params integer not null references md_viewparams.type_params (id) on delete cascade,
   id_group       integer not null references md_types.groups (id) on delete cascade,
   primary key (id_type_params, id_group)
);

create or replace function md_viewparams.type_params_id(p_typeName text, p_paramsName text) returns integer language sql stable as $$
   select tp.id from md_viewparams.type_params tp
   join md_types.types t on t.id = tp.id_type join md_viewparams.params p on p.id = tp.id_params
   where t.name = p_typeName and p.name = p_paramsName
$$;

create or replace function md_viewparams.prGetAllViewParams(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME" from md_viewparams.params order by name;
   return cr;
end $$;

create or replace function md_viewparams.prGetViewParams(p_name text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", body as "_BODY" from md_viewparams.params where name = p_name;
   return cr;
end $$;

create or replace function md_viewparams.prNewViewParams(p_name text, p_body text, out p_result integer) language sql as $$
   insert into md_viewparams.params (name, body) values (p_name, coalesce(p_body, '')) returning id
$$;

create or replace function md_viewparams.prDelViewParams(p_name text) returns void language sql as $$
   delete from md_viewparams.params where name = p_name
$$;

create or replace function md_viewparams.prRenameViewParams(p_name text, p_newName text) returns void language sql as $$
   update md_viewparams.params set name = p_newName where name = p_name
$$;

create or replace function md_viewparams.prSetViewParamsBody(p_name text, p_newBody text) returns void language sql as $$
   update md_viewparams.params set body = coalesce(p_newBody, '') where name = p_name
$$;

-- A binding with no group limit is open to everyone, else to the members of its groups.
create or replace function md_viewparams.user_access(p_idTypeParams integer) returns boolean language sql stable as $$
   select not exists (select 1 from md_viewparams.type_params_access a where a.id_type_params = p_idTypeParams)
      or exists (select 1 from md_viewparams.type_params_access a join md_types.group_users gu on gu.id_group = a.id_group
                 where a.id_type_params = p_idTypeParams
                   and gu.id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)
$$;

-- The parameters bound to a type; _USER_ACCESS: whether the session's user may use them.
create or replace function md_viewparams.prGetTypeViewParams(p_typeName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select p.id as "_ID", p.name as "_NAME",
      md_viewparams.user_access(tp.id) as "_USER_ACCESS"
   from md_viewparams.type_params tp
   join md_types.types t on t.id = tp.id_type join md_viewparams.params p on p.id = tp.id_params
   where t.name = p_typeName order by p.name;
   return cr;
end $$;

-- The same for several types (ids separated by commas), with the type of each row.
create or replace function md_viewparams.prGetTypesViewParams(p_typeIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select p.id as "_ID", p.name as "_NAME",
      md_viewparams.user_access(tp.id) as "_USER_ACCESS",
      tp.id_type as "_ID_TYPE"
   from md_viewparams.type_params tp join md_viewparams.params p on p.id = tp.id_params
   where tp.id_type = any (string_to_array(replace(p_typeIds, ' ', ''), ',')::integer[])
   order by tp.id_type, p.name;
   return cr;
end $$;

create or replace function md_viewparams.prGetViewParamsTypes(p_paramsName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_ID", t.name as "_NAME"
   from md_viewparams.type_params tp
   join md_types.types t on t.id = tp.id_type join md_viewparams.params p on p.id = tp.id_params
   where p.name = p_paramsName order by t.name;
   return cr;
end $$;

create or replace function md_viewparams.prAddTypeViewParams(p_typeName text, p_paramsName text, out p_result integer) language sql as $$
   insert into md_viewparams.type_params (id_type, id_params)
   select t.id, p.id from md_types.types t, md_viewparams.params p where t.name = p_typeName and p.name = p_paramsName
   returning id
$$;

create or replace function md_viewparams.prDelTypeViewParams(p_typeName text, p_paramsName text) returns void language sql as $$
   delete from md_viewparams.type_params where id = md_viewparams.type_params_id(p_typeName, p_paramsName)
$$;

-- The groups a binding is open to.
create or replace function md_viewparams.prGetTypeViewParamsGroups(p_typeName text, p_paramsName text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select g.id as "_ID", g.name as "_NAME", g.is_admin as "_IS_ADMIN"
   from md_viewparams.type_params_access a join md_types.groups g on g.id = a.id_group
   where a.id_type_params = md_viewparams.type_params_id(p_typeName, p_paramsName) order by g.name;
   return cr;
end $$;

create or replace function md_viewparams.prSetTypeViewParamsAccess(p_typeName text, p_paramsName text, p_groupName text,
   p_isAccessible smallint) returns void language plpgsql as $$
declare v_binding integer := md_viewparams.type_params_id(p_typeName, p_paramsName);
        v_group integer := (select id from md_types.groups where name = p_groupName);
begin
   if p_isAccessible <> 0 then
      insert into md_viewparams.type_params_access values (v_binding, v_group) on conflict do nothing;
   else
      delete from md_viewparams.type_params_access where id_type_params = v_binding and id_group = v_group;
   end if;
end $$;

-- Event handlers (tables in metadata.sql).
create or replace function md_types.prDeleteEventHandler(p_ehId integer) returns void language sql as $$
   delete from md_types.event_handlers where id = p_ehId
$$;

create or replace function md_types.prDeleteHandler(p_handlerId integer) returns void language sql as $$
   delete from md_types.event_handlers where id_handler = p_handlerId;
   delete from md_types.handlers where id = p_handlerId
$$;

-- Every event with its handlers (an event without handlers gives one row with null handler columns).
create or replace function md_types.prGetEventHandlersListAll(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select eh.id as "_ID_EVENT_HANDLER", eh.timeout as "_TIMEOUT", eh.status as "_STATUS", e.id as "_ID_EVENT",
      e.name as "_EVENT_NAME", coalesce(e.description, '') as "_EVENT_DESC", h.id as "_ID_HANDLER", h.name as "_HANDLER_NAME",
      h.file_name as "_FILENAME", h.modified as "_MODIFIED", h.clsid as "_CLSID", eh.event_order as "_EVENT_ORDER"
   from md_types.events e
   left join md_types.event_handlers eh on eh.id_event = e.id
   left join md_types.handlers h on h.id = eh.id_handler
   order by e.name, eh.event_order;
   return cr;
end $$;

create or replace function md_types.prGetEventsList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID_EVENT", name as "_EVENT_NAME", coalesce(description, '') as "_EVENT_DESC",
      row_number() over (order by id)::integer as "_EVENT_ORDER" from md_types.events order by id;
   return cr;
end $$;

create or replace function md_types.prGetHandlerContent(p_handlerId integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select content as "_CONTENT" from md_types.handlers where id = p_handlerId;
   return cr;
end $$;

create or replace function md_types.prGetHandlersList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID_HANDLER", name as "_HANDLER_NAME", file_name as "_FILENAME", modified as "_MODIFIED",
      coalesce(clsid, '') as "_CLSID" from md_types.handlers order by name;
   return cr;
end $$;

-- A new binding goes last among the handlers of its event.
create or replace function md_types.prNewEventHandler(p_eventId integer, p_handlerId integer, p_timeOut integer,
   p_status smallint, out p_result integer) language sql as $$
   insert into md_types.event_handlers (id_event, id_handler, timeout, status, event_order)
   values (p_eventId, p_handlerId, p_timeOut, p_status,
      (select coalesce(max(event_order), 0) + 1 from md_types.event_handlers where id_event = p_eventId))
   returning id
$$;

create or replace function md_types.prNewHandler(p_handlerName text, p_fileName text, p_lastModified timestamp,
   p_clsid text, p_content bytea, out p_result integer) language sql as $$
   insert into md_types.handlers (name, file_name, modified, clsid, content)
   values (p_handlerName, p_fileName, p_lastModified, p_clsid, p_content) returning id
$$;

create or replace function md_types.prUpdateEventHandler(p_ehId integer, p_eventId integer, p_handlerId integer,
   p_timeOut integer, p_status smallint) returns void language sql as $$
   update md_types.event_handlers set id_event = p_eventId, id_handler = p_handlerId, timeout = p_timeOut, status = p_status
   where id = p_ehId
$$;

create or replace function md_types.prUpdateHandler(p_handlerId integer, p_handlerName text, p_fileName text,
   p_lastModified timestamp, p_clsid text, p_content bytea) returns void language sql as $$
   update md_types.handlers set name = p_handlerName, file_name = p_fileName, modified = p_lastModified, clsid = p_clsid,
      content = p_content where id = p_handlerId
$$;

create or replace function md_types.prUpdateHandlerName(p_handlerId integer, p_handlerName text) returns void language sql as $$
   update md_types.handlers set name = p_handlerName where id = p_handlerId
$$;

-- Client event handlers: scripts run by the client on events of objects of a type, in named slots.
create table if not exists md_clientevents.handlers (
   id       serial primary key,
   name     text not null unique,
   type     integer not null,
   body     bytea,
   modified timestamp not null default localtimestamp
);
create table if not exists md_clientevents.events (
   id          serial primary key,
   name        text not null unique,
   description text,
   event_index integer not null default 0
);
create table if not exists md_clientevents.slots (
   id          serial primary key,
   id_event    integer not null references md_clientevents.events (id),
   name        text not null,
   description text,
   slot_index  integer not null default 0,
   unique (id_event, name)
);
create table if not exists md_clientevents.type_handlers (
   id_type    integer not null references md_types.types (id) on delete cascade,
   id_slot    integer not null references md_clientevents.slots (id),
   id_handler integer not null references md_clientevents.handlers (id),
   primary key (id_type, id_slot)
);

create or replace function md_clientevents.prCreateClientEventHandler(p_name text, p_type integer, p_body bytea,
   out p_result integer) language sql as $$
   insert into md_clientevents.handlers (name, type, body) values (p_name, p_type, p_body) returning id
$$;

create or replace function md_clientevents.prRenameClientEventHandler(p_handlerId integer, p_newName text) returns void language sql as $$
   update md_clientevents.handlers set name = p_newName, modified = localtimestamp where id = p_handlerId
$$;

create or replace function md_clientevents.prUpdateClientEventHandler(p_handlerId integer, p_newBody bytea) returns void language sql as $$
   update md_clientevents.handlers set body = p_newBody, modified = localtimestamp where id = p_handlerId
$$;

create or replace function md_clientevents.prDeleteClientEventHandler(p_handlerId integer) returns void language sql as $$
   delete from md_clientevents.type_handlers where id_handler = p_handlerId;
   delete from md_clientevents.handlers where id = p_handlerId
$$;

create or replace function md_clientevents.prGetClientEventHandler(p_handlerId integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", type as "_TYPE", body as "_BODY", modified as "_MODIFIED"
   from md_clientevents.handlers where id = p_handlerId;
   return cr;
end $$;

create or replace function md_clientevents.prGetAllClientEventHandlers(p_includeBody smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   if p_includeBody <> 0 then
      open cr for select id as "_ID", name as "_NAME", type as "_TYPE", body as "_BODY", modified as "_MODIFIED"
      from md_clientevents.handlers order by name;
   else
      open cr for select id as "_ID", name as "_NAME", type as "_TYPE", modified as "_MODIFIED"
      from md_clientevents.handlers order by name;
   end if;
   return cr;
end $$;

create or replace function md_clientevents.slot_id(p_eventName text, p_slotName text) returns integer language sql stable as $$
   select s.id from md_clientevents.slots s join md_clientevents.events e on e.id = s.id_event
   where e.name = p_eventName and s.name = p_slotName
$$;

create or replace function md_clientevents.prSetTypeClientEventHandler(p_typeName text, p_eventName text, p_slotName text,
   p_handlerId integer) returns void language sql as $$
   insert into md_clientevents.type_handlers
   select t.id, md_clientevents.slot_id(p_eventName, p_slotName), p_handlerId from md_types.types t where t.name = p_typeName
   on conflict (id_type, id_slot) do update set id_handler = excluded.id_handler
$$;

create or replace function md_clientevents.prDeleteTypeClientEventHandler(p_typeName text, p_eventName text, p_slotName text)
returns void language sql as $$
   delete from md_clientevents.type_handlers th using md_types.types t
   where t.id = th.id_type and t.name = p_typeName and th.id_slot = md_clientevents.slot_id(p_eventName, p_slotName)
$$;

create or replace view md_clientevents.type_handler_rows as
   select t.name as "_TYPE_NAME", t.is_document::integer as "_IS_DOCUMENT", e.name as "_EVENT_NAME",
      coalesce(e.description, '') as "_EVENT_DESC", e.event_index as "_EVENT_INDEX", s.name as "_SLOT_NAME",
      coalesce(s.description, '') as "_SLOT_DESC", s.slot_index as "_SLOT_INDEX", h.id as "_HANDLER_ID",
      h.name as "_HANDLER_NAME", h.type as "_HANDLER_TYPE", h.modified as "_HANDLER_MODIFIED"
   from md_clientevents.type_handlers th
   join md_types.types t on t.id = th.id_type
   join md_clientevents.slots s on s.id = th.id_slot
   join md_clientevents.events e on e.id = s.id_event
   join md_clientevents.handlers h on h.id = th.id_handler;

create or replace function md_clientevents.prGetClientEventHandlerTypes(p_handlerId integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from md_clientevents.type_handler_rows where "_HANDLER_ID" = p_handlerId
   order by "_TYPE_NAME", "_EVENT_INDEX", "_SLOT_INDEX";
   return cr;
end $$;

create or replace function md_clientevents.prGetTypeClientEvents(p_typeName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from md_clientevents.type_handler_rows where "_TYPE_NAME" = p_typeName
   order by "_EVENT_INDEX", "_SLOT_INDEX";
   return cr;
end $$;

create or replace function md_clientevents.prGetAllTypeClientEventHandlers(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from md_clientevents.type_handler_rows order by "_TYPE_NAME", "_EVENT_INDEX", "_SLOT_INDEX";
   return cr;
end $$;
