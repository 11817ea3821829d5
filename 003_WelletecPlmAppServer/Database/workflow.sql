-- Workflow systems (DbLoodsmanSession.WorkflowSystems.cs). Booleans come as smallint (0 or 1), as DbSession sends them.
create schema if not exists dt_wf;

-- Descriptions of auto-operations (type 1) and conditions (type 0): the script, its variables, the script
-- service's handler and whether the script finishes the route.
create table if not exists dt_wf.oper_descr (
   id         serial primary key,
   name       text not null,
   type       smallint not null,
   is_access  boolean not null default true,
   is_system  integer not null default 0,
   action     text,
   variables  text,
   handler_id uuid,
   is_finish  boolean not null default false
);

-- Instances of auto-operations in the routes (dt_wf.routes, notifications.sql: a typical route, is_typical 1, is a
-- template, wf_state its state of use).
create table if not exists dt_wf.oper_inst (
   id            serial primary key,
   id_oper_descr integer not null references dt_wf.oper_descr (id),
   id_route      integer not null references dt_wf.routes (id) on delete cascade,
   variables     text
);

create or replace function dt_wf.prAddOpDescrParams(p_inIdOper integer, p_stParams text) returns void language sql as $$
   update dt_wf.oper_descr set variables = p_stParams where id = p_inIdOper
$$;

create or replace function dt_wf.prDelOpDescr(p_inIdOper integer) returns void language sql as $$
   delete from dt_wf.oper_descr where id = p_inIdOper
$$;

create or replace function dt_wf.prGetAutoOperationList(p_inRegime smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", variables as "_VARIABLE", is_system as "_SYSTEM", action as "_ACTION",
             is_access::integer as "_ACTIVE", handler_id as "_SCRIPT_GUID", is_finish as "_IS_FINISH"
      from dt_wf.oper_descr where type = p_inRegime order by name;
   return cr;
end $$;

create or replace function dt_wf.prInsOpDescr(p_stName text, p_inType integer, p_biIsAccess smallint, p_stScript text,
   p_guHandlerId uuid, out p_inIdOper integer) language sql as $$
   insert into dt_wf.oper_descr (name, type, is_access, action, handler_id)
   values (p_stName, p_inType, p_biIsAccess <> 0, p_stScript, p_guHandlerId)
   returning id
$$;

create or replace function dt_wf.prUpdOpDescr(p_inIdOper integer, p_stName text, p_inType integer, p_biIsAccess smallint,
   p_stScript text, p_guHandlerId uuid) returns void language sql as $$
   update dt_wf.oper_descr set name = p_stName, type = p_inType, is_access = p_biIsAccess <> 0, action = p_stScript,
      handler_id = p_guHandlerId
   where id = p_inIdOper
$$;

create or replace function dt_wf.prSetOperDescrIsFinishing(p_inIdOper integer, p_biIsFinishing smallint) returns void language sql as $$
   update dt_wf.oper_descr set is_finish = p_biIsFinishing <> 0 where id = p_inIdOper
$$;

create or replace function dt_wf.prSetOperAccessible(p_inIdOper integer, p_inIsAccess smallint) returns void language sql as $$
   update dt_wf.oper_descr set is_access = p_inIsAccess <> 0 where id = p_inIdOper
$$;

create or replace function dt_wf.prGetOperDescrTBPList(p_inIdOperDescr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_ID_ROUTE", r.name as "_ROUTENAME", r.wf_state as "_WF_STATE"
      from dt_wf.routes r
      where r.is_typical = 1 and exists (select 1 from dt_wf.oper_inst i where i.id_route = r.id and i.id_oper_descr = p_inIdOperDescr)
      order by r.name;
   return cr;
end $$;

-- The org structure as the workflow and the configuration read and edit it: the units and posts (md_types.org_units,
-- users2.sql; type 1 post, 2 unit, 3 head unit), the period of a post's member, the notes of a unit, the sign
-- roles a post may sign in, and the session's list of ids the supervision loads (temporary table supr_ids).
alter table md_types.position_users add column if not exists date_start timestamp;
alter table md_types.position_users add column if not exists date_end timestamp;
alter table md_types.org_units add column if not exists note text;

create table if not exists md_types.sign_roles (
   id        serial primary key,
   name      text not null,
   is_single integer not null default 0
);

create table if not exists md_types.position_sign_roles (
   id_position  integer not null references md_types.org_units (id) on delete cascade,
   id_sign_role integer not null references md_types.sign_roles (id) on delete cascade,
   primary key (id_position, id_sign_role)
);

-- p_binIds: the ids, four big-endian bytes each.
create or replace function dt_wf.prLoadSuprIdTable(p_binIds bytea) returns void language plpgsql as $$
begin
   create temp table if not exists supr_ids (id integer not null);
   delete from supr_ids;
   insert into supr_ids select dt_wf.fnIdsOf(p_binIds);
end $$;

-- The posts of the users loaded into supr_ids, with their units.
create or replace function dt_wf.prGetUsersRoleInfo(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select pu.id_user as "_USERID", d.name as "_UNITNAME", d.id as "_UNITID", p.name as "_POSTNAME", p.id as "_POSTID",
             (u.mainposition_id is not distinct from p.id)::integer as "_DEFAULTPOST", coalesce(p.leader, 0) as "_ISLEADER",
             pu.is_repl as "_IS_REPL_POSITION"
      from supr_ids s
         join md_types.position_users pu on pu.id_user = s.id
         join md_types.users u on u.id = pu.id_user
         join md_types.org_units p on p.id = pu.id_position
         left join md_types.org_units d on d.id = p.id_parent
      order by pu.id_user, p.id;
   return cr;
end $$;

create or replace function dt_wf.prGetRoleListForUser(p_inIdUser integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select p.id as "_ROLE_ID", p.name as "_ROLENAME"
      from md_types.position_users pu join md_types.org_units p on p.id = pu.id_position
      where pu.id_user = p_inIdUser order by p.id;
   return cr;
end $$;

-- The sign roles of a post, or of every post of a user (both given: of that post of the user).
create or replace function dt_wf.prGetRoleSignRoles(p_inIdRole integer, p_inIdUser integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select distinct s.id as "_ROLE_ID", s.name as "_ROLE", s.is_single as "_IS_SINGLE"
      from md_types.sign_roles s join md_types.position_sign_roles ps on ps.id_sign_role = s.id
      where (p_inIdRole is null or ps.id_position = p_inIdRole)
        and (p_inIdUser is null or exists (select 1 from md_types.position_users pu where pu.id_position = ps.id_position and pu.id_user = p_inIdUser))
      order by s.id;
   return cr;
end $$;

create or replace function dt_wf.prGetUserProperties(p_inIdUser integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", id_actor as "_IDACTOR", name as "_NAME", fullname as "_FULLNAME", mail as "_MAIL",
             workdir as "_WORKDIR", filedir as "_FILEDIR", profile_id as "_PROFILE_ID", profile as "_PROFILE",
             winuser as "_WINUSER", phone as "_PHONE", skype as "_SKYPE", im as "_IM", webpage as "_WEBPAGE",
             note as "_NOTE", status as "_STATUS", mainposition_id as "_MAINPOSITION_ID", path as "_PATH",
             is_admin as "_IS_ADMIN", is_missing_user as "_IS_MISSING_USER", has_password as "_HAS_PASSWORD",
             guid as "_GUID", userdir as "_USERDIR", last_login_date as "_LAST_LOGIN_DATE", nullif(sso_guid, '') as "_SSO_GUID"
      from md_types.users where id = p_inIdUser;
   return cr;
end $$;

-- A unit: its parent and the first managerial post of it.
create or replace function dt_wf.prGetUnitProperties_0(p_inIdUnit integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select d.name as "_NAME", coalesce(d.description, '') as "_DESCRIPTION", nullif(d.id_parent, 0) as "_PARENT",
             coalesce(pd.name, '') as "_PARENTNAME", coalesce(d.code, '') as "_CODE", coalesce(d.phone, '') as "_PHONE",
             coalesce(d.webpage, '') as "_WEBPAGE",
             (select min(p.id) from md_types.org_units p where p.id_parent = d.id and p.type = 1 and p.leader = 1) as "_LEADER_POSITION"
      from md_types.org_units d left join md_types.org_units pd on pd.id = d.id_parent
      where d.id = p_inIdUnit and d.type in (2, 3);
   return cr;
end $$;

create or replace function dt_wf.prGetUnitProperties_1(p_inIdUnit integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select p.name as "_NAME", coalesce(p.description, '') as "_DESCRIPTION", p.id_parent as "_ID_DEPARTMENT",
             coalesce(d.name, '') as "_NAME_DEPARTMENT", coalesce(p.code, '') as "_CODE", coalesce(p.leader, 0) as "_LEADER"
      from md_types.org_units p left join md_types.org_units d on d.id = p.id_parent
      where p.id = p_inIdUnit and p.type = 1;
   return cr;
end $$;

-- Whether the user holds a managerial post of the unit.
create or replace function dt_wf.prIsLeaderOfUnit(p_inIdActor integer, p_inIdDepartment integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select (exists (select 1 from md_types.position_users pu join md_types.org_units p on p.id = pu.id_position
                      where pu.id_user = p_inIdActor and p.id_parent = p_inIdDepartment and p.leader = 1))::integer as "_ISCHIEF";
   return cr;
end $$;

-- Whether the chief holds a managerial post of a unit where the user holds a post: of any of them (_ISCHIEF) and
-- of all of them (_IS_CHIEF_BY_ALL_POSITIONS).
create or replace function dt_wf.prIsLeaderOfUser(p_inIdChief integer, p_inIdActor integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with units as (
         select p.id_parent as id_unit,
                exists (select 1 from md_types.position_users cu join md_types.org_units cp on cp.id = cu.id_position
                        where cu.id_user = p_inIdChief and cp.id_parent = p.id_parent and cp.leader = 1 and cp.id <> p.id) as led
         from md_types.position_users pu join md_types.org_units p on p.id = pu.id_position
         where pu.id_user = p_inIdActor)
      select coalesce(bool_or(led), false)::integer as "_ISCHIEF", coalesce(bool_and(led), false)::integer as "_IS_CHIEF_BY_ALL_POSITIONS"
      from units;
   return cr;
end $$;

create or replace function dt_wf.prSetUnitProperties(p_inIdUnit integer, p_stPhone text, p_stWebPage text, p_stNotes text)
returns void language sql as $$
   update md_types.org_units set phone = p_stPhone, webpage = p_stWebPage, note = p_stNotes where id = p_inIdUnit
$$;

create or replace function dt_wf.prSetUserProperties(p_inIdUser integer, p_inStatus integer, p_stPhone text, p_stSkype text,
   p_stImNumber text, p_stWebPage text, p_stNotes text) returns void language sql as $$
   update md_types.users set status = p_inStatus, phone = p_stPhone, skype = p_stSkype, im = p_stImNumber, webpage = p_stWebPage,
      note = p_stNotes
   where id = p_inIdUser
$$;

-- The address book. Mode 2: the members of the post p_inIdPosition (type 0). Other modes: the units (2, 3) and posts
-- (1) under the unit p_inIdDepartment (0 the head units). _HAS_SIGN_ROLE: the post may sign in p_inIdSignRole;
-- p_inIdUserGroup keeps the posts and users of that role (user group).
create or replace function dt_wf.prGetAddressBookTree(p_inIdDepartment integer, p_inMode integer, p_inIdSignRole integer,
   p_inIdPosition integer, p_inIdUserGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   if p_inMode = 2 then
      open cr for
         select u.id as "_ID", pu.id_position as "_PARENT", u.name as "_NAME", 0 as "_TYPE", u.name as "_USERNAME",
                coalesce(u.fullname, '') as "_FULLNAME", coalesce(u.mail, '') as "_EMAIL", u.is_admin as "_ISADMIN",
                u.status as "_STATUS", 0 as "_HAS_CHILD", coalesce(p.leader, 0) as "_ISCHIEF",
                (exists (select 1 from md_types.position_sign_roles s where s.id_position = p.id and s.id_sign_role = p_inIdSignRole))::integer as "_HAS_SIGN_ROLE",
                '' as "_CODE"
         from md_types.position_users pu join md_types.users u on u.id = pu.id_user join md_types.org_units p on p.id = pu.id_position
         where pu.id_position = p_inIdPosition
           and (p_inIdUserGroup is null or exists (select 1 from md_types.group_users g where g.id_user = u.id and g.id_group = p_inIdUserGroup))
         order by u.name;
   else
      open cr for
         select o.id as "_ID", o.id_parent as "_PARENT", o.name as "_NAME", o.type::integer as "_TYPE", '' as "_USERNAME",
                '' as "_FULLNAME", '' as "_EMAIL", 0 as "_ISADMIN", 0 as "_STATUS",
                (exists (select 1 from md_types.org_units c where c.id_parent = o.id)
                 or exists (select 1 from md_types.position_users m where m.id_position = o.id))::integer as "_HAS_CHILD",
                coalesce(o.leader, 0) as "_ISCHIEF",
                (exists (select 1 from md_types.position_sign_roles s where s.id_position = o.id and s.id_sign_role = p_inIdSignRole))::integer as "_HAS_SIGN_ROLE",
                coalesce(o.code, '') as "_CODE"
         from md_types.org_units o
         where o.id_parent = greatest(p_inIdDepartment, 0)
           and (p_inIdUserGroup is null or o.type <> 1
                or exists (select 1 from md_types.position_groups g where g.id_position = o.id and g.id_group = p_inIdUserGroup))
         order by o.type desc, o.name;
   end if;
   return cr;
end $$;

-- Members of posts for a period; a member added again gets the new period.
create or replace function md_types.prAddPostMember(p_inIdUser integer, p_inIdPosition integer, p_dtStart timestamp, p_dtEnd timestamp)
returns void language sql as $$
   insert into md_types.position_users (id_position, id_user, date_start, date_end) values (p_inIdPosition, p_inIdUser, p_dtStart, p_dtEnd)
   on conflict (id_position, id_user) do update set date_start = excluded.date_start, date_end = excluded.date_end
$$;

-- A member taken off his main post has no main post.
create or replace function md_types.prDropPostMember(p_inIdUser integer, p_inIdPosition integer) returns void language sql as $$
   delete from md_types.position_users where id_position = p_inIdPosition and id_user = p_inIdUser;
   update md_types.users set mainposition_id = null where id = p_inIdUser and mainposition_id = p_inIdPosition
$$;

-- Deletes a unit or post with everything under it; a deleted post is no one's main post.
create or replace function md_types.prDelOrgUnit(p_inId integer) returns void language sql as $$
   with recursive sub as (select id from md_types.org_units where id = p_inId
                          union all select o.id from md_types.org_units o join sub on o.id_parent = sub.id),
   deleted as (delete from md_types.org_units where id in (select id from sub) returning id)
   update md_types.users set mainposition_id = null where mainposition_id in (select id from deleted)
$$;

-- Creates (p_inId null) or updates a unit or post; p_inLeader null keeps a post's flag (units have none).
create or replace function md_types.prInsUpdOrgUnit(p_inId integer, p_inType integer, p_stName text, p_inIdParent integer,
   p_stDescription text, p_stCode text, p_stPhone text, p_stWebPage text, p_inLeader integer, out p_inResult integer) language plpgsql as $$
begin
   if p_inId is null then
      insert into md_types.org_units (id_parent, type, name, description, code, phone, webpage, leader)
      values (p_inIdParent, p_inType, p_stName, p_stDescription, p_stCode, p_stPhone, p_stWebPage, p_inLeader)
      returning id into p_inResult;
   else
      update md_types.org_units set id_parent = p_inIdParent, type = p_inType, name = p_stName, description = p_stDescription,
         code = p_stCode, phone = coalesce(p_stPhone, phone), webpage = coalesce(p_stWebPage, webpage), leader = coalesce(p_inLeader, leader)
      where id = p_inId;
      p_inResult := p_inId;
   end if;
end $$;

-- A user's status and photo, by its actor id (users.id_actor).
create or replace function md_types.prGetUserStatus(p_inIdActor integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select status as "_STATUS" from md_types.users where id_actor = p_inIdActor;
   return cr;
end $$;

create or replace function md_types.prSetUserStatus(p_inIdActor integer, p_inStatus integer) returns void language sql as $$
   update md_types.users set status = p_inStatus where id_actor = p_inIdActor
$$;

create or replace function md_types.prSetUserAvatar(p_inIdActor integer, p_imPhoto bytea) returns void language sql as $$
   update md_types.users set photo = p_imPhoto where id_actor = p_inIdActor
$$;

-- The tree of the org structure: the units (types 2, 3) and the members of every post (type 0) always. Bits of
-- p_inMode: 2 the posts as rows (type 1), 4 the posts as rows with their codes; with either a member hangs under its
-- post, else under the post's unit. Bit 1 narrows nothing: the callers that set it (5: the post list of OrgStructure
-- and api/Auth/department-tree) read every post.
create or replace function md_types.prGetDepartmentTree(p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with posts as (select p.* from md_types.org_units p where p.type = 1)
      select o.id_parent as "_PARENT", o.id as "_ID", o.name as "_NAME", o.type::integer as "_TYPE", null::text as "_USERNAME",
             '' as "_FULLNAME", '' as "_MAIL", null::integer as "_LIMITDURATION", null::timestamp as "_DATEBEFORE",
             null::timestamp as "_DATEAFTER", null::integer as "_STATUS", o.phone as "_PHONE", o.webpage as "_WEBPAGE",
             o.code as "_CODE", o.description as "_DESCRIPTION", null::integer as "_LEADER", null::text as "_PATH",
             0 as "_CAN_CREATE_REPL", 0 as "_IS_REPL_POSITION", o.sso_guid as "_SSO_GUID"
      from md_types.org_units o where o.type in (2, 3)
      union all
      select p.id_parent, p.id, p.name, 1, null, '', '', null, null, null, null, p.phone, p.webpage,
             case when p_inMode & 4 <> 0 then p.code end, p.description, p.leader, null, p.can_create_repl, 0, p.sso_guid
      from posts p where p_inMode & 6 <> 0
      union all
      select case when p_inMode & 6 <> 0 then p.id else p.id_parent end, u.id, u.name, 0, u.name, coalesce(u.fullname, ''),
             coalesce(u.mail, ''), case when pu.date_end is not null then greatest(pu.date_end::date - current_date, 0) end,
             pu.date_end, pu.date_start, u.status, u.phone, u.webpage, null, null, null, u.path, 0, pu.is_repl,
             nullif(u.sso_guid, '')::uuid
      from posts p join md_types.position_users pu on pu.id_position = p.id join md_types.users u on u.id = pu.id_user
      order by 4 desc, 2;
   return cr;
end $$;
