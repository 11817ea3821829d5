-- Notifications (DbLoodsmanSession.Notifications.cs): the pending notices about events on object versions
-- (DA_GetNotifies), the workflow's user list (WFV_GetUserList), the users' own data (MD_GetInfoAboutCurrentUser,
-- MD_GetInfoAboutUser), notes and their subscribers (PROC_GetNote, PROC_GetNoteSubscribers) and the recipients
-- that the notify settings let through (WFV_GetUsersAndRolesForNotify). The session's user is dt_id.lv_current_uid.
create schema if not exists dt_notify;
create schema if not exists dt_notes;

-- A version's type and state are named by type_name and state (md_types.types, md_types.states).
-- The workflow rights of a user: start processes from templates, run them, edit the calendar.
alter table md_types.users add column if not exists wf_right_create integer not null default 0;
alter table md_types.users add column if not exists wf_right_run integer not null default 0;
alter table md_types.users add column if not exists wf_right_edit_calendar integer not null default 0;

-- One notice to one user about an event on a version; delivery_type 1 goes to the notification server.
create table if not exists dt_notify.notifies (
   id             serial primary key,
   id_version     integer not null,
   id_user        integer not null,
   event_code     integer not null,
   event_date     timestamp not null default localtimestamp,
   event_owner_id integer,
   delivery_type  integer not null default 1,
   taken          boolean not null default false
);

-- The notices not yet taken; each is handed out once (taken by this call).
create or replace function dt_notify.prGetNotifies(cr refcursor) returns refcursor language plpgsql as $$
declare
   v_ids integer[];
begin
   select coalesce(array_agg(id), '{}') into v_ids from dt_notify.notifies where not taken;
   update dt_notify.notifies set taken = true where id = any(v_ids);
   open cr for
      select n.id_version as "_ID_VERSION", v.type_name as "_TYPE", v.product as "_PRODUCT", v.version as "_VERSION",
             u.name as "_NAME", u.fullname as "_FULLNAME", u.guid as "_USER_GUID", u.mail as "_MAIL",
             o.name as "_EVENTOWNER", n.event_date as "_EVENTDATE", n.event_code as "_EVENTCODE",
             n.delivery_type as "_DELIVERYTYPE", o.mail as "_EVENTOWNER_MAIL", n.event_owner_id as "_EVENTOWNER_ID",
             o.guid as "_EVENTOWNER_GUID", v.state as "_STATE", coalesce(t.id, 0) as "_TYPE_ID",
             coalesce(s.id, 0) as "_STATE_ID", o.fullname as "_EVENTOWNER_FULLNAME"
      from dt_notify.notifies n
         join md_types.users u on u.id = n.id_user
         left join dt_objects.versions v on v.id = n.id_version
         left join md_types.types t on t.name = v.type_name
         left join md_types.states s on s.name = v.state
         left join md_types.users o on o.id = n.event_owner_id
      where n.id = any(v_ids)
      order by n.id;
   return cr;
end $$;

-- p_inUserType 1: the users proper (not the stand-ins of missing users); any other value: all users.
create or replace function md_types.prWFGetUserList(p_inUserType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", fullname as "_FULLNAME", mail as "_MAIL", wf_right_create as "_RIGHT_CREATE",
             wf_right_run as "_RIGHT_RUN", wf_right_edit_calendar as "_RIGHT_EDIT_CALENDAR", is_admin as "_ISADMIN",
             status as "_STATUS", guid as "_GUID", nullif(sso_guid, '')::uuid as "_SSO_GUID"
      from md_types.users where p_inUserType <> 1 or is_missing_user = 0 order by name;
   return cr;
end $$;

create or replace function md_types.prGetInfoAboutCurrentUser(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", userdir as "_USERDIR", filedir as "_FILEDIR", mail as "_MAIL", name as "_NAME",
             winuser <> 0 as "_OS_USER"
      from md_types.users where id = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
   return cr;
end $$;

create or replace function md_types.prGetInfoAboutUser(p_stUserName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", userdir as "_USERDIR", filedir as "_FILEDIR", mail as "_MAIL", name as "_NAME",
             coalesce(fullname, '') as "_FULLNAME", guid as "_GUID"
      from md_types.users where lower(name) = lower(p_stUserName);
   return cr;
end $$;

-- A note on an object (object_type: the kind of object, id_object: its id); state and the dates of its course.
create table if not exists dt_notes.notes (
   id                 serial primary key,
   id_parent          integer not null default 0,
   object_type        integer not null,
   id_object          integer not null,
   date_create        timestamp not null default localtimestamp,
   date_changed       timestamp not null default localtimestamp,
   date_closed        timestamp,
   date_decision      timestamp,
   id_user            integer not null,
   id_user_worked     integer,
   text               text not null default '',
   attachments        text not null default '',
   state              integer not null default 0,
   notify_subscribers boolean not null default false
);
-- The users who follow a note's course, and who subscribed each.
create table if not exists dt_notes.subscribers (
   id_note       integer not null references dt_notes.notes (id) on delete cascade,
   id_user       integer not null,
   id_added_user integer,
   primary key (id_note, id_user)
);

-- Dates not yet reached (closed, decided) come as 1899-12-30, the zero date.
create or replace function dt_notes.prGetNote(p_inIdNote integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select n.id as "_ID_NOTE", n.id_parent as "_ID_PARENT", n.object_type as "_OBJECT_TYPE", n.id_object as "_ID_OBJECT",
             n.date_create as "_DATE_CREATE", n.date_changed as "_DATE_CHANGED",
             coalesce(n.date_closed, timestamp '1899-12-30') as "_DATE_CLOSED",
             coalesce(n.date_decision, timestamp '1899-12-30') as "_DATE_DECISION",
             n.id_user as "_ID_USER", a.name as "_AUTHOR_NAME", a.fullname as "_AUTHOR_FULLNAME",
             coalesce(n.id_user_worked, 0) as "_ID_USER_WORKED", w.name as "_WORKED_USER_NAME",
             w.fullname as "_WORKED_USER_FULLNAME", n.text as "_TEXT", n.attachments as "_ATTACHMENTS",
             n.state as "_STATE", n.notify_subscribers as "_NOTIFY_SUBSCRIBERS"
      from dt_notes.notes n
         left join md_types.users a on a.id = n.id_user
         left join md_types.users w on w.id = n.id_user_worked
      where n.id = p_inIdNote;
   return cr;
end $$;

create or replace function dt_notes.prGetNoteSubscribers(p_inIdNote integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id_user as "_ID_USER", u.name as "_NAME", u.fullname as "_FULLNAME", coalesce(s.id_added_user, 0) as "_ADDED_USER_ID",
             u.mail as "_MAIL", u.guid as "_GUID"
      from dt_notes.subscribers s left join md_types.users u on u.id = s.id_user
      where s.id_note = p_inIdNote order by s.id_user;
   return cr;
end $$;

-- The users (p_binUsers: a user id and its TBPRoles flags, four big-endian bytes each) that md_notify lets through
-- for the event p_inCode: each role flag stays where the settings notify that role (initiator 1, executor 2,
-- subscriber 4, checker 64) and the user is not ignored for it; a user left with no role is dropped.
create or replace function md_notify.prGetUsersAndRolesForNotify(p_inCode integer, p_binUsers bytea, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      with given as (
         select (get_byte(p_binUsers, i) << 24) | (get_byte(p_binUsers, i + 1) << 16) | (get_byte(p_binUsers, i + 2) << 8)
                   | get_byte(p_binUsers, i + 3) as id_user,
                (get_byte(p_binUsers, i + 4) << 24) | (get_byte(p_binUsers, i + 5) << 16) | (get_byte(p_binUsers, i + 6) << 8)
                   | get_byte(p_binUsers, i + 7) as role
         from generate_series(0, length(p_binUsers) - 8, 8) i),
      allowed as (
         select g.id_user,
                bit_or(g.role & ((case when s.initiator and not coalesce(x.initiator, false) then 1 else 0 end)
                               | (case when s.executor and not coalesce(x.executor, false) then 2 else 0 end)
                               | (case when s.subscriber and not coalesce(x.subscriber, false) then 4 else 0 end)
                               | (case when s.checker and not coalesce(x.checker, false) then 64 else 0 end))) as role
         from given g
            join md_notify.settings s on s.code = p_inCode
            left join md_notify.ignore_users x on x.code = p_inCode and x.id_user = g.id_user
         group by g.id_user)
      select id_user as "_USER_ID", role as "_ROLE" from allowed where role <> 0 order by id_user;
   return cr;
end $$;

-- What the workflow notifications read (WFNotifyDataProvider): a process (route) with its owner and auditors, its
-- stages with their executors (a user, or a role: a post of md_types.org_units with its users, sso_users.sql), and
-- the object versions attached to the process or to a stage. The process's columns include those workflow.sql names.
create schema if not exists dt_wf;
create table if not exists dt_wf.routes (
   id          serial primary key,
   name        text not null,
   is_typical  integer not null default 0,
   wf_state    integer not null default 0,
   id_owner    integer,
   date_create timestamp default localtimestamp,
   pdm_id      integer,
   date_start  timestamp
);
create table if not exists dt_wf.stages (
   id                  serial primary key,
   id_route            integer not null references dt_wf.routes (id) on delete cascade,
   state               integer not null default 0,
   task                text not null default '',
   critical_term       integer,
   date_execution_plan timestamp,
   time_plan           integer,
   from_bp_start       integer not null default 0,
   date_send           timestamp,
   date_start          timestamp
);
create table if not exists dt_wf.stage_executors (
   id_stage  integer not null references dt_wf.stages (id) on delete cascade,
   id_user   integer,
   id_role   integer,
   sign_role text
);
create table if not exists dt_wf.auditors (
   id_route integer not null references dt_wf.routes (id) on delete cascade,
   id_user  integer not null,
   primary key (id_route, id_user)
);
create table if not exists dt_wf.route_docs (
   id_route   integer not null references dt_wf.routes (id) on delete cascade,
   id_version integer not null,
   primary key (id_route, id_version)
);
create table if not exists dt_wf.stage_docs (
   id_stage   integer not null references dt_wf.stages (id) on delete cascade,
   id_version integer not null,
   primary key (id_stage, id_version)
);

-- dt_wf.prGetBPInfo, the process with all its columns: workflow_bp.sql.

-- One row per executor of the stage (a stage without executors gives one row with none).
create or replace function dt_wf.prGetInfoAboutStage(p_inIdStage integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID_OPERATION", s.id_route as "_ID_ROUTE", s.task as "_TASK", s.critical_term as "_CRITICALTERM",
             s.date_execution_plan as "_DATE_EXECUTION_PLAN", s.date_send as "_DATE_SEND", s.date_start as "_DATE_START",
             s.state as "_STATE", e.id_role as "_ID_ROLE", r.name as "_ROLE_NAME", e.id_user as "_ID_USER",
             u.name as "_USER_NAME", u.fullname as "_USER_FULLNAME", s.time_plan as "_TIME_PLAN",
             s.from_bp_start as "_FROM_BPSTART", e.sign_role as "_SIGNROLE_NAME"
      from dt_wf.stages s
         left join dt_wf.stage_executors e on e.id_stage = s.id
         left join md_types.org_units r on r.id = e.id_role
         left join md_types.users u on u.id = e.id_user
      where s.id = p_inIdStage;
   return cr;
end $$;

-- One row per executor of each stage of the process, stage by stage, with the columns workflow_routeitems.sql adds to
-- the stages: _NUMB the item's number in the route (as dt_wf.prGetRouteItems numbers them), _YOU whether the executor
-- is the session's user, _ID_CHILD a sub-process's process (or else its typical route) and that process's state.
create or replace function dt_wf.prGetRouteTasks(p_inIdBProc integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID_OPERATION", s.state as "_STATE", e.id_role as "_ID_ROLE", r.name as "_ROLENAME",
             e.id_user as "_ID_USER", u.name as "_USERNAME", u.fullname as "_USER_FULLNAME", s.task as "_TASK",
             s.date_send as "_DATE_SEND", s.date_start as "_DATE_START", s.time_plan as "_TIME_PLAN",
             s.critical_term as "_TIME_LIMIT", s.date_execution_plan as "_DATE_CRITICAL", s.date_stop as "_DATE_STOP",
             coalesce(e.id_user = dt_wf.fnCurrentUser(), false)::integer as "_YOU", c.id as "_ID_CHILD",
             c.is_typical as "_IS_CHILD_TYPICAL", case when s.id_child_route is not null then c.wf_state end as "_CHILD_STATE",
             s.item_type as "_TYPE", s.stop_parent as "_STOP", s.can_transform as "_CANTRANSFORM", s.from_bp_start as "_FROM_BPSTART",
             e.id_sign_role as "_SIGNROLE_ID", coalesce(sr.name, e.sign_role) as "_SIGNROLE_NAME",
             (dense_rank() over (order by s.id))::integer as "_NUMB", 1 as "_POSSIBLE_DEACTUATED", s.actuated as "_ACTUATED",
             s.assign_owner as "_ASSIGN_OWNER", s.resolution as "_RESOLUTION", e.id_group as "_USER_GROUP_ID", g.name as "_USER_GROUP_NAME"
      from dt_wf.stages s
         left join dt_wf.stage_executors e on e.id_stage = s.id
         left join md_types.org_units r on r.id = e.id_role
         left join md_types.users u on u.id = e.id_user
         left join md_types.groups g on g.id = e.id_group
         left join md_types.sign_roles sr on sr.id = e.id_sign_role
         left join dt_wf.routes c on c.id = coalesce(s.id_child_route, s.id_tbp)
      where s.id_route = p_inIdBProc
      order by s.id;
   return cr;
end $$;

create or replace function dt_wf.prGetBProcAuditors(p_inIdBProc integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id_user as "_ID_USER", u.name as "_USERNAME", u.fullname as "_FULLNAME", u.mail as "_MAIL"
      from dt_wf.auditors a join md_types.users u on u.id = a.id_user
      where a.id_route = p_inIdBProc order by u.name;
   return cr;
end $$;

-- _LIMITDURATION: the days left of the member's period in the post (workflow.sql's date_end; null: no end), as
-- md_types.prGetDepartmentTree gives them.
create or replace function dt_wf.prGetUserListForRole(p_inIdRole integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select u.id as "_ID", u.name as "_NAME", u.fullname as "_FULLNAME", u.mail as "_MAIL", u.status as "_STATUS",
             case when pu.date_end is not null then greatest(pu.date_end::date - current_date, 0) end as "_LIMITDURATION"
      from md_types.position_users pu join md_types.users u on u.id = pu.id_user
      where pu.id_position = p_inIdRole order by u.name;
   return cr;
end $$;

create or replace function md_types.prGetUserListForGroup(p_inIdGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select u.id as "_ID", u.name as "_NAME", u.fullname as "_FULLNAME"
      from md_types.group_users g join md_types.users u on u.id = g.id_user
      where g.id_group = p_inIdGroup order by u.name;
   return cr;
end $$;

-- The versions attached to a stage, with their type and state, the process's database, the session's user's access
-- level and the version's lock (objectinfo.sql) (those of a process: dt_wf.prGetAttachDocListIntoBP, workflow_bp.sql).
create or replace function dt_wf.prGetAttachDocListIntoStage(p_inIdStage integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select v.id as "_PDM_OBJECT_ID", v.type_name as "_PDM_TYPE", v.product as "_PDM_PRODUCT", v.version as "_PDM_VERSION",
             v.state as "_PDM_STATE", r.basename as "_BASENAME", coalesce(t.is_document, 0)::integer as "_PDM_ISDOCUMENT",
             dt_objects.fnAccessLevel(v.id) as "_PDM_ACCESSLEVEL", dt_objects.fnLocked(dt_objects.fnLockId(v.id)) as "_PDM_LOCKED"
      from dt_wf.stage_docs d join dt_objects.versions v on v.id = d.id_version
         join dt_wf.stages s on s.id = d.id_stage
         join dt_wf.routes r on r.id = s.id_route
         left join md_types.types t on t.name = v.type_name
      where d.id_stage = p_inIdStage order by v.id;
   return cr;
end $$;
