-- The supervision's tasks (WorkFlow/SuprSystem, DbLoodsmanSession.Supr.cs): a tree of tasks (a root task is a project),
-- their workers, checker, subscribers, attachments, attribute values (md_tasks.attributes, metadata2.sql), the users'
-- favourites and the history of their changes. Named to sort after workflowcontracts.sql and workflowcorrespondence.sql
-- (dt_wf.fnIdsOf, dt_wf.fnCurrentUser). Booleans come as smallint (0 or 1), as DbSession sends them; id lists as four
-- big-endian bytes an id; attribute name lists as one text, a name a line.
-- States (TaskStates): 0 new, 1 assigned, 2 in process, 3 suspended, 4 completed, 5 in archive, 6 cancelled,
-- 7 scheduled, 8 accomplished, 9 under check.
create schema if not exists dt_supr;

create table if not exists dt_supr.tasks (
   id                serial primary key,
   id_parent         integer not null default 0,
   wbs_pos           integer not null default 0,
   topic             text not null default '',
   description       text,
   id_author         integer,
   plan_duration     double precision not null default 0,
   plan_start        timestamp,
   plan_finish       timestamp,
   deadline          timestamp,
   duration          double precision not null default 0,
   start_date        timestamp,
   finish_date       timestamp,
   last_start        timestamp,
   priority          integer not null default 0,
   completion        integer not null default 0,
   state             integer not null default 0,
   calc_direction    integer not null default 0,
   begin_restriction integer not null default 0,
   end_restriction   integer not null default 0,
   id_checker        integer,
   checker_received  integer not null default 0
);

-- received: the worker's mark that he has received the task (the navigator's; 0 none).
create table if not exists dt_supr.task_workers (
   id_task    integer not null references dt_supr.tasks (id) on delete cascade,
   id_user    integer not null,
   is_trusted integer not null default 0,
   workload   integer not null default 0,
   useload    integer not null default 0,
   received   integer not null default 0,
   primary key (id_task, id_user)
);

create table if not exists dt_supr.task_subscribers (
   id_task    integer not null references dt_supr.tasks (id) on delete cascade,
   id_user    integer not null,
   is_trusted integer not null default 0,
   primary key (id_task, id_user)
);

create table if not exists dt_supr.favorites (
   id_task integer not null references dt_supr.tasks (id) on delete cascade,
   id_user integer not null,
   primary key (id_task, id_user)
);

create table if not exists dt_supr.task_attachments (
   id              serial primary key,
   id_task         integer not null references dt_supr.tasks (id) on delete cascade,
   url             text,
   name            text,
   stereo_type     integer not null default 0,
   id_object       integer not null default 0,
   attachment_type integer not null default 0
);

create table if not exists dt_supr.task_attr_values (
   id_task integer not null references dt_supr.tasks (id) on delete cascade,
   id_attr integer not null references md_tasks.attributes (id) on delete cascade,
   value   text,
   primary key (id_task, id_attr)
);

-- One change of a task: action 1 added, 2 changed, 3 removed; subject 1 the task's properties, 2 its state, 3 the task
-- itself (deleted), 4 a worker, 5 the checker, 6 a subscriber, 7 an attachment, 8 the author, 10 an attribute value
-- (the layouts of SuprControllerV1.GetTaskHistoryContent). content: what changed (a task's row for 1 and 3).
create table if not exists dt_supr.history (
   id           serial primary key,
   id_task      integer not null,
   topic        text,
   id_user      integer,
   change_date  timestamp not null default localtimestamp,
   action_type  integer not null,
   changed_subj integer not null,
   content      jsonb
);

create or replace function dt_supr.prAddHistory(p_inIdTask integer, p_inAction integer, p_inSubj integer, p_content jsonb)
   returns void language sql as $$
   insert into dt_supr.history (id_task, topic, id_user, action_type, changed_subj, content)
   select p_inIdTask, t.topic, dt_wf.fnCurrentUser(), p_inAction, p_inSubj, coalesce(p_content, to_jsonb(t))
   from dt_supr.tasks t where t.id = p_inIdTask
$$;

-- The project of a task: the root of its tree.
create or replace function dt_supr.fnProjectOf(p_inIdTask integer) returns integer language sql stable as $$
   with recursive up (id, id_parent) as (
      select id, id_parent from dt_supr.tasks where id = p_inIdTask
      union all
      select t.id, t.id_parent from dt_supr.tasks t join up on t.id = up.id_parent
   )
   select id from up where id_parent = 0
$$;

-- The tasks under a task (itself included).
create or replace function dt_supr.fnSubtree(p_inIdTask integer) returns setof integer language sql stable as $$
   with recursive down (id) as (
      select p_inIdTask
      union all
      select t.id from dt_supr.tasks t join down on t.id_parent = down.id
   )
   select id from down
$$;

create or replace function dt_supr.fnTaskExists(p_inIdTask integer) returns integer language plpgsql as $$
begin
   if not exists (select 1 from dt_supr.tasks where id = p_inIdTask) then
      raise exception 'Задание % не существует.', p_inIdTask;
   end if;
   return p_inIdTask;
end $$;

-- The rows of the tasks as the lists give them: mode 1 the task's own columns, 2 with its people, counts and the marks
-- of p_inIdUser (his work on it, subscription, favourite, received); the worker shown is p_inIdUser if he is one, else
-- the first. p_stAttrs: names of task attributes whose values follow as columns of those names. Milestones, plans,
-- conflicts, work, linked processes and archives the program does not keep: their columns are 0.
create or replace function dt_supr.prOpenTasks(cr refcursor, p_ids integer[], p_inIdUser integer, p_inMode integer, p_stAttrs text)
   returns refcursor language plpgsql as $$
declare
   v_sql text := 'select t.id as "_ID_TASK", t.topic as "_TOPIC", t.description as "_DESCRIPTION", coalesce(t.id_author, 0) as "_ID_AUTHOR",
      t.plan_duration as "_PLAN_DURATION", t.plan_start as "_PLAN_START", t.plan_finish as "_PLAN_FINISH", t.deadline as "_DEADLINE",
      t.duration as "_DURATION", t.start_date as "_START", t.finish_date as "_FINISH", t.last_start as "_LAST_START",
      t.priority as "_PRIORITY", t.completion as "_COMPLETION", t.state as "_STATE", t.calc_direction as "_CALCDIRECTION",
      t.begin_restriction as "_START_RESTRICTION", t.end_restriction as "_FINISH_RESTRICTION", t.id_parent as "_ID_PARENT",
      t.wbs_pos as "_WBS_POS", ';
   v_name text;
begin
   if p_inMode = 2 then
      v_sql := v_sql || 'a.name as "_AUTHOR_NAME", a.fullname as "_AUTHOR_FULLNAME", coalesce(w.id_user, 0) as "_ID_WORKER",
         wu.name as "_WORKER_NAME", wu.fullname as "_WORKER_FULLNAME", coalesce(w.is_trusted, 0) as "_IS_TRUSTED",
         coalesce(w.workload, 0) as "_WORKLOAD", coalesce(w.useload, 0) as "_USELOAD", coalesce(t.id_checker, 0) as "_ID_CHECKER",
         cu.name as "_CHECKER_NAME", cu.fullname as "_CHECKER_FULLNAME",
         (exists (select 1 from dt_supr.task_subscribers s where s.id_task = t.id and s.id_user = $2))::integer as "_IS_SUBSCRIBER",
         (select count(*) from dt_supr.task_subscribers s where s.id_task = t.id)::integer as "_SUBS_QUANTITY",
         (exists (select 1 from dt_supr.tasks c where c.id_parent = t.id))::integer as "_IS_SUMMARY",
         (exists (select 1 from dt_supr.favorites f where f.id_task = t.id and f.id_user = $2))::integer as "_IS_FAVORITE",
         (select count(*) from dt_supr.task_attachments x where x.id_task = t.id)::integer as "_ATTACHMENTS",
         0 as "_NOTES", 0 as "_CORRESPONDENCE", 0 as "_RESOURCECONFLICT", 0 as "_TIMECONFLICT",
         dt_supr.fnProjectOf(t.id) as "_PROJECT_ID", ';
   end if;
   v_sql := v_sql || '0 as "_MILESTONE", 0 as "_STARTMODE", 0 as "_TBP_ID", 0 as "_PDM_OBJECT_ID", 0 as "_START_POINT", 0 as "_BP_ID", ';
   if p_inMode = 2 then
      v_sql := v_sql || 'coalesce(w.received, 0) as "_WORKER_RECEIVED", t.checker_received as "_CHECKER_RECEIVED", 0 as "_PLAN_WORK",
         0 as "_WORK", 0 as "_FIXED_PROP", ';
   end if;
   v_sql := v_sql || '0 as "_IS_PLAN", (t.state = 5)::integer as "_IS_ARCHIVED"';
   foreach v_name in array coalesce(string_to_array(nullif(p_stAttrs, ''), E'\n'), '{}') loop
      v_sql := v_sql || format(', (select v.value from dt_supr.task_attr_values v join md_tasks.attributes m on m.id = v.id_attr
         where v.id_task = t.id and m.name = %L) as %I', v_name, v_name);
   end loop;
   v_sql := v_sql || ' from dt_supr.tasks t
      left join md_types.users a on a.id = t.id_author
      left join lateral (select * from dt_supr.task_workers x where x.id_task = t.id order by (x.id_user = $2) desc, x.id_user limit 1) w on true
      left join md_types.users wu on wu.id = w.id_user
      left join md_types.users cu on cu.id = t.id_checker
      where t.id = any($1) order by t.id';
   open cr for execute v_sql using p_ids, p_inIdUser;
   return cr;
end $$;

-- A new task under p_inParentId (0: a project) at position p_inChildPos among its siblings (0: the last); _INIDTASK.
create or replace function dt_supr.prNewTask(p_inParentId integer, p_inChildPos integer, p_stTopic text, p_stDescription text,
   p_inAuthorId integer, p_flPlanDuration double precision, p_dtPlanStart timestamp, p_dtPlanFinish timestamp, p_dtDeadline timestamp,
   p_flDuration double precision, p_dtStart timestamp, p_dtFinish timestamp, p_inPriority integer, p_inCompletion integer,
   p_inState integer, p_inCalcDirection integer, p_inBeginRestriction integer, p_inEndRestriction integer, cr refcursor)
   returns refcursor language plpgsql as $$
declare
   v_id  integer;
   v_pos integer := p_inChildPos;
begin
   if coalesce(v_pos, 0) <= 0 then
      select coalesce(max(wbs_pos), 0) + 1 into v_pos from dt_supr.tasks where id_parent = coalesce(p_inParentId, 0);
   else
      update dt_supr.tasks set wbs_pos = wbs_pos + 1 where id_parent = coalesce(p_inParentId, 0) and wbs_pos >= v_pos;
   end if;
   insert into dt_supr.tasks (id_parent, wbs_pos, topic, description, id_author, plan_duration, plan_start, plan_finish, deadline,
      duration, start_date, finish_date, priority, completion, state, calc_direction, begin_restriction, end_restriction)
   values (coalesce(p_inParentId, 0), v_pos, coalesce(p_stTopic, ''), p_stDescription, nullif(p_inAuthorId, 0), coalesce(p_flPlanDuration, 0),
      p_dtPlanStart, p_dtPlanFinish, p_dtDeadline, coalesce(p_flDuration, 0), p_dtStart, p_dtFinish, coalesce(p_inPriority, 0),
      coalesce(p_inCompletion, 0), coalesce(p_inState, 0), coalesce(p_inCalcDirection, 0), coalesce(p_inBeginRestriction, 0),
      coalesce(p_inEndRestriction, 0))
   returning id into v_id;
   perform dt_supr.prAddHistory(v_id, 1, 1, null);
   open cr for select v_id as "_INIDTASK";
   return cr;
end $$;

create or replace function dt_supr.prUpdateTask(p_inIdTask integer, p_stTopic text, p_stDescription text, p_inAuthorId integer,
   p_flPlanDuration double precision, p_dtPlanStart timestamp, p_dtPlanFinish timestamp, p_dtDeadline timestamp, p_inPriority integer,
   p_inCompletion integer, p_inCalcDirection integer, p_inBeginRestriction integer, p_inEndRestriction integer)
   returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   update dt_supr.tasks set topic = coalesce(p_stTopic, ''), description = p_stDescription, id_author = nullif(p_inAuthorId, 0),
      plan_duration = coalesce(p_flPlanDuration, 0), plan_start = p_dtPlanStart, plan_finish = p_dtPlanFinish, deadline = p_dtDeadline,
      priority = coalesce(p_inPriority, 0), completion = coalesce(p_inCompletion, 0), calc_direction = coalesce(p_inCalcDirection, 0),
      begin_restriction = coalesce(p_inBeginRestriction, 0), end_restriction = coalesce(p_inEndRestriction, 0)
   where id = p_inIdTask;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 1, null);
end $$;

-- The properties without the plan's dates and the completion.
create or replace function dt_supr.prUpdateTaskProps(p_inIdTask integer, p_stTopic text, p_stDescription text, p_inAuthorId integer,
   p_dtDeadline timestamp, p_inPriority integer, p_inCalcDirection integer, p_inBeginRestriction integer, p_inEndRestriction integer)
   returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   update dt_supr.tasks set topic = coalesce(p_stTopic, ''), description = p_stDescription, id_author = nullif(p_inAuthorId, 0),
      deadline = p_dtDeadline, priority = coalesce(p_inPriority, 0), calc_direction = coalesce(p_inCalcDirection, 0),
      begin_restriction = coalesce(p_inBeginRestriction, 0), end_restriction = coalesce(p_inEndRestriction, 0)
   where id = p_inIdTask;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 1, null);
end $$;

create or replace function dt_supr.prSetTaskCompletion(p_inIdTask integer, p_inCompletion integer) returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   update dt_supr.tasks set completion = p_inCompletion where id = p_inIdTask;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 1, null);
end $$;

-- Deletes the task, with its sub-tasks (p_biWithSubTasks 1) or handing them to its parent: a row a task (_SIGN 1 deleted,
-- 0 moved to _INIDPARENT).
create or replace function dt_supr.prDeleteTask(p_inIdTask integer, p_biWithSubTasks smallint, cr refcursor) returns refcursor
   language plpgsql as $$
declare
   v_parent integer;
   v_ids    integer[];
   v_moved  integer[];
   v_id     integer;
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   select id_parent into v_parent from dt_supr.tasks where id = p_inIdTask;
   if p_biWithSubTasks <> 0 then
      v_ids := array(select dt_supr.fnSubtree(p_inIdTask));
      v_moved := '{}';
   else
      v_ids := array[p_inIdTask];
      v_moved := array(select id from dt_supr.tasks where id_parent = p_inIdTask order by wbs_pos, id);
      update dt_supr.tasks set id_parent = v_parent where id = any(v_moved);
   end if;
   foreach v_id in array v_ids loop
      perform dt_supr.prAddHistory(v_id, 3, 3, null);
   end loop;
   delete from dt_supr.tasks where id = any(v_ids);
   open cr for
      select i as "_INID", case when i = p_inIdTask then v_parent else 0 end as "_INIDPARENT", 1 as "_SIGN" from unnest(v_ids) i
      union all
      select i, v_parent, 0 from unnest(v_moved) i;
   return cr;
end $$;

-- The tasks under (p_inDirection 0) or above (else) a task: one level (p_inFull 0) or all.
create or replace function dt_supr.prGetWBS(p_inIdTask integer, p_inDirection integer, p_inFull integer, p_inMode integer,
   p_stAttrs text, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_ids integer[];
begin
   if p_inDirection = 0 then
      v_ids := case when p_inFull = 0 then array(select id from dt_supr.tasks where id_parent = p_inIdTask)
                    else array(select s from dt_supr.fnSubtree(p_inIdTask) s where s <> p_inIdTask) end;
   else
      v_ids := array(with recursive up (id, id_parent, lvl) as (
                        select p.id, p.id_parent, 1 from dt_supr.tasks p join dt_supr.tasks t on t.id_parent = p.id where t.id = p_inIdTask
                        union all
                        select p.id, p.id_parent, up.lvl + 1 from dt_supr.tasks p join up on p.id = up.id_parent)
                     select id from up where p_inFull <> 0 or lvl = 1);
   end if;
   return dt_supr.prOpenTasks(cr, v_ids, dt_wf.fnCurrentUser(), p_inMode, p_stAttrs);
end $$;

create or replace function dt_supr.prGetTasks(p_binIds bytea, p_inMode integer, p_stAttrs text, cr refcursor) returns refcursor
   language plpgsql as $$
begin
   return dt_supr.prOpenTasks(cr, array(select dt_wf.fnIdsOf(p_binIds)), dt_wf.fnCurrentUser(), p_inMode, p_stAttrs);
end $$;

-- A user's tasks (p_inKind): 1 those he works on (incoming), 2 he is the author of (outgoing), 3 he subscribes to,
-- 4 he checks, 5 the new ones he works on (not yet received, assigned, in process or suspended), 6 those he completed,
-- 7 his (worker or author) archived, 8 his cancelled ones, both of the year p_inYear of their finish (0: any), 9 his
-- favourites. p_binStates: the states (none: any) for kinds 1 to 4.
create or replace function dt_supr.prGetUserTasks(p_inKind integer, p_inIdUser integer, p_binStates bytea, p_inYear integer,
   p_inMode integer, p_stAttrs text, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_states integer[] := array(select dt_wf.fnIdsOf(p_binStates));
begin
   return dt_supr.prOpenTasks(cr, array(
      select t.id from dt_supr.tasks t
      where case p_inKind
         when 1 then exists (select 1 from dt_supr.task_workers w where w.id_task = t.id and w.id_user = p_inIdUser)
         when 2 then t.id_author = p_inIdUser
         when 3 then exists (select 1 from dt_supr.task_subscribers s where s.id_task = t.id and s.id_user = p_inIdUser)
         when 4 then t.id_checker = p_inIdUser
         when 5 then t.state in (1, 2, 3)
                 and exists (select 1 from dt_supr.task_workers w where w.id_task = t.id and w.id_user = p_inIdUser and w.received = 0)
         when 6 then t.state in (4, 8) and exists (select 1 from dt_supr.task_workers w where w.id_task = t.id and w.id_user = p_inIdUser)
         when 9 then exists (select 1 from dt_supr.favorites f where f.id_task = t.id and f.id_user = p_inIdUser)
         else t.state = case p_inKind when 7 then 5 else 6 end
              and (p_inYear = 0 or extract(year from coalesce(t.finish_date, t.plan_finish)) = p_inYear)
              and (t.id_author = p_inIdUser or exists (select 1 from dt_supr.task_workers w where w.id_task = t.id and w.id_user = p_inIdUser))
         end
        and (p_inKind > 4 or cardinality(v_states) = 0 or t.state = any(v_states))), p_inIdUser, p_inMode, p_stAttrs);
end $$;

-- The tasks whose topic, description, worker's or author's name or attachment's name (as the flags choose) hold the
-- pattern (case aside), among the tasks under the context's tasks (none: all).
create or replace function dt_supr.prFindTasksSimple(p_stPattern text, p_biTopic smallint, p_biDescription smallint,
   p_biWorkerName smallint, p_biAuthorName smallint, p_biAttachments smallint, p_binContext bytea, p_inMode integer, p_stAttrs text,
   cr refcursor) returns refcursor language plpgsql as $$
declare
   v_like text := '%' || coalesce(p_stPattern, '') || '%';
begin
   return dt_supr.prOpenTasks(cr, array(
      select t.id from dt_supr.tasks t left join md_types.users a on a.id = t.id_author
      where (p_binContext is null or length(p_binContext) = 0
             or t.id in (select dt_supr.fnSubtree(c) from dt_wf.fnIdsOf(p_binContext) c))
        and (p_biTopic <> 0 and t.topic ilike v_like
             or p_biDescription <> 0 and t.description ilike v_like
             or p_biAuthorName <> 0 and (a.name ilike v_like or a.fullname ilike v_like)
             or p_biWorkerName <> 0 and exists (select 1 from dt_supr.task_workers w join md_types.users u on u.id = w.id_user
                                                 where w.id_task = t.id and (u.name ilike v_like or u.fullname ilike v_like))
             or p_biAttachments <> 0 and exists (select 1 from dt_supr.task_attachments x where x.id_task = t.id and x.name ilike v_like))),
      dt_wf.fnCurrentUser(), p_inMode, p_stAttrs);
end $$;

-- The projects (root tasks) in which the user is the author, a worker or the checker of a task, or (p_inFetchSubscr 1)
-- a subscriber; p_stStates: the projects' states, comma separated (empty: any).
create or replace function dt_supr.prGetProjects(p_inIdUser integer, p_stStates text, p_inFetchSubscr smallint, cr refcursor)
   returns refcursor language plpgsql as $$
begin
   return dt_supr.prOpenTasks(cr, array(
      select distinct dt_supr.fnProjectOf(t.id) from dt_supr.tasks t
      where t.id_author = p_inIdUser or t.id_checker = p_inIdUser
         or exists (select 1 from dt_supr.task_workers w where w.id_task = t.id and w.id_user = p_inIdUser)
         or p_inFetchSubscr <> 0 and exists (select 1 from dt_supr.task_subscribers s where s.id_task = t.id and s.id_user = p_inIdUser)
      intersect
      select p.id from dt_supr.tasks p
      where p.id_parent = 0
        and (coalesce(trim(p_stStates), '') = '' or p.state in (select trim(s)::integer from unnest(string_to_array(p_stStates, ',')) s))),
      p_inIdUser, 2, null);
end $$;

-- State: in process (2) starts the task (its start, the first time) and restarts it (last start), completed (4) and
-- accomplished (8) finish it complete; p_inDuration (0: kept) its duration; p_inTaskReference the task whose change set it
-- (0: none).
create or replace function dt_supr.prSetState(p_inIdTask integer, p_inState integer, p_inDuration integer, p_stComment text,
   p_inTaskReference integer) returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   update dt_supr.tasks set state = p_inState,
      start_date = case when p_inState = 2 then coalesce(start_date, localtimestamp) else start_date end,
      last_start = case when p_inState = 2 then localtimestamp else last_start end,
      finish_date = case when p_inState in (4, 8) then localtimestamp else finish_date end,
      completion = case when p_inState in (4, 8) then 100 else completion end,
      duration = case when coalesce(p_inDuration, 0) <> 0 then p_inDuration else duration end
   where id = p_inIdTask;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 2,
      jsonb_build_object('state', p_inState, 'comment', p_stComment, 'source', coalesce(nullif(p_inTaskReference, 0), p_inIdTask)));
end $$;

-- The states of many tasks (p_binIds and p_binStates pairwise): a row a task whose state was not set (_ERROR_CODE 1,
-- _ERROR_MESSAGE why).
create or replace function dt_supr.prSetTasksStates(p_binIds bytea, p_binStates bytea, cr refcursor) returns refcursor
   language plpgsql as $$
declare
   r record;
   v_failed integer[] := '{}';
   v_states integer[] := '{}';
   v_errors text[] := '{}';
begin
   for r in select i.id, s.state from dt_wf.fnIdsOf(p_binIds) with ordinality i (id, n)
                                   join dt_wf.fnIdsOf(p_binStates) with ordinality s (state, n) using (n) loop
      begin
         perform dt_supr.prSetState(r.id, r.state, 0, null, 0);
      exception when others then
         v_failed := v_failed || r.id;
         v_states := v_states || r.state;
         v_errors := v_errors || sqlerrm;
      end;
   end loop;
   open cr for select f.id as "_TASK_ID", f.state as "_TASK_STATE", 0 as "_MILESTONE", 0::smallint as "_IS_PLAN",
      1 as "_ERROR_CODE", f.err as "_ERROR_MESSAGE" from unnest(v_failed, v_states, v_errors) f (id, state, err);
   return cr;
end $$;

-- Workers: a task given to its first worker is assigned (0 to 1), one that loses its last worker is new again.
create or replace function dt_supr.prSetWorker(p_inIdTask integer, p_inIdWorker integer, p_biIsTrusted smallint, p_inWorkLoad integer,
   p_inUseWorkLoad integer) returns void language plpgsql as $$
begin
   insert into dt_supr.task_workers (id_task, id_user, is_trusted, workload, useload)
   values (dt_supr.fnTaskExists(p_inIdTask), p_inIdWorker, p_biIsTrusted, p_inWorkLoad, p_inUseWorkLoad)
   on conflict (id_task, id_user) do update set is_trusted = excluded.is_trusted, workload = excluded.workload, useload = excluded.useload;
   update dt_supr.tasks set state = 1 where id = p_inIdTask and state = 0;
   perform dt_supr.prAddHistory(p_inIdTask, 1, 4, jsonb_build_object('actor', p_inIdWorker, 'type', 1, 'trusted', p_biIsTrusted,
      'workload', p_inWorkLoad, 'useload', p_inUseWorkLoad));
end $$;

create or replace function dt_supr.prFireWorker(p_inIdTask integer, p_inIdWorker integer) returns void language plpgsql as $$
begin
   delete from dt_supr.task_workers where id_task = p_inIdTask and id_user = p_inIdWorker;
   if found then
      update dt_supr.tasks t set state = 0 where t.id = p_inIdTask and t.state = 1
         and not exists (select 1 from dt_supr.task_workers w where w.id_task = t.id);
      perform dt_supr.prAddHistory(p_inIdTask, 3, 4, jsonb_build_object('actor', p_inIdWorker, 'type', 1));
   end if;
end $$;

create or replace function dt_supr.prSetTrust(p_inIdTask integer, p_inIdWorker integer, p_biIsTrusted smallint) returns void
   language plpgsql as $$
begin
   update dt_supr.task_workers set is_trusted = p_biIsTrusted where id_task = p_inIdTask and id_user = p_inIdWorker;
   if found then
      perform dt_supr.prAddHistory(p_inIdTask, 2, 4, jsonb_build_object('actor', p_inIdWorker, 'type', 1, 'trusted', p_biIsTrusted));
   end if;
end $$;

create or replace function dt_supr.prGetWorkers(p_inIdTask integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select w.id_user as "_ID_WORKER", u.name as "_WORKER_NAME", u.fullname as "_WORKER_FULLNAME", w.is_trusted as "_IS_TRUSTED",
      w.workload as "_WORKLOAD", w.useload as "_USELOAD"
   from dt_supr.task_workers w left join md_types.users u on u.id = w.id_user where w.id_task = p_inIdTask order by w.id_user;
   return cr;
end $$;

-- The checker (one a task); firing a user who is not the checker changes nothing.
create or replace function dt_supr.prSetChecker(p_inIdTask integer, p_inIdUser integer, p_biFire smallint) returns void language plpgsql as $$
begin
   if p_biFire = 0 then
      perform dt_supr.fnTaskExists(p_inIdTask);
      update dt_supr.tasks set id_checker = p_inIdUser, checker_received = 0 where id = p_inIdTask;
   else
      update dt_supr.tasks set id_checker = null, checker_received = 0 where id = p_inIdTask and id_checker = p_inIdUser;
   end if;
   if found then
      perform dt_supr.prAddHistory(p_inIdTask, case when p_biFire = 0 then 1 else 3 end, 5, jsonb_build_object('actor', p_inIdUser, 'type', 2));
   end if;
end $$;

create or replace function dt_supr.prSetAuthor(p_inIdTask integer, p_inIdAuthor integer, p_biSubscribe smallint) returns void
   language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   update dt_supr.tasks set id_author = p_inIdAuthor where id = p_inIdTask;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 8, jsonb_build_object('actor', p_inIdAuthor, 'type', 0));
   if p_biSubscribe <> 0 then
      perform dt_supr.prSetSubscriber(p_inIdTask, p_inIdAuthor, 0::smallint);
   end if;
end $$;

create or replace function dt_supr.prSetSubscriber(p_inIdTask integer, p_inIdUser integer, p_biIsTrusted smallint) returns void
   language plpgsql as $$
begin
   insert into dt_supr.task_subscribers (id_task, id_user, is_trusted) values (dt_supr.fnTaskExists(p_inIdTask), p_inIdUser, p_biIsTrusted)
   on conflict (id_task, id_user) do update set is_trusted = excluded.is_trusted;
   perform dt_supr.prAddHistory(p_inIdTask, 1, 6, jsonb_build_object('actor', p_inIdUser, 'type', 3, 'trusted', p_biIsTrusted));
end $$;

create or replace function dt_supr.prKickSubscriber(p_inIdTask integer, p_inIdUser integer) returns void language plpgsql as $$
begin
   delete from dt_supr.task_subscribers where id_task = p_inIdTask and id_user = p_inIdUser;
   if found then
      perform dt_supr.prAddHistory(p_inIdTask, 3, 6, jsonb_build_object('actor', p_inIdUser, 'type', 3));
   end if;
end $$;

create or replace function dt_supr.prGetSubscribers(p_inIdTask integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select s.id_user as "_ID_SUBSCRIBER", u.name as "_SUBSCRIBER_NAME", u.fullname as "_SUBSCRIBER_FULLNAME",
      s.is_trusted as "_IS_TRUSTED"
   from dt_supr.task_subscribers s left join md_types.users u on u.id = s.id_user where s.id_task = p_inIdTask order by s.id_user;
   return cr;
end $$;

create or replace function dt_supr.prSetFavTask(p_inIdTask integer, p_inIdUser integer, p_biAdd smallint) returns void language sql as $$
   delete from dt_supr.favorites where p_biAdd = 0 and id_task = p_inIdTask and id_user = p_inIdUser;
   insert into dt_supr.favorites (id_task, id_user) select p_inIdTask, p_inIdUser where p_biAdd <> 0 on conflict do nothing;
$$;

create or replace function dt_supr.prNewTaskAttachment(p_inIdTask integer, p_stUrl text, p_stName text, p_inType integer,
   p_inIdObject integer, p_inAttachmentType integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_id integer;
begin
   insert into dt_supr.task_attachments (id_task, url, name, stereo_type, id_object, attachment_type)
   values (dt_supr.fnTaskExists(p_inIdTask), p_stUrl, p_stName, p_inType, p_inIdObject, p_inAttachmentType) returning id into v_id;
   perform dt_supr.prAddHistory(p_inIdTask, 1, 7, (select to_jsonb(a) from dt_supr.task_attachments a where a.id = v_id));
   open cr for select v_id as "_INIDTASKATTACHMENT";
   return cr;
end $$;

-- Renames (p_stName not null) or deletes an attachment.
create or replace function dt_supr.prChangeTaskAttachment(p_inId integer, p_stName text) returns void language plpgsql as $$
declare
   v_row dt_supr.task_attachments;
begin
   if p_stName is null then
      delete from dt_supr.task_attachments where id = p_inId returning * into v_row;
   else
      update dt_supr.task_attachments set name = p_stName where id = p_inId returning * into v_row;
   end if;
   if v_row.id is not null then
      perform dt_supr.prAddHistory(v_row.id_task, case when p_stName is null then 3 else 2 end, 7, to_jsonb(v_row));
   end if;
end $$;

create or replace function dt_supr.prGetTaskAttachments(p_inIdTask integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select a.id_task as "_ID_TASK", a.id as "_ID_TASK_ATTACHMENT", a.url as "_URL", a.name as "_ATTACHMENT_NAME",
      a.stereo_type as "_STEREO_TYPE", a.id_object as "_ID_OBJECT", a.attachment_type as "_ATTACHMENT_TYPE"
   from dt_supr.task_attachments a where a.id_task = p_inIdTask order by a.id;
   return cr;
end $$;

-- A value of a task attribute by its name (p_stValue null deletes it).
create or replace function dt_supr.prSetTaskAttrValue(p_inIdTask integer, p_stAttrName text, p_stValue text) returns void
   language plpgsql as $$
declare
   v_attr integer;
begin
   select id into v_attr from md_tasks.attributes where name = p_stAttrName;
   if v_attr is null then
      raise exception 'Атрибут [%] не найден.', p_stAttrName;
   end if;
   if p_stValue is null then
      delete from dt_supr.task_attr_values where id_task = p_inIdTask and id_attr = v_attr;
   else
      insert into dt_supr.task_attr_values (id_task, id_attr, value) values (dt_supr.fnTaskExists(p_inIdTask), v_attr, p_stValue)
      on conflict (id_task, id_attr) do update set value = excluded.value;
   end if;
   if found then
      perform dt_supr.prAddHistory(p_inIdTask, case when p_stValue is null then 3 else 2 end, 10,
         jsonb_build_object('attribute', p_stAttrName, 'value', p_stValue));
   end if;
end $$;

-- The attribute values of the tasks; p_binAttrIds null: of every attribute.
create or replace function dt_supr.prGetTasksAttrValues(p_binIds bytea, p_binAttrIds bytea, cr refcursor) returns refcursor
   language plpgsql as $$
begin
   open cr for select v.id_task as "_ID_TASK", v.id_attr as "_ID_ATTR", a.name as "_ATTRNAME", v.value as "_ATTRVALUE"
   from dt_supr.task_attr_values v join md_tasks.attributes a on a.id = v.id_attr
   where v.id_task in (select dt_wf.fnIdsOf(p_binIds)) and (p_binAttrIds is null or v.id_attr in (select dt_wf.fnIdsOf(p_binAttrIds)))
   order by v.id_task, a.name;
   return cr;
end $$;

-- The changes of a task (and of the tasks under it, p_inWithSubtasks 1); _WORKER is the user who made the change.
create or replace function dt_supr.prGetTaskHistory(p_inIdTask integer, p_inWithSubtasks integer, cr refcursor) returns refcursor
   language plpgsql as $$
begin
   open cr for select h.id as "_ID_TASK_HISTORY", h.id_task as "_ID_TASK", h.topic as "_TOPIC", coalesce(h.id_user, 0) as "_ID_WORKER",
      u.name as "_WORKER", u.fullname as "_WORKER_FULLNAME", h.change_date as "_CHANGE_DATE", h.action_type as "_ACTION_TYPE",
      h.changed_subj as "_CHANGED_SUBJ", (exists (select 1 from dt_supr.tasks t where t.id = h.id_task))::integer as "_IS_EXISTS",
      0 as "_TASK_KIND"
   from dt_supr.history h left join md_types.users u on u.id = h.id_user
   where h.id_task = p_inIdTask or p_inWithSubtasks <> 0 and h.id_task in (select dt_supr.fnSubtree(p_inIdTask))
   order by h.id;
   return cr;
end $$;

-- What one change holds, in the layout of its subject (p_inChangedSubj).
create or replace function dt_supr.prGetTaskHistoryContent(p_inIdHistory integer, p_inChangedSubj integer, cr refcursor)
   returns refcursor language plpgsql as $$
begin
   if p_inChangedSubj in (1, 3) then
      open cr for select h.id as "_ID_EVENT", h.id_task as "_ID_SOURCE_TASK", 0 as "_TYPE", t.id_parent as "_ID_PARENT", t.topic as "_TOPIC",
         t.description as "_DESCRIPTION", coalesce(t.id_author, 0) as "_ID_AUTHOR", a.name as "_AUTHOR_NAME", a.fullname as "_AUTHOR_FULLNAME",
         coalesce(w.id_user, 0) as "_ID_WORKER", wu.name as "_WORKER_NAME", wu.fullname as "_WORKER_FULLNAME",
         t.plan_start as "_PLAN_DATE_START", t.plan_finish as "_PLAN_DATE_FINISH", t.deadline as "_DEADLINE", t.start_date as "_DATE_START",
         t.finish_date as "_DATE_FINISH", t.last_start as "_LAST_START", t.duration as "_DURATION", t.priority as "_PRIORITY",
         t.completion as "_COMPLETION", t.state as "_TASK_STATE", t.wbs_pos as "_CHILD_NUM", t.calc_direction as "_CALC_DIRECTION",
         t.begin_restriction as "_BEGIN_RESTRICTION", t.end_restriction as "_END_RESTRICTION", t.plan_duration as "_PLAN_DURATION",
         0 as "_IS_SUMMARY", 0 as "_IS_ATTACHMENT", 0 as "_IS_NOTE", 0 as "_SUBS_QUANT", 0 as "_ID_PROJECT", 0 as "_TIME_CONFLICT",
         0 as "_RESOURCE_CONFLICT", 0 as "_MILESTONE", 0 as "_STARTMODE", 0 as "_TBP_ID", 0 as "_PDM_OBJECT_ID", 0 as "_START_POINT",
         0 as "_BP_ID", 0 as "_IS_PLAN"
      from dt_supr.history h cross join jsonb_populate_record(null::dt_supr.tasks, h.content) t
         left join md_types.users a on a.id = t.id_author
         left join lateral (select x.id_user from dt_supr.task_workers x where x.id_task = h.id_task order by x.id_user limit 1) w on true
         left join md_types.users wu on wu.id = w.id_user
      where h.id = p_inIdHistory;
   elsif p_inChangedSubj = 2 then
      open cr for select h.id as "_ID_EVENT", (h.content ->> 'source')::integer as "_ID_SOURCE_TASK", s.topic as "_SOURCE_TOPIC",
         (h.content ->> 'state')::integer as "_NEW_TASK_STATE", h.content ->> 'comment' as "_COMMENT"
      from dt_supr.history h left join dt_supr.tasks s on s.id = (h.content ->> 'source')::integer
      where h.id = p_inIdHistory;
   elsif p_inChangedSubj = 7 then
      open cr for select h.id as "_ID_EVENT", (h.content ->> 'id')::integer as "_ID_TASK_ATTACHMENT", h.content ->> 'url' as "_URL",
         h.content ->> 'name' as "_ATTACHMENT_NAME", (h.content ->> 'stereo_type')::integer as "_STEREO_TYPE",
         (h.content ->> 'id_object')::integer as "_ID_ATTACHMENT_OBJECT", (h.content ->> 'attachment_type')::integer as "_TYPE"
      from dt_supr.history h where h.id = p_inIdHistory;
   elsif p_inChangedSubj = 10 then
      open cr for select h.id as "_ID_EVENT", h.content ->> 'attribute' as "_ATTRIBUTE", h.content ->> 'value' as "_ATTR_VALUE"
      from dt_supr.history h where h.id = p_inIdHistory;
   else
      open cr for select h.id as "_ID_EVENT", coalesce((h.content ->> 'trusted')::integer, 0) as "_IS_TRUSTED",
         (h.content ->> 'type')::integer as "_ACTOR_TYPE", coalesce((h.content ->> 'workload')::integer, 0) as "_USER_WORK_LOAD",
         coalesce((h.content ->> 'useload')::integer, 0) as "_IS_TAKE_WORKLOAD_USER", (h.content ->> 'actor')::integer as "_ID_ACTOR",
         u.name as "_ACTOR_NAME", u.fullname as "_ACTOR_FULLNAME"
      from dt_supr.history h left join md_types.users u on u.id = (h.content ->> 'actor')::integer
      where h.id = p_inIdHistory;
   end if;
   return cr;
end $$;

-- The deleted tasks as they were when deleted.
create or replace function dt_supr.prGetDeletedTasks(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select h.id as "_ID_EVENT", h.id_task as "_ID_TASK", 0 as "_TYPE", t.topic as "_TOPIC", t.description as "_DESCRIPTION",
      coalesce(t.id_author, 0) as "_ID_AUTHOR", a.name as "_AUTHOR_NAME", a.fullname as "_AUTHOR_FULLNAME",
      t.plan_duration as "_PLAN_DURATION", t.plan_start as "_PLAN_START", t.plan_finish as "_PLAN_FINISH", t.deadline as "_DEADLINE",
      t.duration as "_DURATION", t.start_date as "_START", t.finish_date as "_FINISH", t.last_start as "_LAST_START",
      t.priority as "_PRIORITY", t.completion as "_COMPLETION", t.state as "_STATE", t.calc_direction as "_CALCDIRECTION",
      t.begin_restriction as "_START_RESTRICTION", t.end_restriction as "_FINISH_RESTRICTION", t.id_parent as "_ID_PARENT",
      t.wbs_pos as "_WBS_POS", 0 as "_IS_PLAN", (t.state = 5)::integer as "_IS_ARCHIVED"
   from dt_supr.history h cross join jsonb_populate_record(null::dt_supr.tasks, h.content) t
      left join md_types.users a on a.id = t.id_author
   where h.action_type = 3 and h.changed_subj = 3
   order by h.id;
   return cr;
end $$;

-- Navigator: the session's user marks the tasks he works on or checks received (p_inMode the mark, 0 takes it off).
create or replace function dt_supr.prSetReceivedTasks(p_binIds bytea, p_inMode integer) returns void language sql as $$
   update dt_supr.task_workers set received = p_inMode
   where id_task in (select dt_wf.fnIdsOf(p_binIds)) and id_user = dt_wf.fnCurrentUser();
   update dt_supr.tasks set checker_received = p_inMode
   where id in (select dt_wf.fnIdsOf(p_binIds)) and id_checker = dt_wf.fnCurrentUser();
$$;

-- The replacements: the tasks the missing user works on that are not finished (completed, archived, cancelled,
-- accomplished); p_stFilter (empty: all) is looked for in the topics.
create or replace function dt_supr.prGetTasksOfUser(p_stUserName text, p_stFilter text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_ID", t.topic as "_NAME", t.state as "_TASK_STATE"
   from dt_supr.tasks t join dt_supr.task_workers w on w.id_task = t.id join md_types.users u on u.id = w.id_user
   where lower(u.name) = lower(p_stUserName) and t.state not in (4, 5, 6, 8)
     and (coalesce(p_stFilter, '') = '' or t.topic ilike '%' || p_stFilter || '%')
   order by t.id;
   return cr;
end $$;

-- Moves a task under p_inParentId (0: a project of its own) to position p_inChildPos among its siblings (0: the last);
-- a task does not go under itself or a task under it.
create or replace function dt_supr.prUpdateWBS(p_inParentId integer, p_inChildId integer, p_inChildPos integer) returns void
   language plpgsql as $$
declare
   v_pos integer := p_inChildPos;
begin
   perform dt_supr.fnTaskExists(p_inChildId);
   if p_inParentId in (select dt_supr.fnSubtree(p_inChildId)) then
      raise exception 'Задание % не может быть подзадачей задания %.', p_inParentId, p_inChildId;
   end if;
   if coalesce(v_pos, 0) <= 0 then
      select coalesce(max(wbs_pos), 0) + 1 into v_pos from dt_supr.tasks where id_parent = p_inParentId and id <> p_inChildId;
   else
      update dt_supr.tasks set wbs_pos = wbs_pos + 1 where id_parent = p_inParentId and wbs_pos >= v_pos and id <> p_inChildId;
   end if;
   update dt_supr.tasks set id_parent = p_inParentId, wbs_pos = v_pos where id = p_inChildId;
   perform dt_supr.prAddHistory(p_inChildId, 2, 1, null);
end $$;

-- The plan's dates and duration (p_biActual 0), or the actual ones (1; null keeps a value).
create or replace function dt_supr.prSetDates(p_inIdTask integer, p_biActual smallint, p_dtStart timestamp, p_dtFinish timestamp,
   p_flDuration double precision) returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   if p_biActual = 0 then
      update dt_supr.tasks set plan_start = p_dtStart, plan_finish = p_dtFinish, plan_duration = coalesce(p_flDuration, plan_duration)
      where id = p_inIdTask;
   else
      update dt_supr.tasks set start_date = coalesce(p_dtStart, start_date), finish_date = coalesce(p_dtFinish, finish_date),
         duration = coalesce(p_flDuration, duration)
      where id = p_inIdTask;
   end if;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 1, null);
end $$;

-- The changes of many tasks at once (p_inKind): 1 the worker p_inActorId (null flags keep the worker's or take 0),
-- 2 the checker p_inActorId (null: none), 3 the subscribers p_binActors with their trust p_binFlags, 4 the properties
-- (null keeps one), 5 the value of the attribute p_stName. A row a task (and subscriber) whose change failed
-- (_ERROR_CODE 1, _ERROR_MESSAGE why), with the task's state.
create or replace function dt_supr.prChangeTasks(p_inKind integer, p_binIds bytea, p_inActorId integer, p_biIsTrusted smallint,
   p_inWorkLoad integer, p_biTakeWorkLoad smallint, p_binActors bytea, p_binFlags bytea, p_stTopic text, p_stDescription text,
   p_inPriority integer, p_inCalcDirection integer, p_inBeginRestriction integer, p_inEndRestriction integer, p_stName text,
   p_stValue text, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_id     integer;
   v_actor  record;
   v_w      dt_supr.task_workers;
   v_errors jsonb := '[]';
begin
   foreach v_id in array array(select dt_wf.fnIdsOf(p_binIds)) loop
      for v_actor in select a.id, f.flag from dt_wf.fnIdsOf(p_binActors) with ordinality a (id, n)
                        join dt_wf.fnIdsOf(p_binFlags) with ordinality f (flag, n) using (n)
                     where p_inKind = 3
                     union all select null, null where p_inKind <> 3 loop
         begin
            perform dt_supr.fnTaskExists(v_id);
            if p_inKind = 1 then
               select * into v_w from dt_supr.task_workers where id_task = v_id and id_user = p_inActorId;
               perform dt_supr.prSetWorker(v_id, p_inActorId, coalesce(p_biIsTrusted, v_w.is_trusted, 0)::smallint,
                  coalesce(p_inWorkLoad, v_w.workload, 0), coalesce(p_biTakeWorkLoad, v_w.useload, 0));
            elsif p_inKind = 2 and p_inActorId is null then
               perform dt_supr.prSetChecker(v_id, (select id_checker from dt_supr.tasks where id = v_id), 1::smallint);
            elsif p_inKind = 2 then
               perform dt_supr.prSetChecker(v_id, p_inActorId, 0::smallint);
            elsif p_inKind = 3 then
               perform dt_supr.prSetSubscriber(v_id, v_actor.id, v_actor.flag::smallint);
            elsif p_inKind = 4 then
               update dt_supr.tasks set topic = coalesce(p_stTopic, topic), description = coalesce(p_stDescription, description),
                  id_author = coalesce(p_inActorId, id_author), priority = coalesce(p_inPriority, priority),
                  calc_direction = coalesce(p_inCalcDirection, calc_direction),
                  begin_restriction = coalesce(p_inBeginRestriction, begin_restriction), end_restriction = coalesce(p_inEndRestriction, end_restriction)
               where id = v_id;
               perform dt_supr.prAddHistory(v_id, 2, 1, null);
            else
               perform dt_supr.prSetTaskAttrValue(v_id, p_stName, p_stValue);
            end if;
         exception when others then
            v_errors := v_errors || jsonb_build_object('id', v_id, 'actor', v_actor.id, 'message', sqlerrm);
         end;
      end loop;
   end loop;
   open cr for select e.id as "_TASK_ID", coalesce(t.state, 0) as "_TASK_STATE", 0 as "_MILESTONE", 0::smallint as "_IS_PLAN",
      e.actor as "_ACTOR_ID", 1 as "_ERROR_CODE", e.message as "_ERROR_MESSAGE"
   from jsonb_to_recordset(v_errors) e (id integer, actor integer, message text) left join dt_supr.tasks t on t.id = e.id;
   return cr;
end $$;
