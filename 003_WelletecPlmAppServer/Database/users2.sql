-- The org structure as the SSO model reads and marks it (DbLoodsmanSession.SSOUsers.cs): the users (metadata.sql),
-- the roles, which are the user groups (metadata2.sql), the tree of units and posts, the roles of a post, the posts
-- of a user and the deputy posts of a post. An actor is a user (actor type 0, users.id_actor) or a post (type 1).
alter table md_types.groups add column if not exists fullname text not null default '';
alter table md_types.groups add column if not exists is_system integer not null default 0;
alter table md_types.groups add column if not exists sso_guid uuid;
alter table md_types.users add column if not exists photo bytea;

-- Units (type 2 or 3) and posts (type 1); id_parent 0 is a head unit. leader: 1 for a managerial post.
create table if not exists md_types.org_units (
   id              serial primary key,
   id_parent       integer not null default 0,
   type            smallint not null,
   name            text not null,
   code            text,
   description     text,
   phone           text,
   webpage         text,
   leader          integer,
   can_create_repl integer not null default 0,
   sso_guid        uuid
);

create table if not exists md_types.position_users (
   id_position integer not null references md_types.org_units (id) on delete cascade,
   id_user     integer not null references md_types.users (id) on delete cascade,
   is_repl     integer not null default 0,
   primary key (id_position, id_user)
);

create table if not exists md_types.position_groups (
   id_position integer not null references md_types.org_units (id) on delete cascade,
   id_group    integer not null references md_types.groups (id) on delete cascade,
   primary key (id_position, id_group)
);

create table if not exists md_types.repl_positions (
   id_position      integer not null references md_types.org_units (id) on delete cascade,
   id_repl_position integer not null references md_types.org_units (id) on delete cascade,
   primary key (id_position, id_repl_position)
);

-- The users (one when p_idActor is given); a user without a guid or an SSO guid has none ('' is stored).
create or replace function md_types.prGetUsers(p_idActor integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", id_actor as "_IDACTOR", name as "_NAME", fullname as "_FULLNAME", mail as "_MAIL",
             workdir as "_WORKDIR", filedir as "_FILEDIR", profile_id as "_PROFILE_ID", profile as "_PROFILE",
             winuser as "_WINUSER", phone as "_PHONE", skype as "_SKYPE", im as "_IM", webpage as "_WEBPAGE",
             note as "_NOTE", status as "_STATUS", mainposition_id as "_MAINPOSITION_ID", path as "_PATH",
             is_admin as "_IS_ADMIN", is_missing_user as "_IS_MISSING_USER", has_password as "_HAS_PASSWORD",
             nullif(guid, '') as "_GUID", userdir as "_USERDIR", last_login_date as "_LAST_LOGIN_DATE",
             nullif(sso_guid, '') as "_SSO_GUID"
      from md_types.users where p_idActor is null or id_actor = p_idActor order by id;
   return cr;
end $$;

create or replace function md_types.prGetGroups(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", fullname as "_FULLNAME", is_admin as "_IS_ADMIN", is_system as "_IS_SYSTEM",
             sso_guid as "_SSO_GUID"
      from md_types.groups order by id;
   return cr;
end $$;

-- Mode 2: the units and posts of the tree (the rows without their members).
create or replace function md_types.prGetRoleTree(p_mode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   if p_mode <> 2 then
      raise exception 'Режим % дерева ролей не поддерживается', p_mode;
   end if;
   open cr for
      select id_parent as "_PARENT", id as "_ID", name as "_NAME", type::integer as "_TYPE", null::text as "_USERNAME",
             '' as "_FULLNAME", '' as "_MAIL", null::integer as "_LIMITDURATION", null::timestamp as "_DATEBEFORE",
             null::timestamp as "_DATEAFTER", null::integer as "_STATUS", phone as "_PHONE", webpage as "_WEBPAGE",
             code as "_CODE", description as "_DESCRIPTION", leader as "_LEADER", null::text as "_PATH",
             can_create_repl as "_CAN_CREATE_REPL", 0 as "_IS_REPL_POSITION", sso_guid as "_SSO_GUID"
      from md_types.org_units order by id;
   return cr;
end $$;

-- The roles of a user (p_actorType 0, by its id_actor) or of a post (1).
create or replace function md_types.prGetActorRoles(p_idActor integer, p_actorType integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select g.id as "_ID", g.name as "_NAME", g.is_admin::integer as "_IS_ADMIN"
      from md_types.groups g
      where (p_actorType = 0 and exists (select 1 from md_types.group_users gu join md_types.users u on u.id = gu.id_user
                                         where gu.id_group = g.id and u.id_actor = p_idActor))
         or (p_actorType = 1 and exists (select 1 from md_types.position_groups pg
                                         where pg.id_group = g.id and pg.id_position = p_idActor))
      order by g.id;
   return cr;
end $$;

-- The posts of a user; _MAIN is 1 for the user's main post.
create or replace function md_types.prGetUserPositions(p_idActor integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select pu.id_position as "_ID_POSITION", (u.mainposition_id is not distinct from pu.id_position)::integer as "_MAIN",
             pu.is_repl as "_IS_REPL_POSITION"
      from md_types.position_users pu join md_types.users u on u.id = pu.id_user
      where u.id_actor = p_idActor order by pu.id_position;
   return cr;
end $$;

create or replace function md_types.prGetUserPicture(p_idActor integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select photo as "_PHOTO" from md_types.users where id_actor = p_idActor;
   return cr;
end $$;

-- The deputy posts of a post.
create or replace function md_types.prGetReplRoles(p_idRole integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select o.id as "_ID", o.name as "_NAME"
      from md_types.repl_positions r join md_types.org_units o on o.id = r.id_repl_position
      where r.id_position = p_idRole order by o.id;
   return cr;
end $$;

create or replace function md_types.prSetSSOGuidToUser(p_login text, p_ssoGuid text) returns void language sql as $$
   update md_types.users set sso_guid = coalesce(p_ssoGuid, '') where lower(name) = lower(p_login);
$$;

-- The org structure's changes and the rest of its reads (ConfigServer/OrgStructureSystem.cs,
-- DbLoodsmanSession.OrgStructure.cs). A user's actor id is its id.
alter table md_types.users add column if not exists facsimile bytea;

create or replace function md_types.user_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer;
begin
   select id into v_id from md_types.users where lower(name) = lower(p_name);
   if v_id is null then
      raise exception 'Пользователь % не существует', p_name;
   end if;
   return v_id;
end $$;

create or replace function md_types.group_id(p_name text) returns integer language plpgsql stable as $$
declare v_id integer;
begin
   select id into v_id from md_types.groups where lower(name) = lower(p_name);
   if v_id is null then
      raise exception 'Группа % не существует', p_name;
   end if;
   return v_id;
end $$;

create or replace function md_types.prCreateUser(p_name text, p_fullName text, p_userDir text, p_fileDir text, p_email text,
   p_osUser integer, p_authData bytea, out p_result integer) language plpgsql as $$
begin
   -- A new user has the system profile and a guid of its own.
   insert into md_types.users (name, fullname, workdir, filedir, mail, winuser, auth_data, has_password, profile_id, profile, guid)
   select p_name, p_fullName, coalesce(p_userDir, ''), coalesce(p_fileDir, ''), p_email, p_osUser, p_authData,
          (p_authData is not null)::integer, coalesce(p.id, 0), coalesce(p.name, ''), gen_random_uuid()::text
   from (select 1) x left join (select id, name from md_display.profiles where is_system <> 0 order by id limit 1) p on true
   returning id into p_result;
   update md_types.users set id_actor = id where id = p_result;
end $$;

create or replace function md_types.prUpdateUserFull(p_name text, p_newName text, p_authData bytea, p_fullName text, p_userDir text,
   p_fileDir text, p_email text, p_osUser integer) returns void language sql as $$
   update md_types.users set name = coalesce(p_newName, name), auth_data = coalesce(p_authData, auth_data),
      has_password = case when p_authData is null then has_password else 1 end, fullname = p_fullName,
      workdir = coalesce(p_userDir, ''), filedir = coalesce(p_fileDir, ''), mail = p_email, winuser = p_osUser
   where id = md_types.user_id(p_name);
$$;

create or replace function md_types.prUpdUser(p_name text, p_newName text, p_fullName text, p_userDir text, p_fileDir text,
   p_email text, p_osUser integer, p_phone text, p_skype text, p_im text, p_webPage text, p_note text, p_profile text)
returns void language sql as $$
   update md_types.users set name = coalesce(p_newName, name), fullname = p_fullName, workdir = coalesce(p_userDir, ''),
      filedir = coalesce(p_fileDir, ''), mail = p_email, winuser = p_osUser, phone = coalesce(p_phone, ''),
      skype = coalesce(p_skype, ''), im = coalesce(p_im, ''), webpage = coalesce(p_webPage, ''), note = coalesce(p_note, ''),
      profile = coalesce(p_profile, profile),
      profile_id = coalesce((select p.id from md_display.profiles p where p.name = p_profile), profile_id)
   where id = md_types.user_id(p_name);
$$;

create or replace function md_types.prUpdateUser(p_name text, p_fullName text, p_email text, p_profile text) returns void language sql as $$
   update md_types.users set fullname = p_fullName, mail = p_email, profile = coalesce(p_profile, profile),
      profile_id = coalesce((select p.id from md_display.profiles p where p.name = p_profile), profile_id)
   where id = md_types.user_id(p_name);
$$;

create or replace function md_types.prDropUser(p_name text) returns void language sql as $$
   delete from md_types.users where id = md_types.user_id(p_name);
$$;

create or replace function md_types.prSetUserFields(p_idActor integer, p_mainPosition integer, p_facsimile bytea, p_set text)
returns void language plpgsql as $$
begin
   update md_types.users set
      mainposition_id = case when p_set = 'main' then p_mainPosition else mainposition_id end,
      facsimile = case when p_set = 'facsimile' then p_facsimile else facsimile end
   where id = p_idActor;
   if not found then
      raise exception 'Пользователь с Id = % не существует', p_idActor;
   end if;
end $$;
create or replace function md_types.prUpdateUserAuthData(p_name text, p_osUser integer, p_authData bytea) returns void language sql as $$
   update md_types.users set winuser = p_osUser, auth_data = p_authData, has_password = (p_authData is not null)::integer
   where id = md_types.user_id(p_name);
$$;

create or replace function md_types.prGetUserFacsimile(p_idActor integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select facsimile as "_FACSIMILE" from md_types.users where id = p_idActor;
   return cr;
end $$;

create or replace function md_types.prSetCanCreateRepl(p_idPosition integer, p_canCreateRepl integer) returns void language sql as $$
   update md_types.org_units set can_create_repl = p_canCreateRepl where id = p_idPosition and type = 1;
$$;
create or replace function md_types.prNewGroup(p_name text, p_fullName text, p_isAdmin integer, out p_result integer) language sql as $$
   insert into md_types.groups (name, fullname, is_admin) values (p_name, coalesce(p_fullName, ''), p_isAdmin <> 0) returning id;
$$;

create or replace function md_types.prUpdateGroup(p_name text, p_newName text, p_fullName text, p_isAdmin integer) returns void language sql as $$
   update md_types.groups set name = coalesce(p_newName, name), fullname = coalesce(p_fullName, ''), is_admin = p_isAdmin <> 0
   where id = md_types.group_id(p_name);
$$;

create or replace function md_types.prDelGroup(p_name text) returns void language sql as $$
   delete from md_types.groups where id = md_types.group_id(p_name);
$$;

create or replace function md_types.prSetGroupUser(p_group text, p_user text, p_add integer) returns void language plpgsql as $$
begin
   if p_add = 1 then
      insert into md_types.group_users (id_group, id_user) values (md_types.group_id(p_group), md_types.user_id(p_user))
      on conflict do nothing;
   else
      delete from md_types.group_users where id_group = md_types.group_id(p_group) and id_user = md_types.user_id(p_user);
   end if;
end $$;

create or replace function md_types.prSetPositionGroup(p_idPosition integer, p_group text, p_add integer) returns void language plpgsql as $$
begin
   if p_add = 1 then
      insert into md_types.position_groups values (p_idPosition, md_types.group_id(p_group)) on conflict do nothing;
   else
      delete from md_types.position_groups where id_position = p_idPosition and id_group = md_types.group_id(p_group);
   end if;
end $$;


create or replace function md_types.prSetReplPosition(p_idPosition integer, p_idReplPosition integer, p_add integer) returns void language plpgsql as $$
begin
   if p_add = 1 then
      insert into md_types.repl_positions values (p_idPosition, p_idReplPosition) on conflict do nothing;
   else
      delete from md_types.repl_positions where id_position = p_idPosition and id_repl_position = p_idReplPosition;
   end if;
end $$;




-- The actors that have a role: users (_TYPE 0) and, unless p_usersOnly is 1, posts (1).
create or replace function md_types.prGetRoleActors(p_idGroup integer, p_usersOnly integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select u.id as "_ID_ACTOR", u.name as "_NAME", u.fullname as "_DESCRIPTION", 0 as "_TYPE"
      from md_types.group_users gu join md_types.users u on u.id = gu.id_user where gu.id_group = p_idGroup
      union all
      select o.id, o.name, o.description, 1
      from md_types.position_groups pg join md_types.org_units o on o.id = pg.id_position where pg.id_group = p_idGroup and p_usersOnly <> 1
      order by 4, 1;
   return cr;
end $$;

-- The roles given to a user (p_actorType 0) or a post (1) directly, and to a user the roles of each post whose deputy post
-- he holds (_IS_REPL_ROLE 1, when not his own).
create or replace function md_types.prGetUserGroups(p_idActor integer, p_actorType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select g.id as "_ID", g.name as "_NAME", g.is_admin as "_IS_ADMIN", g.is_system <> 0 as "_IS_SYSTEM",
             (p_actorType = 0 and not exists (select 1 from md_types.group_users gu where gu.id_group = g.id and gu.id_user = p_idActor))::integer
                as "_IS_REPL_ROLE"
      from md_types.groups g
      where (p_actorType = 0 and exists (select 1 from md_types.group_users gu where gu.id_group = g.id and gu.id_user = p_idActor))
         or (p_actorType = 1 and exists (select 1 from md_types.position_groups pg where pg.id_group = g.id and pg.id_position = p_idActor))
         or (p_actorType = 0 and exists (select 1 from md_types.position_users pu join md_types.repl_positions r on r.id_repl_position = pu.id_position
                                         join md_types.position_groups pg on pg.id_position = r.id_position
                                         where pu.id_user = p_idActor and pg.id_group = g.id))
      order by g.id;
   return cr;
end $$;

-- Detaching from the SSO service: nothing keeps an SSO guid and the database no longer follows the service.
create or replace function md_types.prDetachFromSSO() returns void language sql as $$
   update md_types.users set sso_guid = '';
   update md_types.groups set sso_guid = null;
   update md_types.org_units set sso_guid = null;
   update dt_sso.properties set value = '0' where name = 'SSOSync';
$$;

-- The SSO guid of a role (p_kind 'role') or of a unit or post ('unit'), as the SSO synchronisation gives it.
create or replace function md_types.prSetOrgSSOGuid(p_kind text, p_id integer, p_ssoGuid text) returns void language plpgsql as $$
begin
   if p_kind = 'role' then
      update md_types.groups set sso_guid = p_ssoGuid::uuid where id = p_id;
   else
      update md_types.org_units set sso_guid = p_ssoGuid::uuid where id = p_id;
   end if;
end $$;
