-- The supervision's tasks (WorkFlow/SuprSystem, DbLoodsmanSession.Supr.cs): a tree of tasks (a root task is a project),
-- their workers, checker, subscribers, attachments, attribute values (md_tasks.attributes, metadata2.sql), the users'
-- favourites and the history of their changes. Named to sort after workflowcontracts.sql and workflowcorrespondence.sql
-- (dt_wf.fnIdsOf, dt_wf.fnCurrentUser). Booleans come as smallint (0 or 1), as DbSession sends them; id lists as four
-- big-endian bytes an id; attribute name lists as one text, a name a line.
-- States (TaskStates): 0 new, 1 assigned, 2 in process, 3 suspended, 4 completed, 5 in archive, 6 cancelled,
-- 7 scheduled, 8 accomplished, 9 under check.
-- Kinds: 0 a task, 1 a milestone (a point in time: its planned finish is its planned start, it has no work), 2 a plan
-- (archived apart from its state). work: the actual work (the sum of its entries, dt_supr.task_work, once it has some);
-- the conflicts: the flags set on the task; bp_id: the business process bound to it (one task a process), start_mode,
-- tbp_id, pdm_object_id, start_point: how to start a process for it.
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
   checker_received  integer not null default 0,
   kind              integer not null default 0,
   archived          integer not null default 0,
   plan_work         double precision not null default 0,
   work              double precision not null default 0,
   fixed_prop        integer not null default 0,
   time_conflict     integer not null default 0,
   resource_conflict integer not null default 0,
   bp_id             integer references dt_wf.routes (id) on delete set null,
   start_mode        integer not null default 0,
   tbp_id            integer not null default 0,
   pdm_object_id     integer not null default 0,
   start_point       integer not null default 0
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
   id      serial unique,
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

-- The select of the tasks' rows as the lists give them: mode 1 the task's own columns, 2 with its people, counts and the
-- marks of the user $2 (his work on it, subscription, favourite, received); the worker shown is that user if he is one,
-- else the first. p_stAttrs: names of task attributes whose values follow as columns of those names. Notes and
-- correspondence the program does not keep for tasks: their columns are 0.
create or replace function dt_supr.fnTasksSql(p_inMode integer, p_stAttrs text) returns text language plpgsql immutable as $$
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
         0 as "_NOTES", 0 as "_CORRESPONDENCE", t.resource_conflict as "_RESOURCECONFLICT", t.time_conflict as "_TIMECONFLICT",
         dt_supr.fnProjectOf(t.id) as "_PROJECT_ID", coalesce(w.received, 0) as "_WORKER_RECEIVED",
         t.checker_received as "_CHECKER_RECEIVED", ';
   end if;
   v_sql := v_sql || '(t.kind = 1)::integer as "_MILESTONE", t.start_mode as "_STARTMODE", t.tbp_id as "_TBP_ID",
      t.pdm_object_id as "_PDM_OBJECT_ID", t.start_point as "_START_POINT", coalesce(t.bp_id, 0) as "_BP_ID", t.plan_work as "_PLAN_WORK",
      t.work as "_WORK", t.fixed_prop as "_FIXED_PROP", (t.kind = 2)::integer as "_IS_PLAN",
      (t.state = 5 or t.archived <> 0)::integer as "_IS_ARCHIVED"';
   foreach v_name in array coalesce(string_to_array(nullif(p_stAttrs, ''), E'\n'), '{}') loop
      v_sql := v_sql || format(', (select v.value from dt_supr.task_attr_values v join md_tasks.attributes m on m.id = v.id_attr
         where v.id_task = t.id and m.name = %L) as %I', v_name, v_name);
   end loop;
   return v_sql || ' from dt_supr.tasks t
      left join md_types.users a on a.id = t.id_author
      left join lateral (select * from dt_supr.task_workers x where x.id_task = t.id order by (x.id_user = $2) desc, x.id_user limit 1) w on true
      left join md_types.users wu on wu.id = w.id_user
      left join md_types.users cu on cu.id = t.id_checker';
end $$;

-- The rows of the tasks p_ids (fnTasksSql) with the marks of p_inIdUser.
create or replace function dt_supr.prOpenTasks(cr refcursor, p_ids integer[], p_inIdUser integer, p_inMode integer, p_stAttrs text)
   returns refcursor language plpgsql as $$
begin
   open cr for execute 'select * from (' || dt_supr.fnTasksSql(p_inMode, p_stAttrs) || ') x where x."_ID_TASK" = any($1) order by x."_ID_TASK"'
      using p_ids, p_inIdUser;
   return cr;
end $$;

-- Rows that lead to tasks (links, objects), in their order: p_head, an array of objects whose "_ID_TASK" names the task
-- and whose integer values of the keys p_cols come first as columns of those names; then the task's row (mode 1 or 2 of
-- fnTasksSql), or (mode 0) only "_ID_TASK".
create or replace function dt_supr.prOpenHeadTasks(cr refcursor, p_head jsonb, p_cols text[], p_inIdUser integer, p_inMode integer,
   p_stAttrs text) returns refcursor language plpgsql as $$
declare
   v_cols text := (select string_agg(format('(h.r ->> %L)::integer as %I', c, c), ', ') from unnest(p_cols) c);
begin
   if p_inMode = 0 then
      open cr for execute format('select %s, (h.r ->> ''_ID_TASK'')::integer as "_ID_TASK"
         from jsonb_array_elements(coalesce($1, ''[]'')) with ordinality h (r, n) order by h.n', v_cols) using p_head;
   else
      open cr for execute format('select %s, x.* from jsonb_array_elements(coalesce($1, ''[]'')) with ordinality h (r, n)
         join (%s) x on x."_ID_TASK" = (h.r ->> ''_ID_TASK'')::integer order by h.n', v_cols, dt_supr.fnTasksSql(p_inMode, p_stAttrs))
      using p_head, p_inIdUser;
   end if;
   return cr;
end $$;

-- A new task (p_inKind: a milestone, a plan) under p_inParentId (0: a project; else a task that exists) at position
-- p_inChildPos among its siblings (0: the last); _INIDTASK.
create or replace function dt_supr.prNewTask(p_inParentId integer, p_inChildPos integer, p_stTopic text, p_stDescription text,
   p_inAuthorId integer, p_flPlanDuration double precision, p_dtPlanStart timestamp, p_dtPlanFinish timestamp, p_dtDeadline timestamp,
   p_flDuration double precision, p_dtStart timestamp, p_dtFinish timestamp, p_inPriority integer, p_inCompletion integer,
   p_inState integer, p_inCalcDirection integer, p_inBeginRestriction integer, p_inEndRestriction integer, cr refcursor,
   p_inKind integer default 0) returns refcursor language plpgsql as $$
declare
   v_id  integer;
   v_pos integer := p_inChildPos;
begin
   if coalesce(p_inParentId, 0) <> 0 then
      perform dt_supr.fnTaskExists(p_inParentId);
   end if;
   if coalesce(v_pos, 0) <= 0 then
      select coalesce(max(wbs_pos), 0) + 1 into v_pos from dt_supr.tasks where id_parent = coalesce(p_inParentId, 0);
   else
      update dt_supr.tasks set wbs_pos = wbs_pos + 1 where id_parent = coalesce(p_inParentId, 0) and wbs_pos >= v_pos;
   end if;
   insert into dt_supr.tasks (id_parent, wbs_pos, topic, description, id_author, plan_duration, plan_start, plan_finish, deadline,
      duration, start_date, finish_date, priority, completion, state, calc_direction, begin_restriction, end_restriction, kind)
   values (coalesce(p_inParentId, 0), v_pos, coalesce(p_stTopic, ''), p_stDescription, nullif(p_inAuthorId, 0), coalesce(p_flPlanDuration, 0),
      p_dtPlanStart, p_dtPlanFinish, p_dtDeadline, coalesce(p_flDuration, 0), p_dtStart, p_dtFinish, coalesce(p_inPriority, 0),
      coalesce(p_inCompletion, 0), coalesce(p_inState, 0), coalesce(p_inCalcDirection, 0), coalesce(p_inBeginRestriction, 0),
      coalesce(p_inEndRestriction, 0), coalesce(p_inKind, 0))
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
-- favourites. p_states: the states (none: any) for kinds 1 to 4.
create or replace function dt_supr.fnUserTasks(p_inKind integer, p_inIdUser integer, p_states integer[], p_inYear integer)
   returns setof integer language sql stable as $$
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
     and (p_inKind > 4 or cardinality(p_states) = 0 or t.state = any(p_states))
$$;

create or replace function dt_supr.prGetUserTasks(p_inKind integer, p_inIdUser integer, p_binStates bytea, p_inYear integer,
   p_inMode integer, p_stAttrs text, cr refcursor) returns refcursor language plpgsql as $$
begin
   return dt_supr.prOpenTasks(cr, array(select dt_supr.fnUserTasks(p_inKind, p_inIdUser, array(select dt_wf.fnIdsOf(p_binStates)), p_inYear)),
      p_inIdUser, p_inMode, p_stAttrs);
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
   open cr for select f.id as "_TASK_ID", f.state as "_TASK_STATE", coalesce((t.kind = 1)::integer, 0) as "_MILESTONE",
      coalesce((t.kind = 2)::integer, 0)::smallint as "_IS_PLAN", 1 as "_ERROR_CODE", f.err as "_ERROR_MESSAGE"
   from unnest(v_failed, v_states, v_errors) f (id, state, err) left join dt_supr.tasks t on t.id = f.id;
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
      coalesce((select t.kind from dt_supr.tasks t where t.id = h.id_task), (h.content ->> 'kind')::integer, 0) as "_TASK_KIND"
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
         0 as "_IS_SUMMARY", 0 as "_IS_ATTACHMENT", 0 as "_IS_NOTE", 0 as "_SUBS_QUANT", 0 as "_ID_PROJECT", t.time_conflict as "_TIME_CONFLICT",
         t.resource_conflict as "_RESOURCE_CONFLICT", (t.kind = 1)::integer as "_MILESTONE", t.start_mode as "_STARTMODE", t.tbp_id as "_TBP_ID",
         t.pdm_object_id as "_PDM_OBJECT_ID", t.start_point as "_START_POINT", coalesce(t.bp_id, 0) as "_BP_ID", (t.kind = 2)::integer as "_IS_PLAN"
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

-- The deleted tasks as they were when deleted, with the columns of the live lists (fnTasksSql) that the history gives:
-- the subscribers and attachments it had (added and not removed before), whether tasks under it went with it (their rows
-- kept by the same deletion), its project (the root above it, through the tasks deleted since). Notes: 0, as there.
create or replace function dt_supr.prGetDeletedTasks(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select h.id as "_ID_EVENT", h.id_task as "_ID_TASK", 0 as "_TYPE", t.topic as "_TOPIC", t.description as "_DESCRIPTION",
      coalesce(t.id_author, 0) as "_ID_AUTHOR", a.name as "_AUTHOR_NAME", a.fullname as "_AUTHOR_FULLNAME",
      t.plan_duration as "_PLAN_DURATION", t.plan_start as "_PLAN_START", t.plan_finish as "_PLAN_FINISH", t.deadline as "_DEADLINE",
      t.duration as "_DURATION", t.start_date as "_START", t.finish_date as "_FINISH", t.last_start as "_LAST_START",
      t.priority as "_PRIORITY", t.completion as "_COMPLETION", t.state as "_STATE", t.calc_direction as "_CALCDIRECTION",
      t.begin_restriction as "_START_RESTRICTION", t.end_restriction as "_FINISH_RESTRICTION", t.id_parent as "_ID_PARENT",
      t.wbs_pos as "_WBS_POS", (t.kind = 2)::integer as "_IS_PLAN", (t.state = 5 or t.archived <> 0)::integer as "_IS_ARCHIVED",
      (select count(*) from (select distinct on (x.content ->> 'actor') x.action_type from dt_supr.history x
                             where x.id_task = h.id_task and x.changed_subj = 6 and x.id < h.id order by x.content ->> 'actor', x.id desc) x
       where x.action_type = 1)::integer as "_SUBS_QUANTITY",
      (select count(*) from dt_supr.history x where x.id_task = h.id_task and x.changed_subj = 7 and x.action_type = 1
         and not exists (select 1 from dt_supr.history y where y.id_task = h.id_task and y.changed_subj = 7 and y.action_type = 3
                                                           and y.content ->> 'id' = x.content ->> 'id'))::integer as "_ATTACHMENTS",
      (exists (select 1 from dt_supr.history x where x.action_type = 3 and x.changed_subj = 3 and x.change_date = h.change_date
                                                 and (x.content ->> 'id_parent')::integer = h.id_task))::integer as "_IS_SUMMARY",
      0 as "_NOTES", t.resource_conflict as "_RESOURCECONFLICT", t.time_conflict as "_TIMECONFLICT",
      (with recursive up (id, id_parent) as (
          select h.id_task, t.id_parent
          union all
          select k.id, k.id_parent from up join (select id, id_parent from dt_supr.tasks union all
             select (x.content ->> 'id')::integer, (x.content ->> 'id_parent')::integer from dt_supr.history x
             where x.action_type = 3 and x.changed_subj = 3) k on k.id = up.id_parent)
       select min(id) from up where id_parent = 0) as "_PROJECT_ID",
      (t.kind = 1)::integer as "_MILESTONE", t.start_mode as "_STARTMODE", t.tbp_id as "_TBP_ID", t.pdm_object_id as "_PDM_OBJECT_ID",
      t.start_point as "_START_POINT", coalesce(t.bp_id, 0) as "_BP_ID"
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
   if coalesce(p_inParentId, 0) <> 0 then
      perform dt_supr.fnTaskExists(p_inParentId);
   end if;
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
   open cr for select e.id as "_TASK_ID", coalesce(t.state, 0) as "_TASK_STATE", coalesce((t.kind = 1)::integer, 0) as "_MILESTONE",
      coalesce((t.kind = 2)::integer, 0)::smallint as "_IS_PLAN",
      e.actor as "_ACTOR_ID", 1 as "_ERROR_CODE", e.message as "_ERROR_MESSAGE"
   from jsonb_to_recordset(v_errors) e (id integer, actor integer, message text) left join dt_supr.tasks t on t.id = e.id;
   return cr;
end $$;

-- The task if it is of the kind (1 a milestone, 2 a plan).
create or replace function dt_supr.fnTaskOfKind(p_inIdTask integer, p_inKind integer) returns integer language plpgsql as $$
begin
   if (select kind from dt_supr.tasks where id = dt_supr.fnTaskExists(p_inIdTask)) <> p_inKind then
      raise exception 'Задание % не является %.', p_inIdTask, case p_inKind when 1 then 'вехой' else 'планом' end;
   end if;
   return p_inIdTask;
end $$;

-- The kind of a task (0 a task, 1 a milestone: its planned finish becomes its planned start, 2 a plan).
create or replace function dt_supr.prChangeTaskKind(p_inIdTask integer, p_inKind integer) returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   if p_inKind not in (0, 1, 2) then
      raise exception 'Вид задания % неизвестен.', p_inKind;
   end if;
   update dt_supr.tasks set kind = p_inKind, plan_finish = case when p_inKind = 1 then plan_start else plan_finish end,
      plan_duration = case when p_inKind = 1 then 0 else plan_duration end
   where id = p_inIdTask;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 1, null);
end $$;

-- A milestone's properties: its planned start is its planned finish.
create or replace function dt_supr.prUpdateMilestone(p_inIdTask integer, p_stTopic text, p_stDescription text, p_inAuthorId integer,
   p_dtPlanStart timestamp, p_dtDeadline timestamp, p_inPriority integer, p_inCalcDirection integer, p_inBeginRestriction integer)
   returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskOfKind(p_inIdTask, 1);
   update dt_supr.tasks set topic = coalesce(p_stTopic, ''), description = p_stDescription, id_author = nullif(p_inAuthorId, 0),
      plan_start = p_dtPlanStart, plan_finish = p_dtPlanStart, deadline = p_dtDeadline, priority = coalesce(p_inPriority, 0),
      calc_direction = coalesce(p_inCalcDirection, 0), begin_restriction = coalesce(p_inBeginRestriction, 0)
   where id = p_inIdTask;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 1, null);
end $$;

-- A milestone's state (as prSetState); a reached milestone (completed, accomplished) starts and finishes at one time.
create or replace function dt_supr.prSetStateMilestone(p_inIdTask integer, p_inState integer, p_stComment text, p_inTaskReference integer)
   returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskOfKind(p_inIdTask, 1);
   perform dt_supr.prSetState(p_inIdTask, p_inState, 0, p_stComment, p_inTaskReference);
   update dt_supr.tasks set start_date = coalesce(start_date, finish_date), finish_date = coalesce(start_date, finish_date)
   where id = p_inIdTask and p_inState in (4, 8);
end $$;

-- A milestone's actual date (null keeps it): its start and finish.
create or replace function dt_supr.prSetActualDatesMilestone(p_inIdTask integer, p_dtStart timestamp) returns void language plpgsql as $$
begin
   perform dt_supr.prSetDates(dt_supr.fnTaskOfKind(p_inIdTask, 1), 1::smallint, p_dtStart, p_dtStart, null);
end $$;

-- A plan put in the archive (p_biExtract 0) or taken out of it.
create or replace function dt_supr.prSetPlanArchive(p_inIdTask integer, p_biExtract smallint) returns void language plpgsql as $$
begin
   update dt_supr.tasks set archived = (p_biExtract = 0)::integer where id = dt_supr.fnTaskOfKind(p_inIdTask, 2);
end $$;

-- The plans (not archived unless p_inShowArchive 1) in the states p_binStates (none: any) in which, itself or a task in
-- it, the user is the author (p_inInitiator 1), a worker (p_inExecutor 1) or a subscriber (p_inSubscriber 1); no role
-- asked: every plan.
create or replace function dt_supr.prGetPlanList(p_inIdUser integer, p_inInitiator smallint, p_inExecutor smallint,
   p_inSubscriber smallint, p_binStates bytea, p_inShowArchive integer, p_inMode integer, cr refcursor) returns refcursor
   language plpgsql as $$
declare
   v_states integer[] := array(select dt_wf.fnIdsOf(p_binStates));
begin
   return dt_supr.prOpenTasks(cr, array(
      select p.id from dt_supr.tasks p
      where p.kind = 2 and (p_inShowArchive <> 0 or p.archived = 0 and p.state <> 5)
        and (cardinality(v_states) = 0 or p.state = any(v_states))
        and (p_inInitiator = 0 and p_inExecutor = 0 and p_inSubscriber = 0
             or exists (select 1 from dt_supr.tasks t where t.id in (select dt_supr.fnSubtree(p.id))
                and (p_inInitiator <> 0 and t.id_author = p_inIdUser
                     or p_inExecutor <> 0 and exists (select 1 from dt_supr.task_workers w where w.id_task = t.id and w.id_user = p_inIdUser)
                     or p_inSubscriber <> 0
                        and exists (select 1 from dt_supr.task_subscribers s where s.id_task = t.id and s.id_user = p_inIdUser))))),
      p_inIdUser, p_inMode, null);
end $$;

-- The actual (p_biActual 1) or planned work of a task; a milestone has none.
create or replace function dt_supr.prSetWork(p_inIdTask integer, p_biActual smallint, p_flWork double precision) returns void
   language plpgsql as $$
begin
   if (select kind from dt_supr.tasks where id = dt_supr.fnTaskExists(p_inIdTask)) = 1 and coalesce(p_flWork, 0) <> 0 then
      raise exception 'Веха % не может иметь трудозатрат.', p_inIdTask;
   end if;
   update dt_supr.tasks set work = case when p_biActual <> 0 then coalesce(p_flWork, 0) else work end,
      plan_work = case when p_biActual = 0 then coalesce(p_flWork, 0) else plan_work end
   where id = p_inIdTask;
   perform dt_supr.prAddHistory(p_inIdTask, 2, 1, null);
end $$;

-- The work done on a task, an entry a date, by the session's user; the task's actual work is their sum.
create table if not exists dt_supr.task_work (
   id          serial primary key,
   id_task     integer not null references dt_supr.tasks (id) on delete cascade,
   work_date   timestamp,
   work        double precision not null default 0,
   comment     text,
   id_user     integer,
   date_modify timestamp not null default localtimestamp
);

create or replace function dt_supr.prNewTaskWork(p_inIdTask integer, p_dtDate timestamp, p_flWork double precision, p_stComment text,
   out p_inId integer) language plpgsql as $$
begin
   insert into dt_supr.task_work (id_task, work_date, work, comment, id_user)
   values (dt_supr.fnTaskExists(p_inIdTask), p_dtDate, coalesce(p_flWork, 0), p_stComment, dt_wf.fnCurrentUser()) returning id into p_inId;
   perform dt_supr.prSetWork(p_inIdTask, 1::smallint, (select sum(work) from dt_supr.task_work where id_task = p_inIdTask));
end $$;

-- Changes (p_biDelete 0) or deletes a work entry.
create or replace function dt_supr.prChangeTaskWork(p_inId integer, p_dtDate timestamp, p_flWork double precision, p_stComment text,
   p_biDelete smallint) returns void language plpgsql as $$
declare
   v_task integer;
begin
   if p_biDelete <> 0 then
      delete from dt_supr.task_work where id = p_inId returning id_task into v_task;
   else
      update dt_supr.task_work set work_date = p_dtDate, work = coalesce(p_flWork, 0), comment = p_stComment, id_user = dt_wf.fnCurrentUser(),
         date_modify = localtimestamp
      where id = p_inId returning id_task into v_task;
   end if;
   if v_task is null then
      raise exception 'Запись трудозатрат % не существует.', p_inId;
   end if;
   perform dt_supr.prSetWork(v_task, 1::smallint, (select coalesce(sum(work), 0) from dt_supr.task_work where id_task = v_task));
end $$;

create or replace function dt_supr.prGetTaskWorkList(p_inIdTask integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select w.id as "_ID", w.work_date as "_DATE", w.work as "_WORK", w.comment as "_COMMENT", u.name as "_USERNAME",
      u.fullname as "_USERFULLNAME", w.date_modify as "_DATEMODIFITY"
   from dt_supr.task_work w left join md_types.users u on u.id = w.id_user where w.id_task = p_inIdTask order by w.work_date, w.id;
   return cr;
end $$;

-- The actual work of many tasks: a row a task whose work was not set (_ERROR_CODE 1, _ERROR_MESSAGE why).
create or replace function dt_supr.prSetActualWorkToTasks(p_binIds bytea, p_flWork double precision, cr refcursor) returns refcursor
   language plpgsql as $$
declare
   v_id     integer;
   v_errors jsonb := '[]';
begin
   foreach v_id in array array(select dt_wf.fnIdsOf(p_binIds)) loop
      begin
         perform dt_supr.prSetWork(v_id, 1::smallint, p_flWork);
      exception when others then
         v_errors := v_errors || jsonb_build_object('id', v_id, 'message', sqlerrm);
      end;
   end loop;
   open cr for select e.id as "_TASK_ID", coalesce((t.kind = 1)::integer, 0) as "_MILESTONE", 1 as "_ERROR_CODE", e.message as "_ERROR_MESSAGE"
   from jsonb_to_recordset(v_errors) e (id integer, message text) left join dt_supr.tasks t on t.id = e.id;
   return cr;
end $$;

-- The plan's dates, duration and work of many tasks (p_stParams: a JSON array of objects id, plan_start, plan_finish,
-- plan_duration, plan_work); a row a task not changed (its planned finish before its start, a milestone given work, ...).
create or replace function dt_supr.prSetTaskPlanParameters(p_stParams text, cr refcursor) returns refcursor language plpgsql as $$
declare
   r        record;
   v_errors jsonb := '[]';
begin
   for r in select * from jsonb_to_recordset(p_stParams::jsonb) p (id integer, plan_start timestamp, plan_finish timestamp,
                                                                   plan_duration double precision, plan_work double precision) loop
      begin
         if r.plan_finish < r.plan_start then
            raise exception 'Плановое окончание задания % раньше его начала.', r.id;
         end if;
         perform dt_supr.prSetDates(r.id, 0::smallint, r.plan_start, r.plan_finish, r.plan_duration);
         perform dt_supr.prSetWork(r.id, 0::smallint, r.plan_work);
      exception when others then
         v_errors := v_errors || jsonb_build_object('id', r.id, 'message', sqlerrm);
      end;
   end loop;
   open cr for select e.id as "_TASK_ID", coalesce((t.kind = 1)::integer, 0) as "_MILESTONE",
      coalesce((t.kind = 2)::integer, 0)::smallint as "_IS_PLAN", 1 as "_ERROR_CODE", e.message as "_ERROR_MESSAGE"
   from jsonb_to_recordset(v_errors) e (id integer, message text) left join dt_supr.tasks t on t.id = e.id;
   return cr;
end $$;

-- One of the task's properties (p_stName: fixed_prop, time_conflict, resource_conflict) set to p_inValue.
create or replace function dt_supr.prSetTaskFlag(p_inIdTask integer, p_stName text, p_inValue integer) returns void language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   execute format('update dt_supr.tasks set %I = $1 where id = $2', p_stName) using p_inValue, p_inIdTask;
end $$;

-- The unfinished tasks that share a worker with the task and whose planned periods overlap its own.
create or replace function dt_supr.prCheckResourceConflict(p_inIdTask integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   return dt_supr.prOpenTasks(cr, array(
      select o.id from dt_supr.tasks t join dt_supr.task_workers w on w.id_task = t.id
         join dt_supr.task_workers ow on ow.id_user = w.id_user and ow.id_task <> t.id join dt_supr.tasks o on o.id = ow.id_task
      where t.id = p_inIdTask and o.state not in (4, 5, 6, 8) and o.plan_start < t.plan_finish and t.plan_start < o.plan_finish),
      dt_wf.fnCurrentUser(), 2, null);
end $$;

-- The links between tasks: the successor follows the prior (link_type, lag: their kind and delay as the client keeps them).
create table if not exists dt_supr.links (
   id        serial primary key,
   id_prior  integer not null references dt_supr.tasks (id) on delete cascade,
   id_succ   integer not null references dt_supr.tasks (id) on delete cascade,
   link_type integer not null default 0,
   lag       integer not null default 0,
   date_lag  timestamp
);

-- Whether p_inIdTo follows p_inIdFrom through links.
create or replace function dt_supr.fnFollows(p_inIdFrom integer, p_inIdTo integer) returns boolean language sql stable as $$
   with recursive after (id) as (
      select id_succ from dt_supr.links where id_prior = p_inIdFrom
      union
      select l.id_succ from dt_supr.links l join after a on l.id_prior = a.id
   )
   select exists (select 1 from after where id = p_inIdTo)
$$;

-- Whether one of the tasks is under the other (or they are one).
create or replace function dt_supr.fnInTree(p_inIdTask1 integer, p_inIdTask2 integer) returns boolean language sql stable as $$
   select p_inIdTask1 in (select dt_supr.fnSubtree(p_inIdTask2)) or p_inIdTask2 in (select dt_supr.fnSubtree(p_inIdTask1))
$$;

create or replace function dt_supr.prGetExistPrior(p_inIdPrior integer, p_inIdSucc integer, cr refcursor) returns refcursor
   language plpgsql as $$
begin
   open cr for select dt_supr.fnFollows(p_inIdPrior, p_inIdSucc)::integer as "_REZ";
   return cr;
end $$;

create or replace function dt_supr.prGetExistParent(p_inIdPrior integer, p_inIdSucc integer, cr refcursor) returns refcursor
   language plpgsql as $$
begin
   open cr for select dt_supr.fnInTree(p_inIdPrior, p_inIdSucc)::integer as "_REZ";
   return cr;
end $$;

-- A link from the prior task to its successor: not between a task and one under it, not twice, not closing a cycle.
create or replace function dt_supr.prNewLink(p_inIdPrior integer, p_inIdSucc integer, p_inLinkType integer, p_inLag integer,
   p_dtDateLag timestamp, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_id integer;
begin
   perform dt_supr.fnTaskExists(p_inIdPrior), dt_supr.fnTaskExists(p_inIdSucc);
   if dt_supr.fnInTree(p_inIdPrior, p_inIdSucc) then
      raise exception 'Задания % и % не могут быть связаны: одно из них входит в другое.', p_inIdPrior, p_inIdSucc;
   elsif exists (select 1 from dt_supr.links where id_prior = p_inIdPrior and id_succ = p_inIdSucc) then
      raise exception 'Задания % и % уже связаны.', p_inIdPrior, p_inIdSucc;
   elsif dt_supr.fnFollows(p_inIdSucc, p_inIdPrior) then
      raise exception 'Связь заданий % и % замкнула бы цикл.', p_inIdPrior, p_inIdSucc;
   end if;
   insert into dt_supr.links (id_prior, id_succ, link_type, lag, date_lag)
   values (p_inIdPrior, p_inIdSucc, coalesce(p_inLinkType, 0), coalesce(p_inLag, 0), p_dtDateLag) returning id into v_id;
   open cr for select v_id as "_INIDLINK";
   return cr;
end $$;

-- Changes (p_biDelete 0) or deletes a link.
create or replace function dt_supr.prChangeLink(p_inIdLink integer, p_inLinkType integer, p_inLag integer, p_dtDateLag timestamp,
   p_biDelete smallint) returns void language plpgsql as $$
begin
   if p_biDelete <> 0 then
      delete from dt_supr.links where id = p_inIdLink;
   else
      update dt_supr.links set link_type = coalesce(p_inLinkType, 0), lag = coalesce(p_inLag, 0), date_lag = p_dtDateLag where id = p_inIdLink;
   end if;
   if not found then
      raise exception 'Связь % не существует.', p_inIdLink;
   end if;
end $$;

-- The links of the tasks p_binIds: p_inDirection 0 to the tasks that follow them, 1 to those before them, else both
-- (_DIRECTION 0 or 1); p_inFull 0 the direct links, else on along the links. A row a link: its task (_ID_TASK) reached
-- from _SOURCE_TASK_ID, then (mode 1, 2) the task's row.
create or replace function dt_supr.prGetLinks(p_binIds bytea, p_inDirection integer, p_inFull integer, p_inMode integer, p_stAttrs text,
   cr refcursor) returns refcursor language plpgsql as $$
declare
   v_head jsonb;
begin
   with recursive walk (id_link, direction, source, id_task, link_type, lag) as (
      select l.id, d.dir, s.id, case d.dir when 0 then l.id_succ else l.id_prior end, l.link_type, l.lag
      from dt_wf.fnIdsOf(p_binIds) s (id) cross join (values (0), (1)) d (dir)
         join dt_supr.links l on s.id = case d.dir when 0 then l.id_prior else l.id_succ end
      where p_inDirection not in (0, 1) or d.dir = p_inDirection
      union
      select l.id, w.direction, w.id_task, case w.direction when 0 then l.id_succ else l.id_prior end, l.link_type, l.lag
      from walk w join dt_supr.links l on w.id_task = case w.direction when 0 then l.id_prior else l.id_succ end
      where p_inFull <> 0
   )
   select jsonb_agg(jsonb_build_object('_ID_LINK', id_link, '_DIRECTION', direction, '_SOURCE_TASK_ID', source, '_ID_TASK', id_task,
      '_LINKTYPE', link_type, '_LAG', lag) order by direction, source, id_link) into v_head from walk;
   return dt_supr.prOpenHeadTasks(cr, v_head, array['_ID_LINK', '_DIRECTION', '_SOURCE_TASK_ID', '_LINKTYPE', '_LAG'], dt_wf.fnCurrentUser(),
      p_inMode, p_stAttrs);
end $$;

-- The tasks' templates, one content for the database; only an administrator changes it (_ACCESS 1).
create table if not exists dt_supr.task_templates (
   id          integer primary key default 1 check (id = 1),
   content     bytea,
   date_modify timestamp not null default localtimestamp
);

create or replace function dt_supr.prGetTaskTemplatesInfo(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select coalesce(length(t.content), 0)::bigint as "_SIZE", t.date_modify as "_DATEMODIFITY",
      coalesce((select u.is_admin from md_types.users u where u.id = dt_wf.fnCurrentUser()), 0) as "_ACCESS"
   from (select 1) one left join dt_supr.task_templates t on true;
   return cr;
end $$;

create or replace function dt_supr.prGetTaskTemplatesContent(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select content as "_CONTENT" from dt_supr.task_templates;
   return cr;
end $$;

create or replace function dt_supr.prSetTaskTemplatesContent(p_binContent bytea) returns void language plpgsql as $$
begin
   if coalesce((select is_admin from md_types.users where id = dt_wf.fnCurrentUser()), 0) = 0 then
      raise exception 'Шаблоны заданий изменяет только администратор.';
   end if;
   insert into dt_supr.task_templates (id, content) values (1, p_binContent)
   on conflict (id) do update set content = excluded.content, date_modify = localtimestamp;
end $$;

-- A business process (dt_wf.routes, not a typical one) bound to a task: one task a process.
create or replace function dt_supr.prBindWFProcess(p_inIdTask integer, p_inIdBProc integer) returns void language plpgsql as $$
declare
   v_task integer;
begin
   perform dt_supr.fnTaskExists(p_inIdTask);
   if not exists (select 1 from dt_wf.routes where id = p_inIdBProc and is_typical = 0) then
      raise exception 'Бизнес-процесс % не существует.', p_inIdBProc;
   end if;
   select id into v_task from dt_supr.tasks where bp_id = p_inIdBProc and id <> p_inIdTask;
   if v_task is not null then
      raise exception 'Бизнес-процесс % уже связан с заданием %.', p_inIdBProc, v_task;
   end if;
   update dt_supr.tasks set bp_id = p_inIdBProc where id = p_inIdTask;
end $$;

-- Unbinds the task's process: its id (0: none).
create or replace function dt_supr.prUnbindWFProcess(p_inIdTask integer, out p_inIdBProc integer) language plpgsql as $$
begin
   select coalesce(bp_id, 0) into p_inIdBProc from dt_supr.tasks where id = dt_supr.fnTaskExists(p_inIdTask);
   update dt_supr.tasks set bp_id = null where id = p_inIdTask;
end $$;

-- How a process is started for the task: its start mode, typical route, object and start point.
create or replace function dt_supr.prSetWFProcessParams(p_inIdTask integer, p_inStartMode integer, p_inIdTBP integer, p_inIdPdmObject integer,
   p_inStartPoint integer) returns void language plpgsql as $$
begin
   update dt_supr.tasks set start_mode = p_inStartMode, tbp_id = p_inIdTBP, pdm_object_id = p_inIdPdmObject, start_point = p_inStartPoint
   where id = dt_supr.fnTaskExists(p_inIdTask);
end $$;

-- The task the process is bound to (0: none).
create or replace function dt_supr.prGetRelatedTask(p_inIdBProc integer, out p_inIdTask integer) language sql stable as $$
   select coalesce((select id from dt_supr.tasks where bp_id = p_inIdBProc), 0)
$$;

-- The tasks with an attachment of one of the objects p_stObjects (ids, comma separated): a row an object and task with
-- the attachment's _OBJECT_ID and _STEREO_TYPE, then the task's row (p_inMode 0: mode 1's columns, 1: mode 2's).
create or replace function dt_supr.prGetTasksByObjects(p_stObjects text, p_inMode integer, cr refcursor) returns refcursor
   language plpgsql as $$
declare
   v_head jsonb;
begin
   select jsonb_agg(jsonb_build_object('_OBJECT_ID', a.id_object, '_STEREO_TYPE', a.stereo_type, '_ID_TASK', a.id_task)
                    order by a.id_object, a.id_task) into v_head
   from (select distinct id_object, stereo_type, id_task from dt_supr.task_attachments
         where id_object in (select trim(s)::integer from unnest(string_to_array(p_stObjects, ',')) s where trim(s) <> '')) a;
   return dt_supr.prOpenHeadTasks(cr, v_head, array['_OBJECT_ID', '_STEREO_TYPE'], dt_wf.fnCurrentUser(), p_inMode + 1, null);
end $$;

-- A user's tasks (p_inAspect as fnUserTasks' kinds 1 to 4; else all four) in the states p_binStates (none: any) whose date
-- p_inRangeParam (1 planned start, 2 planned finish, 3 start, 4 finish, 5 deadline; else none) lies between p_dtStart
-- and p_dtEnd (null: open).
create or replace function dt_supr.prGetTasksEx(p_inIdUser integer, p_inAspect integer, p_binStates bytea, p_inRangeParam integer,
   p_dtStart timestamp, p_dtEnd timestamp, p_inMode integer, p_stAttrs text, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_states integer[] := array(select dt_wf.fnIdsOf(p_binStates));
begin
   return dt_supr.prOpenTasks(cr, array(
      select t.id from dt_supr.tasks t
      where t.id in (select dt_supr.fnUserTasks(k, p_inIdUser, v_states, 0)
                     from unnest(case when p_inAspect between 1 and 4 then array[p_inAspect] else array[1, 2, 3, 4] end) k)
        and (p_inRangeParam not between 1 and 5
             or case p_inRangeParam when 1 then t.plan_start when 2 then t.plan_finish when 3 then t.start_date when 4 then t.finish_date
                else t.deadline end between coalesce(p_dtStart, '-infinity') and coalesce(p_dtEnd, 'infinity'))),
      p_inIdUser, p_inMode, p_stAttrs);
end $$;

-- The supervision's reports (mode 2 rows) on the tasks under p_binIds (none: all) with a worker among p_stWorkers and
-- the author among p_stAuthors (user ids, comma separated; empty: any), p_inKind: 1 those planned in the period (null
-- ends: open), 2 those not started though planned to start by now, 3 the overdue ones: due (planned finish) in the
-- period and finished later or, due by now, not finished, 4 the workload: those planned in the period in the states
-- p_stStates (comma separated; empty: any) of a worker with at least p_inMinWorkLoad percent of his load (only workers
-- who count their load, p_inUseWorkload 1), summary tasks (p_inRetSummary 1) and milestones (p_inRetMilestone 1)
-- if asked.
create or replace function dt_supr.prTasksReport(p_inKind integer, p_binIds bytea, p_dtBegin timestamp, p_dtEnd timestamp,
   p_stWorkers text, p_stAuthors text, p_stStates text, p_inUseWorkload integer, p_inMinWorkLoad integer, p_inRetSummary integer,
   p_inRetMilestone integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_workers integer[] := array(select trim(s)::integer from unnest(string_to_array(p_stWorkers, ',')) s where trim(s) <> '');
   v_authors integer[] := array(select trim(s)::integer from unnest(string_to_array(p_stAuthors, ',')) s where trim(s) <> '');
   v_states  integer[] := array(select trim(s)::integer from unnest(string_to_array(p_stStates, ',')) s where trim(s) <> '');
begin
   return dt_supr.prOpenTasks(cr, array(
      select t.id from dt_supr.tasks t
      where (coalesce(length(p_binIds), 0) = 0 or t.id in (select dt_supr.fnSubtree(i) from dt_wf.fnIdsOf(p_binIds) i))
        and (cardinality(v_authors) = 0 or t.id_author = any(v_authors))
        and exists (select 1 from dt_supr.task_workers w where w.id_task = t.id and (cardinality(v_workers) = 0 or w.id_user = any(v_workers))
                       and (p_inKind <> 4 or w.workload >= p_inMinWorkLoad and (p_inUseWorkload = 0 or w.useload <> 0)))
        and case p_inKind
           when 2 then t.state in (0, 1, 7) and t.plan_start <= localtimestamp
           when 3 then t.plan_finish between coalesce(p_dtBegin, '-infinity') and coalesce(p_dtEnd, 'infinity')
                       and (t.finish_date > t.plan_finish or t.finish_date is null and t.state not in (4, 5, 6, 8) and t.plan_finish < localtimestamp)
           else (p_dtEnd is null or t.plan_start <= p_dtEnd) and (p_dtBegin is null or t.plan_finish >= p_dtBegin)
                and (p_inKind <> 4 or (cardinality(v_states) = 0 or t.state = any(v_states))
                     and (p_inRetSummary <> 0 or not exists (select 1 from dt_supr.tasks c where c.id_parent = t.id))
                     and (p_inRetMilestone <> 0 or t.kind <> 1))
           end),
      dt_wf.fnCurrentUser(), 2, null);
end $$;

-- The old attribute calls: a value of a task's attribute named by its id (else by p_stAttrName); a value deleted by its id.
create or replace function dt_supr.prUpdateAttributeValue(p_inIdTask integer, p_inIdAttr integer, p_stAttrName text, p_stValue text)
   returns void language plpgsql as $$
begin
   perform dt_supr.prSetTaskAttrValue(p_inIdTask, coalesce((select name from md_tasks.attributes where id = p_inIdAttr), p_stAttrName),
      coalesce(p_stValue, ''));
end $$;

create or replace function dt_supr.prDeleteAttributeValue(p_inIdValue integer) returns void language plpgsql as $$
begin
   perform dt_supr.prSetTaskAttrValue(v.id_task, a.name, null)
   from dt_supr.task_attr_values v join md_tasks.attributes a on a.id = v.id_attr where v.id = p_inIdValue;
end $$;
