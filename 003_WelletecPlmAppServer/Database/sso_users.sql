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

-- The users (one when p_idActor is given); a user without an SSO guid has none ('' is stored).
create or replace function md_types.prGetUsers(p_idActor integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", id_actor as "_IDACTOR", name as "_NAME", fullname as "_FULLNAME", mail as "_MAIL",
             workdir as "_WORKDIR", filedir as "_FILEDIR", profile_id as "_PROFILE_ID", profile as "_PROFILE",
             winuser as "_WINUSER", phone as "_PHONE", skype as "_SKYPE", im as "_IM", webpage as "_WEBPAGE",
             note as "_NOTE", status as "_STATUS", mainposition_id as "_MAINPOSITION_ID", path as "_PATH",
             is_admin as "_IS_ADMIN", is_missing_user as "_IS_MISSING_USER", has_password as "_HAS_PASSWORD",
             guid as "_GUID", userdir as "_USERDIR", last_login_date as "_LAST_LOGIN_DATE",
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
