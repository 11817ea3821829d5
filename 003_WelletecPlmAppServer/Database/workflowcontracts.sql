-- The contracts of DbLoodsmanSession.ContractsB.cs: the business processes' attributes, the navigator, the workflow's
-- notifications, the replacements of missing users and the notes. Booleans come as smallint (0 or 1), as DbSession
-- sends them.

-- The definitions of the business processes' attributes (_ATTRTYPE as the client's attribute types number them; list
-- is the choice list, only_list_items whether a value must come from it).
create table if not exists dt_wf.bproc_attributes (
   id              serial primary key,
   name            text not null,
   attr_type       integer not null,
   list            text,
   only_list_items boolean not null default false
);

create or replace function dt_wf.prNewBProcAttribute(p_name text, p_attrType integer, p_list text, p_onlyListItems smallint,
   out p_result integer) language sql as $$
   insert into dt_wf.bproc_attributes (name, attr_type, list, only_list_items) values (p_name, p_attrType, p_list, p_onlyListItems <> 0)
   returning id
$$;

create or replace function dt_wf.prUpdateBProcAttribute(p_id integer, p_name text, p_attrType integer, p_list text,
   p_onlyListItems smallint) returns void language sql as $$
   update dt_wf.bproc_attributes set name = p_name, attr_type = p_attrType, list = p_list, only_list_items = p_onlyListItems <> 0
   where id = p_id
$$;

create or replace function dt_wf.prDeleteBProcAttribute(p_id integer) returns void language sql as $$
   delete from dt_wf.bproc_attributes where id = p_id
$$;

create or replace function dt_wf.prGetBProcAttributes(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", attr_type as "_ATTRTYPE", coalesce(list, '') as "_LIST",
      only_list_items::integer as "_ONLYLISTITEMS" from dt_wf.bproc_attributes order by name;
   return cr;
end $$;

-- Navigator: the mark a user sets on a stage given to him (or to a post of his) once he has received it (0: none).
create table if not exists dt_wf.stage_received (
   id_stage integer not null references dt_wf.stages (id) on delete cascade,
   id_user  integer not null,
   received integer not null,
   primary key (id_stage, id_user)
);

-- p_binIds: the stage ids, four big-endian bytes each.
create or replace function dt_wf.prSetReceivedStages(p_binIds bytea, p_inMode integer) returns void language sql as $$
   insert into dt_wf.stage_received (id_stage, id_user, received)
   select s.id, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, p_inMode
   from dt_wf.stages s
   where s.id in (select dt_wf.fnIdsOf(p_binIds))
   on conflict (id_stage, id_user) do update set received = excluded.received
$$;

-- The stages given (2) or in progress (3) to the session's user, himself or through a post he holds, that he has
-- not marked received: one row of type 2 (the business processes' stages) for modes 0 (all) and 2; before it one row
-- of type 1 (the supr tasks he works on, assigned, in process or suspended, not marked received; workflowsupr.sql)
-- for modes 0 and 1.
create or replace function dt_wf.prGetUnreceivedTasksQuant(p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_uid integer := nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
begin
   open cr for
      select 1 as "_TASK_TYPE", count(*)::integer as "_QUANTITY"
      from dt_supr.task_workers w join dt_supr.tasks t on t.id = w.id_task
      where w.id_user = v_uid and w.received = 0 and t.state in (1, 2, 3)
      having p_inMode in (0, 1)
      union all
      select 2 as "_TASK_TYPE", count(distinct s.id)::integer as "_QUANTITY"
      from dt_wf.stages s
         join dt_wf.stage_executors e on e.id_stage = s.id
         left join md_types.position_users ru on ru.id_position = e.id_role
      where s.state in (2, 3) and (e.id_user = v_uid or ru.id_user = v_uid)
        and not exists (select 1 from dt_wf.stage_received r where r.id_stage = s.id and r.id_user = v_uid and r.received <> 0)
      having p_inMode in (0, 2);
   return cr;
end $$;

-- The letters of a business process (its correspondence): the author (the session's user, in a post or
-- in none), the stage they concern (0: none), the kind the sender names, and the recipients (a user or a post), each with the date he read it.
create table if not exists dt_wf.letters (
   id             serial primary key,
   id_route       integer not null references dt_wf.routes (id) on delete cascade,
   id_stage       integer not null default 0,
   id_author      integer,
   id_author_role integer,
   date_send      timestamp not null default localtimestamp,
   subject        text,
   body           text,
   letter_type    text
);
create table if not exists dt_wf.letter_recipients (
   id_letter integer not null references dt_wf.letters (id) on delete cascade,
   id_user   integer,
   id_role   integer,
   date_read timestamp
);

-- p_inTo: 0 the post p_inIdRecRole or the user p_inIdRecUser, 1 the process's owner, 2 its auditors, 3 the executors of
-- the stage p_inIdStage (0: of the process's stages in work, -1: of those done). No recipient: no letter (id 0).
create or replace function dt_wf.prSendLetter(p_inIdRoute integer, p_inIdStage integer, p_inIdAuthorRole integer, p_inTo integer,
   p_inIdRecRole integer, p_inIdRecUser integer, p_stSubject text, p_stBody text, p_stType text, out p_inIdLetter integer)
   language plpgsql as $$
declare
   v_users integer[];
   v_roles integer[];
begin
   select array_agg(q.id_user), array_agg(q.id_role) into v_users, v_roles
   from (
      select p_inIdRecUser as id_user, p_inIdRecRole as id_role
      where p_inTo = 0 and (p_inIdRecUser is not null or p_inIdRecRole is not null)
      union select r.id_owner, null from dt_wf.routes r where p_inTo = 1 and r.id = p_inIdRoute and r.id_owner is not null
      union select a.id_user, null from dt_wf.auditors a where p_inTo = 2 and a.id_route = p_inIdRoute
      union select e.id_user, case when e.id_user is null then e.id_role end
      from dt_wf.stage_executors e join dt_wf.stages s on s.id = e.id_stage
      where p_inTo = 3 and s.id_route = p_inIdRoute
        and (p_inIdStage > 0 and s.id = p_inIdStage or p_inIdStage = 0 and s.state in (2, 3) or p_inIdStage = -1 and s.state = 4)
   ) q;
   p_inIdLetter := 0;
   if v_users is null then
      return;
   end if;
   insert into dt_wf.letters (id_route, id_stage, id_author, id_author_role, subject, body, letter_type)
   values (p_inIdRoute, greatest(p_inIdStage, 0), nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, p_inIdAuthorRole,
           p_stSubject, p_stBody, p_stType)
   returning id into p_inIdLetter;
   insert into dt_wf.letter_recipients (id_letter, id_user, id_role)
   select p_inIdLetter, u, r from unnest(v_users, v_roles) as t(u, r);
end $$;

-- Replacements of missing users: the deputy (alt) user takes over the stages and business processes chosen of the
-- missing user until the end date (null: until the replacement is dropped); items lists what went over (kind 2 a
-- stage, 3 a process, as the rights' types number them) so that a drop gives back what the deputy still holds.
create table if not exists dt_wf.replacements (
   id              serial primary key,
   id_missing_user integer not null references md_types.users (id),
   id_alt_user     integer not null references md_types.users (id),
   date_begin      timestamp not null default localtimestamp,
   date_end        timestamp
);
create table if not exists dt_wf.replacement_items (
   id_repl integer not null references dt_wf.replacements (id) on delete cascade,
   kind    integer not null,
   id_item integer not null,
   primary key (id_repl, kind, id_item)
);

create or replace function dt_wf.fnReplacements() returns table ("_ID" integer, "_MISSING_USER_NAME" text, "_ALT_USER_NAME" text,
   "_DATE_BEGIN" timestamp, "_DATE_END" timestamp, id_missing integer, id_alt integer) language sql stable as $$
   select r.id, m.name, a.name, r.date_begin, r.date_end, r.id_missing_user, r.id_alt_user
   from dt_wf.replacements r join md_types.users m on m.id = r.id_missing_user join md_types.users a on a.id = r.id_alt_user
$$;

-- The users who may stand in for the missing user: the others not blocked (status 2).
create or replace function dt_wf.prGetAltUsersForMissingUser(p_stMissingUser text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select u.id as "_ALT_USER_ID", u.name as "_ALT_USER_NAME" from md_types.users u
      where lower(u.name) <> lower(p_stMissingUser) and u.status <> 2 order by u.name;
   return cr;
end $$;

-- The replacements of the users who hold a post of the unit.
create or replace function dt_wf.prGetReplListForDepartment(p_inIdDep integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select "_ID", "_MISSING_USER_NAME", "_ALT_USER_NAME", "_DATE_BEGIN", "_DATE_END" from dt_wf.fnReplacements() r
      where exists (select 1 from md_types.position_users pu join md_types.org_units p on p.id = pu.id_position
                    where pu.id_user = r.id_missing and p.id_parent = p_inIdDep)
      order by "_ID";
   return cr;
end $$;

-- The replacements of the user as the missing one (p_biIsMissing 1) or as the deputy.
create or replace function dt_wf.prGetReplListForUser(p_stUserName text, p_biIsMissing smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select "_ID", "_MISSING_USER_NAME", "_ALT_USER_NAME", "_DATE_BEGIN", "_DATE_END" from dt_wf.fnReplacements() r
      where lower(case when p_biIsMissing <> 0 then r."_MISSING_USER_NAME" else r."_ALT_USER_NAME" end) = lower(p_stUserName)
      order by "_ID";
   return cr;
end $$;

create or replace function dt_wf.prGetReplacementInfo(p_inIdRepl integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select "_MISSING_USER_NAME", "_ALT_USER_NAME", "_DATE_BEGIN", "_DATE_END" from dt_wf.fnReplacements() where "_ID" = p_inIdRepl;
   return cr;
end $$;

-- The stages given to the user himself that are not done (new, given, in progress), with their process and its object;
-- p_stFilter (empty: all) is looked for in the stage's and the process's names.
create or replace function dt_wf.prGetWFTasksOfUser(p_stUserName text, p_stFilter text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID", s.task as "_NAME", r.id as "_ID_ROUTE", r.name as "_ROUTENAME", r.wf_state as "_WF_STATE",
             coalesce(r.id_owner, 0) as "_OWNER_ID", o.name as "_OWNER_NAME", o.fullname as "_OWNER_FULLNAME",
             coalesce(r.pdm_id, 0) as "_PDM_ID", v.type_name as "_PDM_TYPE", v.product as "_PDM_PRODUCT", v.version as "_PDM_VERSION",
             s.state as "_EXEC_STATE"
      from dt_wf.stages s
         join dt_wf.stage_executors e on e.id_stage = s.id
         join md_types.users u on u.id = e.id_user
         join dt_wf.routes r on r.id = s.id_route
         left join md_types.users o on o.id = r.id_owner
         left join dt_objects.versions v on v.id = r.pdm_id
      where lower(u.name) = lower(p_stUserName) and s.state in (0, 2, 3)
        and (coalesce(p_stFilter, '') = '' or s.task ilike '%' || p_stFilter || '%' or r.name ilike '%' || p_stFilter || '%')
      order by s.id;
   return cr;
end $$;

-- The processes the user owns (not the typical ones), with their object; p_stFilter as above on the process's name.
create or replace function dt_wf.prGetBProcOfUser(p_stUserName text, p_stFilter text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_ID", r.name as "_NAME", r.wf_state as "_WF_STATE", r.id_owner as "_OWNER_ID", o.name as "_OWNER_NAME",
             o.fullname as "_OWNER_FULLNAME", coalesce(r.pdm_id, 0) as "_PDM_ID", v.type_name as "_PDM_TYPE", v.product as "_PDM_PRODUCT",
             v.version as "_PDM_VERSION"
      from dt_wf.routes r
         join md_types.users o on o.id = r.id_owner
         left join dt_objects.versions v on v.id = r.pdm_id
      where lower(o.name) = lower(p_stUserName) and r.is_typical = 0
        and (coalesce(p_stFilter, '') = '' or r.name ilike '%' || p_stFilter || '%')
      order by r.id;
   return cr;
end $$;

-- A replacement: the chosen stages (given to the missing user himself) and processes (he owns) go to the deputy.
create or replace function dt_wf.prCreateUserReplacement(p_stMissingUser text, p_stAltUser text, p_dtEnd timestamp,
   p_binStageIds bytea, p_binBProcIds bytea, out p_inIdRepl integer) language plpgsql as $$
declare
   v_missing integer := (select id from md_types.users where lower(name) = lower(p_stMissingUser));
   v_alt integer := (select id from md_types.users where lower(name) = lower(p_stAltUser));
begin
   insert into dt_wf.replacements (id_missing_user, id_alt_user, date_end) values (v_missing, v_alt, p_dtEnd) returning id into p_inIdRepl;
   insert into dt_wf.replacement_items (id_repl, kind, id_item)
   select p_inIdRepl, 2, e.id_stage from dt_wf.stage_executors e
   where e.id_user = v_missing and e.id_stage in (select dt_wf.fnIdsOf(p_binStageIds))
   union select p_inIdRepl, 3, r.id from dt_wf.routes r where r.id_owner = v_missing and r.id in (select dt_wf.fnIdsOf(p_binBProcIds));
   update dt_wf.stage_executors e set id_user = v_alt
   where e.id_user = v_missing and e.id_stage in (select id_item from dt_wf.replacement_items where id_repl = p_inIdRepl and kind = 2);
   update dt_wf.routes r set id_owner = v_alt
   where r.id in (select id_item from dt_wf.replacement_items where id_repl = p_inIdRepl and kind = 3);
end $$;

-- The drop gives back to the missing user what the deputy still holds of the replacement's items.
create or replace function dt_wf.prDropUserReplacement(p_inIdRepl integer) returns void language plpgsql as $$
declare
   v_missing integer;
   v_alt integer;
begin
   select id_missing_user, id_alt_user into v_missing, v_alt from dt_wf.replacements where id = p_inIdRepl;
   update dt_wf.stage_executors e set id_user = v_missing
   where e.id_user = v_alt and e.id_stage in (select id_item from dt_wf.replacement_items where id_repl = p_inIdRepl and kind = 2);
   update dt_wf.routes r set id_owner = v_missing
   where r.id_owner = v_alt and r.id in (select id_item from dt_wf.replacement_items where id_repl = p_inIdRepl and kind = 3);
   delete from dt_wf.replacements where id = p_inIdRepl;
end $$;

-- Notes (MainSystem/NoteSystem, on notifications.sql's dt_notes): the image of a note on an alternate view of the
-- object, the note's guid, and the files attached to notes.
alter table dt_notes.notes add column if not exists image bytea;
alter table dt_notes.notes add column if not exists id_altview integer not null default 0;
alter table dt_notes.notes add column if not exists guid uuid not null default gen_random_uuid();
create table if not exists dt_notes.attachments (
   id        serial primary key,
   id_note   integer not null references dt_notes.notes (id) on delete cascade,
   name      text not null,
   extension text not null default '',
   body      bytea,
   date      timestamp not null default localtimestamp,
   id_author integer
);

-- A note of the session's user; its subscribers (p_binSubscribers: four big-endian bytes each) follow it.
create or replace function dt_notes.prCreateNote(p_inObjectCode integer, p_inIdObject integer, p_inIdParent integer, p_stAttachments text,
   p_stText text, p_biNotify smallint, p_binSubscribers bytea, out p_inIdNote integer) language plpgsql as $$
begin
   insert into dt_notes.notes (id_parent, object_type, id_object, id_user, text, attachments, notify_subscribers)
   values (p_inIdParent, p_inObjectCode, p_inIdObject, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer,
           coalesce(p_stText, ''), coalesce(p_stAttachments, ''), p_biNotify <> 0)
   returning id into p_inIdNote;
   insert into dt_notes.subscribers (id_note, id_user, id_added_user)
   select distinct p_inIdNote, i, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer from dt_wf.fnIdsOf(p_binSubscribers) i;
end $$;

-- The notes of an object. Dates not reached come as 1899-12-30, the zero date.
create or replace function dt_notes.prGetNotes(p_inObjectCode integer, p_inIdObject integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select n.id as "_ID_NOTE", n.id_parent as "_ID_PARENT", n.id_user as "_ID_USER", n.date_create as "_DATE_CREATE", n.text as "_TEXT",
             timestamp '1899-12-30' as "_DATE_DELETED", n.date_changed as "_DATE_CHANGED",
             coalesce(n.date_decision, timestamp '1899-12-30') as "_DATE_DECISION", n.attachments as "_ATTACHMENTS",
             a.name as "_AUTHOR_NAME", a.fullname as "_AUTHOR_FULLNAME", coalesce(n.date_closed, timestamp '1899-12-30') as "_DATE_CLOSED",
             n.image as "_IMAGE", n.id_altview as "_ALTVIEW_ID", n.id_altview::text as "_ALTVIEW_NUMBER", n.state as "_STATE",
             coalesce(n.id_user_worked, 0) as "_ID_USER_WORKED", w.name as "_WORKED_USER_NAME", w.fullname as "_WORKED_USER_FULLNAME",
             n.notify_subscribers::integer as "_NOTIFY_SUBSCRIBERS", 0 as "_IS_REPLACEMENT", n.guid::text as "_GUID"
      from dt_notes.notes n
         left join md_types.users a on a.id = n.id_user
         left join md_types.users w on w.id = n.id_user_worked
      where n.object_type = p_inObjectCode and n.id_object = p_inIdObject
      order by n.id;
   return cr;
end $$;

create or replace function dt_notes.prUpdateNote(p_inIdNote integer, p_stText text, p_stAttachments text) returns void language sql as $$
   update dt_notes.notes set text = coalesce(p_stText, ''), attachments = coalesce(p_stAttachments, ''), date_changed = localtimestamp
   where id = p_inIdNote
$$;

-- A note goes with its replies.
create or replace function dt_notes.prDeleteNote(p_inIdNote integer) returns void language sql as $$
   with recursive tree(id) as (select p_inIdNote union select n.id from dt_notes.notes n join tree t on n.id_parent = t.id)
   delete from dt_notes.notes where id in (select id from tree)
$$;

-- Closing dates the note; a new state dates the decision and names the session's user as the one who worked it.
create or replace function dt_notes.prCloseNote(p_inIdNote integer) returns void language sql as $$
   update dt_notes.notes set date_closed = localtimestamp, date_changed = localtimestamp where id = p_inIdNote
$$;

create or replace function dt_notes.prUpdateNoteState(p_inIdNote integer, p_inState integer) returns void language sql as $$
   update dt_notes.notes set state = p_inState, date_decision = localtimestamp, date_changed = localtimestamp,
      id_user_worked = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
   where id = p_inIdNote
$$;

create or replace function dt_notes.prSetNoteNotifySetting(p_inIdNote integer, p_biNotify smallint) returns void language sql as $$
   update dt_notes.notes set notify_subscribers = p_biNotify <> 0 where id = p_inIdNote
$$;

create or replace function dt_notes.prAddNoteSubscriber(p_inIdNote integer, p_inIdUser integer) returns void language sql as $$
   insert into dt_notes.subscribers (id_note, id_user, id_added_user)
   values (p_inIdNote, p_inIdUser, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer) on conflict do nothing
$$;

create or replace function dt_notes.prDeleteNoteSubscriber(p_inIdNote integer, p_inIdUser integer) returns void language sql as $$
   delete from dt_notes.subscribers where id_note = p_inIdNote and id_user = p_inIdUser
$$;

create or replace function dt_notes.prSetNoteImage(p_inIdNote integer, p_inIdAltView integer, p_imImage bytea) returns void language sql as $$
   update dt_notes.notes set image = p_imImage, id_altview = p_inIdAltView, date_changed = localtimestamp where id = p_inIdNote
$$;

create or replace function dt_notes.prUploadNoteAttachment(p_inIdNote integer, p_imBody bytea, p_stName text, p_stExtension text,
   out p_inId integer) language sql as $$
   insert into dt_notes.attachments (id_note, body, name, extension, id_author)
   values (p_inIdNote, p_imBody, p_stName, coalesce(p_stExtension, ''), nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)
   returning id
$$;

create or replace function dt_notes.prDeleteNoteAttachment(p_inId integer) returns void language sql as $$
   delete from dt_notes.attachments where id = p_inId
$$;

-- The attachments of the notes (p_binIds: four big-endian bytes each), without their bodies.
create or replace function dt_notes.prGetNotesAttachmentsList(p_binIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ATTACHMENT_ID", a.id_note as "_NOTE_ID", a.name as "_FILE_NAME", a.extension as "_FILE_EXTENSION",
             coalesce(length(a.body), 0)::bigint as "_SIZE", a.date as "_ATTACH_DATE", a.id_author as "_AUTHOR_ID",
             u.name as "_AUTHOR_NAME", u.fullname as "_AUTHOR_FULLNAME"
      from dt_notes.attachments a left join md_types.users u on u.id = a.id_author
      where a.id_note in (select dt_wf.fnIdsOf(p_binIds)) order by a.id;
   return cr;
end $$;

create or replace function dt_notes.prGetNoteAttachmentBody(p_inId integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select a.body as "_BODY" from dt_notes.attachments a where a.id = p_inId;
   return cr;
end $$;

-- What the missing user holds that a replacement may hand over (_TYPE 2 a stage given to him, 3 a process he owns,
-- _STATE the stage's or the process's state); the program keeps no check-outs (0); supr tasks (1) are not handed over (not yet joined).
create or replace function dt_wf.prGetRightListOfMissingUser(p_stMissingUser text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID", s.task as "_NAME", 2 as "_TYPE", s.state as "_STATE"
      from dt_wf.stages s join dt_wf.stage_executors e on e.id_stage = s.id join md_types.users u on u.id = e.id_user
      where lower(u.name) = lower(p_stMissingUser) and s.state in (0, 2, 3)
      union all
      select r.id, r.name, 3, r.wf_state from dt_wf.routes r join md_types.users u on u.id = r.id_owner
      where lower(u.name) = lower(p_stMissingUser) and r.is_typical = 0
      order by 3, 1;
   return cr;
end $$;

-- What the replacement handed over; p_stFilter (empty: all) is looked for in the names.
create or replace function dt_wf.prGetRightListOfReplacement(p_inIdRepl integer, p_stFilter text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select q.* from (
         select s.id as "_ID", s.task as "_NAME", 2 as "_TYPE", s.state as "_STATE"
         from dt_wf.replacement_items i join dt_wf.stages s on s.id = i.id_item where i.id_repl = p_inIdRepl and i.kind = 2
         union all
         select r.id, r.name, 3, r.wf_state
         from dt_wf.replacement_items i join dt_wf.routes r on r.id = i.id_item where i.id_repl = p_inIdRepl and i.kind = 3
      ) q
      where coalesce(p_stFilter, '') = '' or q."_NAME" ilike '%' || p_stFilter || '%'
      order by 3, 1;
   return cr;
end $$;
