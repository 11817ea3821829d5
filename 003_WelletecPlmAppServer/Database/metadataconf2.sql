-- More of the administration of the metadata (ConfigServer/ConfMetaDataSystem, DbLoodsmanSession.ConfMetaDataExt.cs):
-- the rights of roles (user groups, md_types.groups) on the objects of a type in a state, on its attributes and on
-- the attributes of its links, and on the transitions between states; markers of metadata elements; the document
-- codes of types; the tools (the document types the use cases of md_integration serve); the qualifications of types;
-- whether inherited elements may be deleted. A type's rights in a state are its own or its nearest ancestor's
-- (inherited); they give the session's user at least their default level on an object and at most their maximum
-- (md_conf.fnRoleLevel, read by objectinfo.sql's dt_objects.fnAccessLevel). Booleans come as smallint (0 or 1).
create table if not exists md_types.role_type_states (
   id_type    integer not null references md_types.types (id) on delete cascade,
   id_state   integer not null references md_types.states (id) on delete cascade,
   id_group   integer not null references md_types.groups (id) on delete cascade,
   def_level  smallint not null,
   max_level  smallint not null,
   can_create smallint not null default 0,
   can_delete smallint not null default 0,
   primary key (id_type, id_state, id_group)
);
create table if not exists md_types.role_attr_access (
   id_type  integer not null references md_types.types (id) on delete cascade,
   id_state integer not null references md_types.states (id) on delete cascade,
   id_group integer not null references md_types.groups (id) on delete cascade,
   id_attr  integer not null references md_types.attributes (id) on delete cascade,
   access   smallint not null,
   primary key (id_type, id_state, id_group, id_attr)
);
-- The state is the parent object's.
create table if not exists md_types.role_link_attr_access (
   id_type_link integer not null references md_types.type_links (id) on delete cascade,
   id_state     integer not null references md_types.states (id) on delete cascade,
   id_group     integer not null references md_types.groups (id) on delete cascade,
   id_attr      integer not null references md_types.attributes (id) on delete cascade,
   access       smallint not null,
   primary key (id_type_link, id_state, id_group, id_attr)
);
create table if not exists md_types.role_transitions (
   id_group      integer not null references md_types.groups (id) on delete cascade,
   id_transition integer not null references md_types.state_transitions (id) on delete cascade,
   allowed       smallint not null,
   primary key (id_group, id_transition)
);
-- element_type: 1 attribute, 2 type, 3 link type, 4 attribute of a link between types, 5 state of a type, 6 link
-- between types, 7 attribute of a type; id_element the id of its row.
create table if not exists md_types.markers (
   id              serial primary key,
   name            text not null unique,
   marker_type     integer not null default 0,
   default_value   text,
   list_value      text,
   only_list_items smallint not null default 0,
   alias           text,
   description     text
);
create table if not exists md_types.marker_elements (
   id           serial primary key,
   id_marker    integer not null references md_types.markers (id) on delete cascade,
   element_type integer not null,
   id_element   integer not null,
   value        text,
   content      bytea,
   unique (id_marker, element_type, id_element)
);
create table if not exists md_types.doc_codes (
   id      serial primary key,
   id_type integer not null references md_types.types (id) on delete cascade,
   code    text not null,
   name    text not null,
   unique (id_type, code, name)
);
create table if not exists md_types.qualifications (
   id   serial primary key,
   name text not null unique,
   code serial
);
create table if not exists md_types.type_qualifications (
   id_type          integer not null references md_types.types (id) on delete cascade,
   id_qualification integer not null references md_types.qualifications (id) on delete cascade,
   primary key (id_type, id_qualification)
);

create or replace function md_conf.group_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer := (select id from md_types.groups where name = p_name);
begin
   if v_id is null then raise exception 'Роль [%] не найдена.', p_name; end if;
   return v_id;
end $$;

-- An attribute of the type, its own or an ancestor's.
create or replace function md_conf.type_attr_id(p_type text, p_attr text) returns integer language plpgsql stable as $$
declare v_attr integer := md_conf.attr_id(p_attr);
begin
   if not exists (select 1 from md_types.type_ancestors(md_conf.type_id(p_type)) a
                  join md_types.type_attrs x on x.id_type = a.id and x.id_attr = v_attr) then
      raise exception 'Атрибут [%] не назначен типу [%].', p_attr, p_type;
   end if;
   return v_attr;
end $$;

-- An attribute of the links between types (md_types.type_links' id).
create or replace function md_conf.type_link_attr_id(p_idTypeLink integer, p_attr text) returns integer language plpgsql stable as $$
declare v_attr integer := md_conf.attr_id(p_attr);
begin
   if not exists (select 1 from md_types.type_links tl join md_types.type_link_attrs x on x.id_parent_type = tl.id_parent_type
                  and x.id_child_type = tl.id_child_type and x.id_link_type = tl.id_link_type
                  where tl.id = p_idTypeLink and x.id_attr = v_attr) then
      raise exception 'Атрибут [%] не назначен связи типов %.', p_attr, p_idTypeLink;
   end if;
   return v_attr;
end $$;

create or replace function md_conf.transition_id(p_id integer) returns integer language plpgsql stable as $$
begin
   if not exists (select 1 from md_types.state_transitions where id = p_id) then
      raise exception 'Переход жизненного цикла % отсутствует в конфигурации.', p_id;
   end if;
   return p_id;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- The rights of roles on a type's objects by state.
-- ---------------------------------------------------------------------------------------------------------------
create or replace function md_conf.type_state_rules(p_idType integer) returns table (id_state integer, id_group integer,
   def_level smallint, max_level smallint, can_create smallint, can_delete smallint, inherited integer) language sql stable as $$
   select distinct on (r.id_state, r.id_group) r.id_state, r.id_group, r.def_level, r.max_level, r.can_create, r.can_delete,
          (a.depth > 0)::integer
   from md_types.type_ancestors(p_idType) a join md_types.role_type_states r on r.id_type = a.id
   order by r.id_state, r.id_group, a.depth
$$;

-- The level of the session's user on a version, given the level of the rights he holds on it: at least the default
-- level and at most the maximum level that his roles have on the version's type in its state, where they have any.
create or replace function md_conf.fnRoleLevel(p_inIdVersion integer, p_inLevel integer) returns integer language sql stable as $$
   select least(greatest(p_inLevel, coalesce(max(r.def_level), 0)), coalesce(max(r.max_level), 3))
   from dt_objects.versions v
   join md_types.types t on t.name = v.type_name
   join md_types.states s on s.name = v.state
   cross join lateral md_conf.type_state_rules(t.id) r
   where v.id = p_inIdVersion and r.id_state = s.id
     and r.id_group in (select gu.id_group from md_types.group_users gu
                        where gu.id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)
$$;

-- p_canDelete null: kept (none for a new right).
create or replace function md_conf.prSetRoleTypeStateAccess(p_type text, p_state text, p_role text, p_defLevel smallint,
   p_maxLevel smallint, p_canCreate smallint, p_canDelete smallint) returns void language sql as $$
   insert into md_types.role_type_states as r (id_type, id_state, id_group, def_level, max_level, can_create, can_delete)
   values (md_conf.type_id(p_type), md_conf.type_state_id(p_type, p_state), md_conf.group_id(p_role), p_defLevel, p_maxLevel,
           p_canCreate, coalesce(p_canDelete, 0))
   on conflict (id_type, id_state, id_group) do update set def_level = excluded.def_level, max_level = excluded.max_level,
      can_create = excluded.can_create, can_delete = coalesce(p_canDelete, r.can_delete)
$$;

create or replace function md_conf.prDeleteRoleTypeStateAccess(p_type text, p_state text, p_role text) returns void language plpgsql as $$
begin
   delete from md_types.role_type_states
   where id_type = md_conf.type_id(p_type) and id_state = md_conf.state_id(p_state) and id_group = md_conf.group_id(p_role);
   if not found then raise exception 'Права роли [%] на тип [%] в состоянии [%] не заданы.', p_role, p_type, p_state; end if;
end $$;

-- The role's rights on the type by state.
create or replace function md_conf.prGetRoleTypeAccess(p_role text, p_type text, cr refcursor) returns refcursor language plpgsql as $$
declare v_group integer := md_conf.group_id(p_role);
begin
   open cr for
      select s.id as "_ID", s.name as "_NAME", r.def_level as "_DEF_ACCESS", r.max_level as "_MAX_ACCESS",
             r.can_create as "_ALLOW_CREATE", r.inherited as "_INHERITED"
      from md_conf.type_state_rules(md_conf.type_id(p_type)) r join md_types.states s on s.id = r.id_state
      where r.id_group = v_group order by s.id;
   return cr;
end $$;

-- The user's rights on the type by state: the highest of his roles'.
create or replace function md_conf.prGetUserTypeAccess(p_user text, p_type text, cr refcursor) returns refcursor language plpgsql as $$
declare v_user integer := (select id from md_types.users where name = p_user);
begin
   if v_user is null then raise exception 'Пользователь [%] не найден.', p_user; end if;
   open cr for
      select s.id as "_ID", s.name as "_NAME", max(r.def_level) as "_DEF_ACCESS", max(r.max_level) as "_MAX_ACCESS",
             max(r.can_create) as "_ALLOW_CREATE", max(r.can_delete) as "_ALLOW_DELETE"
      from md_conf.type_state_rules(md_conf.type_id(p_type)) r join md_types.states s on s.id = r.id_state
      where r.id_group in (select id_group from md_types.group_users where id_user = v_user)
      group by s.id, s.name order by s.id;
   return cr;
end $$;

-- The rights of the roles that have any on the type in the state.
create or replace function md_conf.prGetTypeStateACL(p_type text, p_state text, cr refcursor) returns refcursor language plpgsql as $$
declare v_state integer := md_conf.state_id(p_state);
begin
   open cr for
      select g.id as "_ID", g.name as "_NAME", g.is_admin::integer::smallint as "_IS_ADMIN", r.def_level as "_DEF_ACCESS",
             r.max_level as "_MAX_ACCESS", r.can_create as "_ALLOW_CREATE", r.inherited as "_INHERITED", r.can_delete::integer as "_ALLOW_DELETE"
      from md_conf.type_state_rules(md_conf.type_id(p_type)) r join md_types.groups g on g.id = r.id_group
      where r.id_state = v_state order by g.id;
   return cr;
end $$;

create or replace function md_conf.prSetRoleTypeStateAttrAccess(p_type text, p_state text, p_role text, p_attr text, p_access smallint)
returns void language sql as $$
   insert into md_types.role_attr_access (id_type, id_state, id_group, id_attr, access)
   values (md_conf.type_id(p_type), md_conf.type_state_id(p_type, p_state), md_conf.group_id(p_role), md_conf.type_attr_id(p_type, p_attr), p_access)
   on conflict (id_type, id_state, id_group, id_attr) do update set access = excluded.access
$$;

create or replace function md_conf.prDeleteRoleTypeStateAttrAccess(p_type text, p_state text, p_role text, p_attr text) returns void
language plpgsql as $$
begin
   delete from md_types.role_attr_access where id_type = md_conf.type_id(p_type) and id_state = md_conf.state_id(p_state)
      and id_group = md_conf.group_id(p_role) and id_attr = md_conf.attr_id(p_attr);
   if not found then raise exception 'Права роли [%] на атрибут [%] типа [%] в состоянии [%] не заданы.', p_role, p_attr, p_type, p_state; end if;
end $$;

create or replace function md_conf.prSetRoleTypeStateLinkAttrAccess(p_parent text, p_child text, p_link text, p_state text, p_role text,
   p_attr text, p_access smallint) returns void language plpgsql as $$
declare v_typeLink integer := md_conf.type_link_id(p_parent, p_child, p_link);
begin
   insert into md_types.role_link_attr_access (id_type_link, id_state, id_group, id_attr, access)
   values (v_typeLink, md_conf.type_state_id(p_parent, p_state), md_conf.group_id(p_role), md_conf.type_link_attr_id(v_typeLink, p_attr), p_access)
   on conflict (id_type_link, id_state, id_group, id_attr) do update set access = excluded.access;
end $$;

create or replace function md_conf.prDeleteRoleTypeStateLinkAttrAccess(p_parent text, p_child text, p_link text, p_state text,
   p_role text, p_attr text) returns void language plpgsql as $$
begin
   delete from md_types.role_link_attr_access where id_type_link = md_conf.type_link_id(p_parent, p_child, p_link)
      and id_state = md_conf.state_id(p_state) and id_group = md_conf.group_id(p_role) and id_attr = md_conf.attr_id(p_attr);
   if not found then raise exception 'Права роли [%] на атрибут [%] связи [%] в состоянии [%] не заданы.', p_role, p_attr, p_link, p_state; end if;
end $$;

-- The rights of roles on the attributes of the type (_LINK_ID null) and on those of its links (the link type, the child type).
create or replace function md_conf.prGetRoleTypeStateRights(p_type text, cr refcursor) returns refcursor language plpgsql as $$
declare v_type integer := md_conf.type_id(p_type);
begin
   open cr for
      select g.id as "_ROLE_ID", g.name as "_ROLE_NAME", v_type as "_TYPE_ID", p_type as "_TYPE_NAME", s.id as "_STATE_ID", s.name as "_STATE_NAME",
             a.id as "_ATTR_ID", a.name as "_ATTR_NAME", a.attr_type::integer as "_ATTR_TYPE", x.access as "_ATTR_ACCESS",
             l.id as "_LINK_ID", l.name as "_LINK_NAME", c.id as "_CHILD_ID", c.name as "_CHILD_NAME"
      from (select id_type_link, id_state, id_group, id_attr, access from md_types.role_link_attr_access
            union all
            select null, id_state, id_group, id_attr, access from md_types.role_attr_access where id_type = v_type) x
      join md_types.groups g on g.id = x.id_group
      join md_types.states s on s.id = x.id_state
      join md_types.attributes a on a.id = x.id_attr
      left join md_types.type_links tl on tl.id = x.id_type_link
      left join md_types.link_types l on l.id = tl.id_link_type
      left join md_types.types c on c.id = tl.id_child_type
      where x.id_type_link is null or tl.id_parent_type = v_type
      order by g.id, s.id, l.id nulls first, c.id, a.id;
   return cr;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- The rights of roles on the transitions between states: allowed (1) or refused (0).
-- ---------------------------------------------------------------------------------------------------------------
create or replace function md_conf.prSetRightsOnStateTransition(p_role text, p_idTransition integer, p_allow integer) returns void
language sql as $$
   insert into md_types.role_transitions (id_group, id_transition, allowed)
   values (md_conf.group_id(p_role), md_conf.transition_id(p_idTransition), p_allow)
   on conflict (id_group, id_transition) do update set allowed = excluded.allowed
$$;

create or replace function md_conf.prGetRightsOnStateTransition(p_role text, cr refcursor) returns refcursor language plpgsql as $$
declare v_group integer := md_conf.group_id(p_role);
begin
   open cr for select id_transition as "_ID_TRANSITION", allowed::integer as "_ALLOWED"
               from md_types.role_transitions where id_group = v_group order by id_transition;
   return cr;
end $$;

-- The roles allowed the transition.
create or replace function md_conf.prGetStateTransitionRoles(p_idTransition integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select g.id as "_ID_ROLE", g.name as "_ROLENAME"
               from md_types.role_transitions x join md_types.groups g on g.id = x.id_group
               where x.id_transition = p_idTransition and x.allowed <> 0 order by g.id;
   return cr;
end $$;

-- The destination role takes the source role's right on each transition the source role has one on.
create or replace function md_conf.prCopyRoleStateTransitionsRights(p_idSource integer, p_idDestination integer) returns void
language plpgsql as $$
begin
   if not exists (select 1 from md_types.groups where id = p_idSource) or not exists (select 1 from md_types.groups where id = p_idDestination) then
      raise exception 'Роль с идентификатором % или % не найдена.', p_idSource, p_idDestination;
   end if;
   insert into md_types.role_transitions (id_group, id_transition, allowed)
   select p_idDestination, id_transition, allowed from md_types.role_transitions where id_group = p_idSource
   on conflict (id_group, id_transition) do update set allowed = excluded.allowed;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- Markers.
-- ---------------------------------------------------------------------------------------------------------------
create or replace function md_conf.marker_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer := (select id from md_types.markers where name = p_name);
begin
   if v_id is null then raise exception 'Маркер [%] не найден.', p_name; end if;
   return v_id;
end $$;

create or replace function md_conf.prNewMarker(p_name text, p_type integer, p_default text, p_list text, p_onlyListItems smallint,
   p_alias text, p_description text, out p_result integer) language sql as $$
   insert into md_types.markers (name, marker_type, default_value, list_value, only_list_items, alias, description)
   values (p_name, p_type, p_default, p_list, p_onlyListItems, p_alias, p_description) returning id
$$;

create or replace function md_conf.prUpdateMarker(p_name text, p_newName text, p_default text, p_list text, p_onlyListItems smallint,
   p_alias text, p_description text) returns void language sql as $$
   update md_types.markers set name = coalesce(nullif(p_newName, ''), p_name), default_value = p_default, list_value = p_list,
      only_list_items = p_onlyListItems, alias = p_alias, description = p_description
   where id = md_conf.marker_id(p_name)
$$;

create or replace function md_conf.prDelMarker(p_name text) returns void language sql as $$
   delete from md_types.markers where id = md_conf.marker_id(p_name)
$$;

create or replace function md_conf.prGetMarkers(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", marker_type as "_MARKERTYPE", default_value as "_DEFAULT", list_value as "_LIST",
                      only_list_items as "_ONLYLISTITEMS", alias as "_ALIAS", description as "_DESCRIPTION"
               from md_types.markers order by id;
   return cr;
end $$;

create or replace function md_conf.prAddMarkerForElement(p_marker text, p_idElement integer, p_elementType integer, p_value text,
   p_content bytea, out p_result integer) language plpgsql as $$
declare v_marker integer := md_conf.marker_id(p_marker);
begin
   if not (case p_elementType
             when 1 then exists (select 1 from md_types.attributes where id = p_idElement)
             when 2 then exists (select 1 from md_types.types where id = p_idElement)
             when 3 then exists (select 1 from md_types.link_types where id = p_idElement)
             when 4 then exists (select 1 from md_types.type_link_attrs where id = p_idElement)
             when 5 then exists (select 1 from md_types.type_states where id = p_idElement)
             when 6 then exists (select 1 from md_types.type_links where id = p_idElement)
             when 7 then exists (select 1 from md_types.type_attrs where id = p_idElement)
             else false end) then
      raise exception 'Элемент метаданных % (вид %) не найден.', p_idElement, p_elementType;
   end if;
   insert into md_types.marker_elements (id_marker, element_type, id_element, value, content)
   values (v_marker, p_elementType, p_idElement, p_value, p_content) returning id into p_result;
end $$;

create or replace function md_conf.prUpdMarkerForElement(p_id integer, p_elementType integer, p_value text, p_content bytea,
   p_delete smallint) returns void language plpgsql as $$
begin
   if p_delete <> 0 then
      delete from md_types.marker_elements where id = p_id and element_type = p_elementType;
   else
      update md_types.marker_elements set value = p_value, content = p_content where id = p_id and element_type = p_elementType;
   end if;
   if not found then raise exception 'Маркер элемента метаданных % (вид %) не найден.', p_id, p_elementType; end if;
end $$;

-- The elements of one kind that have the marker, each kind with its own columns.
create or replace function md_conf.marked(p_marker text, p_elementType integer) returns table (id integer, id_marker integer,
   marker_type integer, id_element integer, value text) language sql stable as $$
   select x.id, m.id, m.marker_type, x.id_element, x.value
   from md_types.marker_elements x join md_types.markers m on m.id = x.id_marker
   where m.id = md_conf.marker_id(p_marker) and x.element_type = p_elementType
$$;

create or replace function md_conf.prGetMarkerElements(p_marker text, p_elementType integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   if p_elementType = 1 then
      open cr for select x.id_marker as "_MARKERID", x.marker_type as "_MARKERTYPE", a.id as "_ATTRIBUTEID", a.name as "_ATTRIBUTENAME",
                         x.value as "_MARKERVALUE", x.id as "_ID"
                  from md_conf.marked(p_marker, 1) x join md_types.attributes a on a.id = x.id_element order by x.id;
   elsif p_elementType = 2 then
      open cr for select x.id_marker as "_MARKERID", x.marker_type as "_MARKERTYPE", t.id as "_TYPEID", t.name as "_TYPENAME",
                         t.is_document <> 0 as "_ISDOCUMENT", x.value as "_MARKERVALUE", x.id as "_ID"
                  from md_conf.marked(p_marker, 2) x join md_types.types t on t.id = x.id_element order by x.id;
   elsif p_elementType = 3 then
      open cr for select x.id_marker as "_MARKERID", x.marker_type as "_MARKERTYPE", l.id as "_LINKTYPEID", l.name as "_LINKTYPENAME",
                         l.inverse_name as "_LINKTYPEINVERSENAME", x.value as "_MARKERVALUE", x.id as "_ID"
                  from md_conf.marked(p_marker, 3) x join md_types.link_types l on l.id = x.id_element order by x.id;
   elsif p_elementType = 4 then
      open cr for select x.id_marker as "_MARKERID", x.marker_type as "_MARKERTYPE", y.id as "_TYPESANDLINKATTRID", p.name as "_PARENTTYPENAME",
                         p.is_document <> 0 as "_ISPARENTDOCUMENT", c.name as "_CHILDTYPENAME", a.name as "_ATTRIBUTENAME",
                         l.name as "_LINKTYPENAME", x.value as "_MARKERVALUE", x.id as "_ID"
                  from md_conf.marked(p_marker, 4) x join md_types.type_link_attrs y on y.id = x.id_element
                  join md_types.types p on p.id = y.id_parent_type join md_types.types c on c.id = y.id_child_type
                  join md_types.attributes a on a.id = y.id_attr join md_types.link_types l on l.id = y.id_link_type order by x.id;
   elsif p_elementType = 5 then
      open cr for select x.id_marker as "_MARKERID", x.marker_type as "_MARKERTYPE", y.id as "_TYPESTATEID", t.name as "_TYPENAME",
                         t.is_document <> 0 as "_ISDOCUMENT", s.name as "_STATENAME", x.value as "_MARKERVALUE", x.id as "_ID"
                  from md_conf.marked(p_marker, 5) x join md_types.type_states y on y.id = x.id_element
                  join md_types.types t on t.id = y.id_type join md_types.states s on s.id = y.id_state order by x.id;
   elsif p_elementType = 6 then
      open cr for select x.id_marker as "_MARKERID", x.marker_type as "_MARKERTYPE", y.id as "_TYPESTYPESID", p.name as "_PARENTTYPENAME",
                         p.is_document <> 0 as "_ISPARENTDOCUMENT", c.name as "_CHILDTYPENAME", l.name as "_LINKTYPENAME",
                         x.value as "_MARKERVALUE", x.id as "_ID"
                  from md_conf.marked(p_marker, 6) x join md_types.type_links y on y.id = x.id_element
                  join md_types.types p on p.id = y.id_parent_type join md_types.types c on c.id = y.id_child_type
                  join md_types.link_types l on l.id = y.id_link_type order by x.id;
   else
      open cr for select x.id_marker as "_MARKERID", x.marker_type as "_MARKERTYPE", y.id as "_TYPESATTRID", t.name as "_TYPENAME",
                         t.is_document <> 0 as "_ISDOCUMENT", a.name as "_ATTRNAME", x.value as "_MARKERVALUE", x.id as "_ID"
                  from md_conf.marked(p_marker, p_elementType) x join md_types.type_attrs y on y.id = x.id_element and p_elementType = 7
                  join md_types.types t on t.id = y.id_type join md_types.attributes a on a.id = y.id_attr order by x.id;
   end if;
   return cr;
end $$;

create or replace function md_conf.prGetElementMarkers(p_idElement integer, p_elementType integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for select m.id as "_MARKERID", m.marker_type as "_MARKERTYPE", m.name as "_MARKERNAME", x.value as "_MARKERVALUE", x.id as "_ID"
               from md_types.marker_elements x join md_types.markers m on m.id = x.id_marker
               where x.id_element = p_idElement and x.element_type = p_elementType order by x.id;
   return cr;
end $$;

create or replace function md_conf.prGetMarkerContent(p_id integer, p_elementType integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for select content as "_MARKERCONTENT", id as "_ID" from md_types.marker_elements where id = p_id and element_type = p_elementType;
   return cr;
end $$;

-- ---------------------------------------------------------------------------------------------------------------
-- Document codes, tools, qualifications, the deletion of inherited elements.
-- ---------------------------------------------------------------------------------------------------------------
-- p_mode 0 adds the code, 1 changes it to p_newCode and p_newName, 2 deletes it.
create or replace function md_conf.prSetDocCode(p_type text, p_code text, p_name text, p_newCode text, p_newName text, p_mode integer)
returns void language plpgsql as $$
declare v_type integer := md_conf.type_id(p_type);
begin
   if p_mode = 0 then
      insert into md_types.doc_codes (id_type, code, name) values (v_type, p_code, p_name);
      return;
   elsif p_mode = 1 then
      update md_types.doc_codes set code = p_newCode, name = p_newName where id_type = v_type and code = p_code and name = p_name;
   else
      delete from md_types.doc_codes where id_type = v_type and code = p_code and name = p_name;
   end if;
   if not found then raise exception 'Типовое обозначение [%] [%] типа [%] не найдено.', p_code, p_name, p_type; end if;
end $$;

create or replace function md_conf.prGetDocCodes(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select d.code as "_CODE", d.name as "_NAME", t.name as "_TYPE"
               from md_types.doc_codes d join md_types.types t on t.id = d.id_type where d.id_type = p_idType order by d.id;
   return cr;
end $$;

create or replace function md_conf.prGetTools(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select distinct d.id as "_ID_DOCUMENT", d.name as "_DOCUMENT"
               from md_integration.use_cases u join md_types.types d on d.id = u.id_document order by d.id;
   return cr;
end $$;

-- The document types the use cases give under the type, with their extensions.
create or replace function md_conf.prGetTypeTools(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select d.name as "_TOOLNAME", coalesce(u.extension, '') as "_EXTENSION"
               from md_integration.use_cases u join md_types.types d on d.id = u.id_document where u.id_parent = p_idType order by u.id;
   return cr;
end $$;

-- A qualification is made by its first use; p_delete 1 takes it from the type.
create or replace function md_conf.prSetTypeQualification(p_type text, p_name text, p_delete smallint) returns void language plpgsql as $$
declare v_type integer := md_conf.type_id(p_type);
begin
   if p_delete <> 0 then
      delete from md_types.type_qualifications
      where id_type = v_type and id_qualification = (select id from md_types.qualifications where name = p_name);
      if not found then raise exception 'Требование [%] не назначено типу [%].', p_name, p_type; end if;
   else
      insert into md_types.qualifications (name) values (p_name) on conflict (name) do nothing;
      insert into md_types.type_qualifications (id_type, id_qualification)
      select v_type, id from md_types.qualifications where name = p_name on conflict do nothing;
   end if;
end $$;

create or replace function md_conf.prGetTypeQualifications(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_ID", t.name as "_NAME", q.id as "_QUALIFICATION_ID", q.name as "_QUALIFICATION_NAME", q.code as "_QUALIFICATION_CODE"
               from md_types.type_qualifications x join md_types.types t on t.id = x.id_type
               join md_types.qualifications q on q.id = x.id_qualification order by t.id, q.id;
   return cr;
end $$;

-- A common database property (group 0) that GetDBPropertiesEx reads.
create or replace function md_conf.prAllowDeleteInheritedElements(p_allow smallint) returns void language sql as $$
   insert into md_types.db_properties (group_id, name, value) values (0, 'AllowDeleteInheritedElements', p_allow::text)
   on conflict (group_id, name) do update set value = excluded.value
$$;
