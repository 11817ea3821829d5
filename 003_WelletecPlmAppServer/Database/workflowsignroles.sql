-- The sign roles as the administration of the metadata keeps them (ConfigServer/ConfMetaDataSystem,
-- DbLoodsmanSession.ConfMetaDataExt.cs) on workflow.sql's md_types.sign_roles: their icons, the roles (user groups) whose
-- users sign in them, the sign roles a transition between states requires and those a type's state allows (when the
-- state's allowed_sign_roles is 2; 1 allows none, 0 all). The digital signature (signatures.sql) reads a user's sign roles
-- (his posts' and his groups') and those a type's state allows him through md_types.fnUserSignRoles and fnSignRoleAllowed.
alter table md_types.sign_roles add column if not exists icon bytea;

create table if not exists md_types.sign_role_groups (
   id           serial primary key,
   id_group     integer not null references md_types.groups (id) on delete cascade,
   id_sign_role integer not null references md_types.sign_roles (id) on delete cascade,
   unique (id_group, id_sign_role)
);
create table if not exists md_types.transition_sign_roles (
   id_transition integer not null references md_types.state_transitions (id) on delete cascade,
   id_sign_role  integer not null references md_types.sign_roles (id) on delete cascade,
   primary key (id_transition, id_sign_role)
);
create table if not exists md_types.type_state_sign_roles (
   id_type      integer not null references md_types.types (id) on delete cascade,
   id_state     integer not null references md_types.states (id) on delete cascade,
   id_sign_role integer not null references md_types.sign_roles (id) on delete cascade,
   primary key (id_type, id_state, id_sign_role)
);

create or replace function md_types.fnUserSignRoles(p_stUserName text) returns setof integer language sql stable as $$
   select ps.id_sign_role from md_types.position_sign_roles ps join md_types.position_users pu on pu.id_position = ps.id_position
   join md_types.users u on u.id = pu.id_user where lower(u.name) = lower(p_stUserName)
   union
   select sg.id_sign_role from md_types.sign_role_groups sg join md_types.group_users gu on gu.id_group = sg.id_group
   join md_types.users u on u.id = gu.id_user where lower(u.name) = lower(p_stUserName)
$$;

-- Whether the type's state (its own or its nearest ancestor's) allows the sign role; no type or state named allows it.
create or replace function md_types.fnSignRoleAllowed(p_inIdSignRole integer, p_stType text, p_stState text) returns boolean
language sql stable as $$
   select case (select ts.allowed_sign_roles from md_types.types t cross join lateral md_types.type_ancestors(t.id) a
                join md_types.type_states ts on ts.id_type = a.id join md_types.states s on s.id = ts.id_state and s.name = p_stState
                where t.name = p_stType order by a.depth limit 1)
             when 1 then false
             when 2 then exists (select 1 from md_types.type_state_sign_roles x join md_types.types t on t.id = x.id_type
                                 join md_types.states s on s.id = x.id_state
                                 where t.name = p_stType and s.name = p_stState and x.id_sign_role = p_inIdSignRole)
             else true end
$$;

create or replace function md_conf.sign_role_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer := (select id from md_types.sign_roles where name = p_name);
begin
   if v_id is null then raise exception 'Роль подписи [%] не найдена.', p_name; end if;
   return v_id;
end $$;

create or replace function md_conf.prCreateSignRole(p_name text, p_icon bytea, p_isSingle integer, out p_result integer) language plpgsql as $$
begin
   if exists (select 1 from md_types.sign_roles where name = p_name) then raise exception 'Роль подписи [%] уже существует.', p_name; end if;
   insert into md_types.sign_roles (name, icon, is_single) values (p_name, p_icon, p_isSingle) returning id into p_result;
end $$;

-- Changes the sign role's name (p_name not null), icon (p_setIcon 1) or single flag (p_isSingle not null), or deletes it
-- (p_delete 1).
create or replace function md_conf.prUpdateSignRole(p_id integer, p_name text, p_setIcon smallint, p_icon bytea, p_isSingle integer,
   p_delete smallint) returns void language plpgsql as $$
begin
   if p_delete <> 0 then
      delete from md_types.sign_roles where id = p_id;
   else
      update md_types.sign_roles set name = coalesce(p_name, name), icon = case when p_setIcon <> 0 then p_icon else icon end,
         is_single = coalesce(p_isSingle, is_single)
      where id = p_id;
   end if;
   if not found then raise exception 'Роль подписи % не найдена.', p_id; end if;
end $$;

-- Gives the role (user group) the sign role (p_delete 0; the row's id) or takes it (1).
create or replace function md_conf.prSetSignRoleForGroup(p_idGroup integer, p_idSignRole integer, p_delete smallint,
   out p_result integer) language plpgsql as $$
begin
   if p_delete <> 0 then
      delete from md_types.sign_role_groups where id_group = p_idGroup and id_sign_role = p_idSignRole returning id into p_result;
      if not found then raise exception 'Роль подписи % не назначена роли %.', p_idSignRole, p_idGroup; end if;
   else
      insert into md_types.sign_role_groups (id_group, id_sign_role) values (p_idGroup, p_idSignRole) returning id into p_result;
   end if;
end $$;

create or replace function md_conf.prGetSignRoleGroups(p_idSignRole integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select g.id as "_GROUP_ID", g.name as "_GROUP_NAME", g.is_admin::integer::smallint as "_IS_ADMIN"
               from md_types.sign_role_groups x join md_types.groups g on g.id = x.id_group where x.id_sign_role = p_idSignRole order by g.id;
   return cr;
end $$;

create or replace function md_conf.prGetSignRolesForGroup(p_idGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select s.id as "_ROLE_ID", s.name as "_ROLE"
               from md_types.sign_role_groups x join md_types.sign_roles s on s.id = x.id_sign_role where x.id_group = p_idGroup order by s.id;
   return cr;
end $$;

-- The sign role required by the transition: added (p_delete 0) or dropped (1).
create or replace function md_conf.prSetObligateStateTransSignRole(p_idTransition integer, p_signRole text, p_delete smallint)
returns void language plpgsql as $$
declare v_role integer := md_conf.sign_role_id(p_signRole);
begin
   if p_delete <> 0 then
      delete from md_types.transition_sign_roles where id_transition = p_idTransition and id_sign_role = v_role;
      if not found then raise exception 'Роль подписи [%] не обязательна для перехода %.', p_signRole, p_idTransition; end if;
   else
      insert into md_types.transition_sign_roles values (md_conf.transition_id(p_idTransition), v_role) on conflict do nothing;
   end if;
end $$;

-- The sign roles required by the transition (p_idTransition) or by any transition of the type (p_idType).
create or replace function md_conf.prGetObligateSignRoles(p_idTransition integer, p_idType integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for select distinct s.id as "_SIGNROLE_ID", s.name as "_SIGNROLE_NAME"
               from md_types.transition_sign_roles x join md_types.state_transitions t on t.id = x.id_transition
               join md_types.sign_roles s on s.id = x.id_sign_role
               where x.id_transition = p_idTransition or t.id_type = p_idType order by s.id;
   return cr;
end $$;

-- The sign role the type's state allows: added (p_delete 0) or dropped (1).
create or replace function md_conf.prSetAllowedTypeStateSignRole(p_type text, p_state text, p_signRole text, p_delete smallint)
returns void language plpgsql as $$
declare v_type integer := md_conf.type_id(p_type); v_state integer := md_conf.type_state_id(p_type, p_state);
   v_role integer := md_conf.sign_role_id(p_signRole);
begin
   if p_delete <> 0 then
      delete from md_types.type_state_sign_roles where id_type = v_type and id_state = v_state and id_sign_role = v_role;
      if not found then raise exception 'Роль подписи [%] не допустима для состояния [%] типа [%].', p_signRole, p_state, p_type; end if;
   else
      insert into md_types.type_state_sign_roles values (v_type, v_state, v_role) on conflict do nothing;
   end if;
end $$;

create or replace function md_conf.prGetAllowedTypeStateSignRolesList(p_idType integer, p_idState integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for select s.id as "_SIGNROLE_ID", s.name as "_SIGNROLE_NAME"
               from md_types.type_state_sign_roles x join md_types.sign_roles s on s.id = x.id_sign_role
               where x.id_type = p_idType and x.id_state = p_idState order by s.id;
   return cr;
end $$;
