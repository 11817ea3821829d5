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

-- Navigator: the mark a user sets on a stage given to him (or to a role of his) once he has received it (0: none).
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
   where s.id in (select (get_byte(p_binIds, i) << 24) | (get_byte(p_binIds, i + 1) << 16) | (get_byte(p_binIds, i + 2) << 8) | get_byte(p_binIds, i + 3)
                  from generate_series(0, length(p_binIds) - 4, 4) i)
   on conflict (id_stage, id_user) do update set received = excluded.received
$$;

-- The stages given (2) or in progress (3) to the session's user, himself or through a role of the process, that he has
-- not marked received: one row of type 2 (the business processes' stages) for modes 0 (all) and 2.
create or replace function dt_wf.prGetUnreceivedTasksQuant(p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_uid integer := nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
begin
   open cr for
      select 2 as "_TASK_TYPE", count(distinct s.id)::integer as "_QUANTITY"
      from dt_wf.stages s
         join dt_wf.stage_executors e on e.id_stage = s.id
         left join dt_wf.role_users ru on ru.id_role = e.id_role
      where s.state in (2, 3) and (e.id_user = v_uid or ru.id_user = v_uid)
        and not exists (select 1 from dt_wf.stage_received r where r.id_stage = s.id and r.id_user = v_uid and r.received <> 0)
      having p_inMode in (0, 2);
   return cr;
end $$;

-- The letters of a business process (its correspondence): the author (the session's user, in a role of the process or
-- in none), the stage they concern (0: none), the kind the sender names, and the recipients (a user or a role of the
-- process), each with the date he read it.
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

-- p_inTo: 0 the role p_inIdRecRole or the user p_inIdRecUser, 1 the process's owner, 2 its auditors, 3 the executors of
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
