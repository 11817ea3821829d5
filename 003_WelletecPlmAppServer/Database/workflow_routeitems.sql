-- The route items of the business processes (WorkFlow/RouteItemsSystem, DbLoodsmanSession.RouteItems.cs): every item
-- of a route is a row of dt_wf.stages (notifications.sql) whose item_type tells what it is (1 a stage, 2 a sub-process,
-- 7 a multitask, the codes of RouteItemTypes); the arrows between items, the multitasks' workers, the items' variables,
-- the stages' attribute values and the processes attached to stages. Booleans come as smallint (0 or 1), as DbSession
-- sends them.
alter table dt_wf.stages add column if not exists item_type integer not null default 1;
alter table dt_wf.stages add column if not exists actuated integer not null default 1;
alter table dt_wf.stages add column if not exists can_control integer not null default 0;
alter table dt_wf.stages add column if not exists can_transform integer not null default 0;
alter table dt_wf.stages add column if not exists date_stop timestamp;
-- A sub-process: its typical route (template), the process started from it, whether the parent waits for it.
alter table dt_wf.stages add column if not exists id_tbp integer;
alter table dt_wf.stages add column if not exists id_child_route integer;
alter table dt_wf.stages add column if not exists stop_parent integer not null default 0;
alter table dt_wf.stages add column if not exists auto_completion integer not null default 0;
-- A multitask: how many workers (a number, or a percentage when quorum_unit is 1) must agree, whether one refusal
-- rejects it at once, who may appoint workers.
alter table dt_wf.stages add column if not exists quorum integer not null default 0;
alter table dt_wf.stages add column if not exists quorum_unit integer not null default 0;
alter table dt_wf.stages add column if not exists reject_immediate boolean not null default false;
alter table dt_wf.stages add column if not exists appointer_workers integer not null default 0;
alter table dt_wf.stages add column if not exists assign_owner integer not null default 0;
alter table dt_wf.stages add column if not exists resolution text not null default '';
alter table dt_wf.stage_executors add column if not exists id_group integer;
alter table dt_wf.stage_executors add column if not exists id_sign_role integer;

-- The arrows between the items of a route: id_first null is the arrow from the route's start. seq_type as
-- RouteItemSequenceTypes_V2: 0 direct, 1 return, 2 agreed, 3 not agreed, 4 the time limit broken.
create table if not exists dt_wf.route_item_seq (
   id_route integer not null references dt_wf.routes (id) on delete cascade,
   id_first integer references dt_wf.stages (id) on delete cascade,
   id_second integer not null references dt_wf.stages (id) on delete cascade,
   seq_type smallint not null
);
create unique index if not exists route_item_seq_u on dt_wf.route_item_seq (coalesce(id_first, 0), id_second, seq_type);

create table if not exists dt_wf.multitask_workers (
   id            serial primary key,
   id_stage      integer not null references dt_wf.stages (id) on delete cascade,
   id_user       integer,
   id_role       integer,
   id_group      integer,
   id_sign_role  integer,
   decision      integer not null default 0,
   decision_date timestamp,
   resolution    text not null default ''
);

create table if not exists dt_wf.route_item_vars (
   id_item integer not null references dt_wf.stages (id) on delete cascade,
   name    text not null,
   value   text,
   primary key (id_item, name)
);

create table if not exists dt_wf.stage_bprocs (
   id_stage integer not null references dt_wf.stages (id) on delete cascade,
   id_route integer not null references dt_wf.routes (id) on delete cascade,
   id_user_attached integer,
   date_attachment timestamp not null default localtimestamp,
   primary key (id_stage, id_route)
);

-- The item and its process.
create or replace function dt_wf.prGetInfoAboutItem(p_inIdItem integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.item_type as "_ITEM_TYPE", s.state as "_ITEM_STATE", s.id_route as "_ID_ROUTE", r.is_typical as "_IS_TYPICAL",
             r.wf_state as "_WF_STATE", s.actuated as "_ACTUATED"
      from dt_wf.stages s join dt_wf.routes r on r.id = s.id_route
      where s.id = p_inIdItem;
   return cr;
end $$;

create or replace function dt_wf.prGetItemState(p_inIdItem integer, out p_inState integer) language sql as $$
   select state from dt_wf.stages where id = p_inIdItem
$$;

-- Replaces notifications.sql's version with the same columns and more: one row per executor of the stage (a stage
-- without executors gives one row with none); _SIGNROLE_NAME is the sign role's name, or else the text stored; _NUMB the
-- item's number in its route (as dt_wf.prGetRouteItems numbers them); _RECEIVED the session's user's mark that he has
-- received it (workflowcontracts.sql).
create or replace function dt_wf.prGetInfoAboutStage(p_inIdStage integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID_OPERATION", s.id_route as "_ID_ROUTE", s.task as "_TASK", s.critical_term as "_CRITICALTERM",
             s.date_execution_plan as "_DATE_EXECUTION_PLAN", s.date_send as "_DATE_SEND", s.date_start as "_DATE_START",
             s.date_stop as "_DATE_STOP", 1 as "_POSSIBLE_DEACTUATED", s.actuated as "_ACTUATED",
             s.state as "_STATE", e.id_role as "_ID_ROLE", r.name as "_ROLE_NAME", e.id_user as "_ID_USER",
             u.name as "_USER_NAME", u.fullname as "_USER_FULLNAME", u.mail as "_MAIL", s.can_transform as "_CANTRANSFORM",
             s.time_plan as "_TIME_PLAN", s.from_bp_start as "_FROM_BPSTART", e.id_sign_role as "_SIGNROLE_ID",
             coalesce(sr.name, e.sign_role) as "_SIGNROLE_NAME", s.assign_owner as "_ASSIGN_OWNER", s.resolution as "_RESOLUTION",
             e.id_group as "_USER_GROUP_ID", g.name as "_USER_GROUP_NAME", s.item_type as "_ITEM_TYPE",
             s.id_child_route as "_ID_CHILD_PROC", c.name as "_CHILD_ROUTENAME", s.stop_parent as "_STOP",
             c.is_typical as "_IS_CHILD_TYPICAL", s.id_tbp as "_ID_TBP", s.auto_completion as "_IS_AUTO_COMPLETION",
             (select count(*) from dt_wf.stages x where x.id_route = s.id_route and x.id <= s.id)::integer as "_NUMB",
             coalesce((select x.received from dt_wf.stage_received x where x.id_stage = s.id and x.id_user = dt_wf.fnCurrentUser()), 0) as "_RECEIVED"
      from dt_wf.stages s
         left join dt_wf.stage_executors e on e.id_stage = s.id
         left join md_types.org_units r on r.id = e.id_role
         left join md_types.users u on u.id = e.id_user
         left join md_types.groups g on g.id = e.id_group
         left join md_types.sign_roles sr on sr.id = e.id_sign_role
         left join dt_wf.routes c on c.id = coalesce(s.id_child_route, s.id_tbp)
      where s.id = p_inIdStage;
   return cr;
end $$;

-- The process of a sub-process: the one started from it, or else its typical route.
create or replace function dt_wf.prGetInfoAboutChildProcess(p_inIdSubFlow integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select c.id as "_ID_ROUTE", c.is_typical as "_IS_TYPICAL", s.task as "_TASK", c.wf_state as "_WF_STATE",
             c.name as "_ROUTENAME", u.name as "_OWNERNAME", u.fullname as "_OWNER_FULLNAME", u.mail as "_OWNER_MAIL",
             c.date_create as "_DATE_CREATE", c.date_start as "_DATE_START", c.pdm_id as "_PDM_ID",
             s.id_route as "_ID_PAR_ROUTE", s.state as "_EXEC_STATE"
      from dt_wf.stages s
         join dt_wf.routes c on c.id = coalesce(s.id_child_route, s.id_tbp)
         left join md_types.users u on u.id = c.id_owner
      where s.id = p_inIdSubFlow;
   return cr;
end $$;

-- The items the arrows of the item lead to (p_inNext 1) or come from (0); the route's first items for p_inIdItem
-- null (p_inIdRoute given); p_inSeqType: the arrows of that type only (null: all).
create or replace function dt_wf.prGetNextPrevItems(p_inIdItem integer, p_inIdRoute integer, p_inNext smallint, p_inSeqType smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID_ITEM", s.item_type as "_ITEM_TYPE", s.state as "_ITEM_STATE", q.seq_type as "_SEQ_TYPE",
             s.task as "_TASK", s.actuated::smallint as "_ACTIVE"
      from dt_wf.route_item_seq q
         join dt_wf.stages s on s.id = case when p_inNext <> 0 then q.id_second else q.id_first end
      where ((p_inIdItem is null and q.id_route = p_inIdRoute and q.id_first is null)
         or (p_inIdItem is not null and p_inNext <> 0 and q.id_first = p_inIdItem)
         or (p_inIdItem is not null and p_inNext = 0 and q.id_second = p_inIdItem))
        and (p_inSeqType is null or q.seq_type = p_inSeqType)
      order by s.id, q.seq_type;
   return cr;
end $$;

-- An arrow from p_inIdFirst (null: the route's start) to p_inIdSecond.
create or replace function dt_wf.prAddRouteItemsSeq(p_inIdFirst integer, p_inIdSecond integer, p_inType integer) returns void language sql as $$
   insert into dt_wf.route_item_seq (id_route, id_first, id_second, seq_type)
   select s.id_route, p_inIdFirst, s.id, p_inType from dt_wf.stages s where s.id = p_inIdSecond
   on conflict do nothing
$$;

create or replace function dt_wf.prDelRouteItemsSeq(p_inIdFirst integer, p_inIdSecond integer, p_inType integer) returns void language sql as $$
   delete from dt_wf.route_item_seq
   where coalesce(id_first, 0) = coalesce(p_inIdFirst, 0) and id_second = p_inIdSecond and seq_type = p_inType
$$;

-- The items on the paths from p_inIdSecond to p_inIdFirst along the forward arrows (all but the return ones), both
-- ends included.
create or replace function dt_wf.prGetStagesOnPath(p_inIdFirst integer, p_inIdSecond integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive fwd(id) as (
         select p_inIdSecond
         union
         select q.id_second from dt_wf.route_item_seq q join fwd on q.id_first = fwd.id where q.seq_type <> 1),
      back(id) as (
         select p_inIdFirst
         union
         select q.id_first from dt_wf.route_item_seq q join back on q.id_second = back.id where q.seq_type <> 1 and q.id_first is not null)
      select s.id as "_ID_OPERATION", s.state as "_STATE", e.id_role as "_ID_ROLE", r.name as "_ROLENAME", e.id_user as "_ID_USER",
             u.name as "_USERNAME", u.fullname as "_USER_FULLNAME", s.actuated as "_ACTIVE", u.mail as "_MAIL", s.item_type as "_TYPE"
      from dt_wf.stages s
         left join lateral (select * from dt_wf.stage_executors x where x.id_stage = s.id limit 1) e on true
         left join md_types.org_units r on r.id = e.id_role
         left join md_types.users u on u.id = e.id_user
      where s.id in (select id from fwd intersect select id from back)
      order by s.id;
   return cr;
end $$;

-- Sets the item's state and its dates (sent: 2, started: 3, stopped: 4 and over); the text, when given, becomes the
-- item's resolution. A sub-process (2) that starts (3) with a typical route and no process of its own gets one, a new
-- process named after the template, with copies of its items (workflow_bp.sql), owned by its executor, and its id is
-- the result; otherwise 1, or 0 when the item already has the state. The new process's parent is the sub-process (workflow_bp.sql's columns).
create or replace function dt_wf.prSetItemState(p_inIdItem integer, p_inState integer, p_stComment text, out p_result integer)
language plpgsql as $$
declare
   v_item dt_wf.stages;
begin
   select * into v_item from dt_wf.stages where id = p_inIdItem;
   if not found or v_item.state = p_inState then
      p_result := 0;
      return;
   end if;
   update dt_wf.stages set state = p_inState,
      date_send = case when p_inState = 2 then localtimestamp else date_send end,
      date_start = case when p_inState = 3 then coalesce(date_start, localtimestamp) when p_inState < 2 then null else date_start end,
      date_stop = case when p_inState >= 4 then localtimestamp else null end,
      resolution = case when coalesce(p_stComment, '') <> '' then p_stComment else resolution end
   where id = p_inIdItem;
   p_result := 1;
   if v_item.item_type = 2 and p_inState = 3 and v_item.id_tbp is not null and v_item.id_child_route is null then
      insert into dt_wf.routes (name, is_typical, wf_state, id_owner, id_baseproc, parent_id_route, parent_id_stage)
      select t.name, 0, 0, (select e.id_user from dt_wf.stage_executors e where e.id_stage = p_inIdItem limit 1), t.id, v_item.id_route, p_inIdItem
      from dt_wf.routes t where t.id = v_item.id_tbp
      returning id into p_result;
      perform dt_wf.prDropAndLoadBProc(v_item.id_tbp, p_result);
      update dt_wf.stages set id_child_route = p_result where id = p_inIdItem;
   end if;
end $$;

-- Gives (state 2) the active items the arrows of the given type lead to from the item (0: the route's first items),
-- unless they are already given or in progress. p_inDirect as the transitions of the workflow: 0 not agreed,
-- 1 agreed, 2 direct, 4 the time limit broken.
create or replace function dt_wf.prStartNextStage(p_inIdRoute integer, p_inIdItem integer, p_inDirect integer) returns void language sql as $$
   update dt_wf.stages s set state = 2, date_send = localtimestamp, date_start = null, date_stop = null
   from dt_wf.route_item_seq q
   where q.id_route = p_inIdRoute and s.id = q.id_second and s.actuated <> 0 and s.state not in (2, 3)
     and coalesce(q.id_first, 0) = p_inIdItem
     and q.seq_type = case p_inDirect when 0 then 3 when 1 then 2 when 2 then 0 when 4 then 4 else -1 end
$$;

-- Returns the route to p_inIdSecond: the items of p_stStages (ids joined by ';') but p_inIdFirst are reset (state 0,
-- their multitasks' decisions cleared), then p_inIdSecond is given again. p_inIdRoute, when not 0, must be the route.
create or replace function dt_wf.prRollBackStages(p_inIdRoute integer, p_inIdFirst integer, p_inIdSecond integer, p_stStages text,
   p_stBody text) returns void language plpgsql as $$
declare
   v_ids integer[] := array(select x::integer from unnest(string_to_array(coalesce(p_stStages, ''), ';')) x where x <> '');
begin
   if p_inIdRoute <> 0 and not exists (select 1 from dt_wf.stages where id = p_inIdSecond and id_route = p_inIdRoute) then
      raise exception 'Элемент % не входит в процесс %', p_inIdSecond, p_inIdRoute;
   end if;
   update dt_wf.stages set state = 0, date_send = null, date_start = null, date_stop = null
   where id = any(v_ids) and id <> p_inIdFirst;
   update dt_wf.multitask_workers set decision = 0, decision_date = null, resolution = ''
   where id_stage = any(v_ids) and id_stage <> p_inIdFirst;
   update dt_wf.stages set state = 2, date_send = localtimestamp, date_start = null, date_stop = null,
      resolution = case when coalesce(p_stBody, '') <> '' then p_stBody else resolution end
   where id = p_inIdSecond;
end $$;

-- Inserts (p_inIdStage null or 0 and under) or updates a stage; on update the values not given stay, and the executor
-- is replaced only when one of user, post and group is given.
create or replace function dt_wf.prInsUpdStageIntoBP(p_stTask text, p_inCriticalTerm integer, p_dtDatePlan timestamp, p_inCanControl smallint,
   p_inActive smallint, p_inIdRole integer, p_inIdUser integer, p_inIdBProc integer, p_inCanTransform smallint, p_inIdStage integer,
   p_inTimeConstraint integer, p_inFromBPStart integer, p_inIdGroup integer, out p_result integer) language plpgsql as $$
begin
   if coalesce(p_inIdStage, 0) <= 0 then
      insert into dt_wf.stages (id_route, task, critical_term, date_execution_plan, can_control, actuated, can_transform, time_plan, from_bp_start)
      values (p_inIdBProc, coalesce(p_stTask, ''), p_inCriticalTerm, p_dtDatePlan, coalesce(p_inCanControl, 0), coalesce(p_inActive, 1),
              coalesce(p_inCanTransform, 0), p_inTimeConstraint, coalesce(p_inFromBPStart, 0))
      returning id into p_result;
   else
      update dt_wf.stages set task = coalesce(p_stTask, task), critical_term = coalesce(p_inCriticalTerm, critical_term),
         date_execution_plan = coalesce(p_dtDatePlan, date_execution_plan), can_control = coalesce(p_inCanControl, can_control),
         actuated = coalesce(p_inActive, actuated), can_transform = coalesce(p_inCanTransform, can_transform),
         time_plan = coalesce(p_inTimeConstraint, time_plan), from_bp_start = coalesce(p_inFromBPStart, from_bp_start)
      where id = p_inIdStage
      returning id into p_result;
      if p_result is null then
         raise exception 'Этап % не найден', p_inIdStage;
      end if;
   end if;
   if p_inIdUser is not null or p_inIdRole is not null or p_inIdGroup is not null then
      perform dt_wf.prSetStageExecutor(p_result, p_inIdUser, p_inIdRole, p_inIdGroup);
   end if;
end $$;

-- The stage's executor: a user, a post or a user group (all null: none); the sign role stays.
create or replace function dt_wf.prSetStageExecutor(p_inIdStage integer, p_inIdUser integer, p_inIdRole integer, p_inIdGroup integer)
returns void language plpgsql as $$
declare
   v_sign integer := (select id_sign_role from dt_wf.stage_executors where id_stage = p_inIdStage limit 1);
begin
   delete from dt_wf.stage_executors where id_stage = p_inIdStage;
   if p_inIdUser is not null or p_inIdRole is not null or p_inIdGroup is not null then
      insert into dt_wf.stage_executors (id_stage, id_user, id_role, id_group, id_sign_role) values (p_inIdStage, p_inIdUser, p_inIdRole, p_inIdGroup, v_sign);
   end if;
end $$;

create or replace function dt_wf.prSetStageSignRole(p_inIdStage integer, p_inSignRole integer) returns void language sql as $$
   update dt_wf.stage_executors set id_sign_role = p_inSignRole where id_stage = p_inIdStage
$$;

create or replace function dt_wf.prSetStageTerm(p_inIdStage integer, p_inTimeLimit integer, p_dtPlanEnd timestamp, p_inTimeConstraint integer,
   p_inFromBPStart integer) returns void language sql as $$
   update dt_wf.stages set critical_term = p_inTimeLimit, date_execution_plan = p_dtPlanEnd, time_plan = p_inTimeConstraint,
      from_bp_start = p_inFromBPStart
   where id = p_inIdStage
$$;

-- One property of a stage: 'task', 'actuated', 'assign_owner', 'auto_completion', 'stop' (a sub-process stops its
-- parent), 'tbp' (a sub-process's typical route).
create or replace function dt_wf.prSetStageProperty(p_inIdStage integer, p_stName text, p_stValue text) returns void language plpgsql as $$
begin
   case p_stName
      when 'task' then update dt_wf.stages set task = coalesce(p_stValue, '') where id = p_inIdStage;
      when 'actuated' then update dt_wf.stages set actuated = p_stValue::integer where id = p_inIdStage;
      when 'assign_owner' then update dt_wf.stages set assign_owner = p_stValue::integer where id = p_inIdStage;
      when 'auto_completion' then update dt_wf.stages set auto_completion = p_stValue::integer where id = p_inIdStage;
      when 'stop' then update dt_wf.stages set stop_parent = p_stValue::integer where id = p_inIdStage;
      when 'tbp' then update dt_wf.stages set id_tbp = p_stValue::integer where id = p_inIdStage;
   end case;
end $$;

-- A stage becomes a sub-process of the typical route p_inIdTBP, and back.
create or replace function dt_wf.prTransformStage(p_inIdStage integer, p_inIdTBP integer, p_inToSubFlow smallint) returns void language sql as $$
   update dt_wf.stages set item_type = case when p_inToSubFlow <> 0 then 2 else 1 end,
      id_tbp = case when p_inToSubFlow <> 0 then p_inIdTBP end,
      id_child_route = case when p_inToSubFlow <> 0 then id_child_route end
   where id = p_inIdStage and item_type = case when p_inToSubFlow <> 0 then 1 else 2 end
$$;

create or replace function dt_wf.prAddStageDocument(p_inIdStage integer, p_inIdVersion integer) returns void language sql as $$
   insert into dt_wf.stage_docs (id_stage, id_version) values (p_inIdStage, p_inIdVersion) on conflict do nothing
$$;

create or replace function dt_wf.prDelStageDocument(p_inIdStage integer, p_inIdVersion integer) returns void language sql as $$
   delete from dt_wf.stage_docs where id_stage = p_inIdStage and id_version = p_inIdVersion
$$;

-- Attaches (by the session's user) or detaches a process to a stage.
create or replace function dt_wf.prAttachBProcIntoStage(p_inIdStage integer, p_inIdBProc integer, p_inAttach smallint) returns void language plpgsql as $$
begin
   if p_inAttach <> 0 then
      insert into dt_wf.stage_bprocs (id_stage, id_route, id_user_attached)
      values (p_inIdStage, p_inIdBProc, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer) on conflict do nothing;
   else
      delete from dt_wf.stage_bprocs where id_stage = p_inIdStage and id_route = p_inIdBProc;
   end if;
end $$;

-- The processes attached to a stage.
create or replace function dt_wf.prGetAttachBProcessesIntoStage(p_inIdStage integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_ID_ROUTE", r.name as "_ROUTENAME", r.id_owner as "_ID_OWNER", o.name as "_OWNER_NAME", o.fullname as "_OWNER_FULLNAME",
             r.date_create as "_DATE_CREATE", r.wf_state as "_WF_STATE", r.date_start as "_DATE_START", b.id_user_attached as "_ID_USER_ATTACHED",
             a.name as "_ATTACHED_USERNAME", a.fullname as "_ATTACHED_USERFULLNAME", b.date_attachment as "_DATE_ATTACHMENT"
      from dt_wf.stage_bprocs b join dt_wf.routes r on r.id = b.id_route
         left join md_types.users o on o.id = r.id_owner
         left join md_types.users a on a.id = b.id_user_attached
      where b.id_stage = p_inIdStage
      order by r.id;
   return cr;
end $$;

-- The stages a process is attached to.
create or replace function dt_wf.prGetAttachStagesIntoBProcess(p_inIdBProc integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID_OPERATION", s.id_route as "_ID_BP", s.state as "_STATE", s.task as "_TASK", s.date_send as "_DATE_SEND",
             s.date_start as "_DATE_START", s.date_stop as "_DATE_STOP", s.item_type as "_TYPE", s.actuated as "_ACTUATED",
             b.id_user_attached as "_ID_USER_ATTACHED", a.name as "_ATTACHED_USERNAME", a.fullname as "_ATTACHED_USERFULLNAME",
             b.date_attachment as "_DATE_ATTACHMENT"
      from dt_wf.stage_bprocs b join dt_wf.stages s on s.id = b.id_stage
         left join md_types.users a on a.id = b.id_user_attached
      where b.id_route = p_inIdBProc
      order by s.id;
   return cr;
end $$;

create or replace function dt_wf.prSetRouteItemVariable(p_inIdItem integer, p_stName text, p_stValue text) returns void language sql as $$
   insert into dt_wf.route_item_vars (id_item, name, value) values (p_inIdItem, p_stName, p_stValue)
   on conflict (id_item, name) do update set value = excluded.value
$$;

-- The item's variables (p_stName null: all of them).
create or replace function dt_wf.prGetRouteItemVariables(p_inIdItem integer, p_stName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select name as "_NAME", value as "_VALUE" from dt_wf.route_item_vars
      where id_item = p_inIdItem and (p_stName is null or name = p_stName) order by name;
   return cr;
end $$;

-- Inserts a multitask (p_inIdStage null) or updates one.
create or replace function dt_wf.prInsUpdMultiTask(p_inIdStage integer, p_inIdBProc integer, p_stTask text, p_inTimeLimit integer,
   p_dtPlanEnd timestamp, p_inControl integer, p_inActive integer, p_inTimeConstraint integer, p_inFromBPStart integer, p_inQuorum integer,
   p_inQuorumUnit integer, p_biRejectImmediate smallint, p_inAppointerWorkers integer, out p_result integer) language plpgsql as $$
begin
   if p_inIdStage is null then
      insert into dt_wf.stages (id_route, item_type, task, critical_term, date_execution_plan, can_control, actuated, time_plan,
                                from_bp_start, quorum, quorum_unit, reject_immediate, appointer_workers)
      values (p_inIdBProc, 7, coalesce(p_stTask, ''), p_inTimeLimit, p_dtPlanEnd, p_inControl, p_inActive, p_inTimeConstraint,
              p_inFromBPStart, p_inQuorum, p_inQuorumUnit, p_biRejectImmediate <> 0, p_inAppointerWorkers)
      returning id into p_result;
   else
      update dt_wf.stages set task = coalesce(p_stTask, ''), critical_term = p_inTimeLimit, date_execution_plan = p_dtPlanEnd,
         can_control = p_inControl, actuated = p_inActive, time_plan = p_inTimeConstraint, from_bp_start = p_inFromBPStart,
         quorum = p_inQuorum, quorum_unit = p_inQuorumUnit, reject_immediate = p_biRejectImmediate <> 0, appointer_workers = p_inAppointerWorkers
      where id = p_inIdStage and item_type = 7
      returning id into p_result;
   end if;
end $$;

-- _NUMB and _RECEIVED as dt_wf.prGetInfoAboutStage gives them.
create or replace function dt_wf.prGetInfoAboutMultiTask(p_inIdStage integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID_STAGE", s.id_route as "_ID_ROUTE", s.task as "_TASK", s.critical_term as "_CRITICALTERM",
             s.date_execution_plan as "_DATE_EXECUTION_PLAN", s.date_start as "_DATE_START", s.date_stop as "_DATE_STOP",
             1 as "_POSSIBLE_DEACTUATED", s.actuated as "_ACTUATED", s.state as "_STATE", s.time_plan as "_TIME_PLAN",
             s.from_bp_start as "_FROM_BPSTART", s.quorum as "_QUORUM", s.quorum_unit as "_QUORUM_UNIT",
             s.reject_immediate as "_REJECT_IMMEDIATE", s.appointer_workers as "_APPOINTER_WORKERS", s.resolution as "_RESOLUTION",
             (select count(*) from dt_wf.stages x where x.id_route = s.id_route and x.id <= s.id)::integer as "_NUMB",
             coalesce((select x.received from dt_wf.stage_received x where x.id_stage = s.id and x.id_user = dt_wf.fnCurrentUser()), 0) as "_RECEIVED"
      from dt_wf.stages s
      where s.id = p_inIdStage and s.item_type = 7;
   return cr;
end $$;

-- The workers of a multitask (p_inIdStage given) or one worker.
create or replace function dt_wf.prGetMultiTaskWorkers(p_inIdStage integer, p_inIdWorker integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select w.id as "_ID", w.id_stage as "_ID_STAGE", s.id_route as "_ID_ROUTE", w.id_role as "_ID_ROLE", coalesce(r.name, '') as "_ROLE_NAME",
             w.id_user as "_ID_USER", coalesce(u.name, '') as "_USER_NAME", coalesce(u.fullname, '') as "_USER_FULLNAME",
             w.id_sign_role as "_SIGNROLE_ID", coalesce(sr.name, '') as "_SIGNROLE_NAME", w.decision as "_DECISION",
             w.decision_date as "_DECISION_DATE", w.resolution as "_RESOLUTION", w.id_group as "_USER_GROUP_ID",
             coalesce(g.name, '') as "_USER_GROUP_NAME"
      from dt_wf.multitask_workers w
         join dt_wf.stages s on s.id = w.id_stage
         left join md_types.org_units r on r.id = w.id_role
         left join md_types.users u on u.id = w.id_user
         left join md_types.groups g on g.id = w.id_group
         left join md_types.sign_roles sr on sr.id = w.id_sign_role
      where w.id_stage = p_inIdStage or w.id = p_inIdWorker
      order by w.id;
   return cr;
end $$;

create or replace function dt_wf.prAddMultiTaskWorker(p_inIdStage integer, p_inIdUser integer, p_inIdRole integer, p_inIdSignRole integer,
   p_inIdGroup integer, out p_result integer) language plpgsql as $$
begin
   if not exists (select 1 from dt_wf.stages where id = p_inIdStage and item_type = 7) then
      raise exception 'Мультизадание % не найдено', p_inIdStage;
   end if;
   insert into dt_wf.multitask_workers (id_stage, id_user, id_role, id_sign_role, id_group)
   values (p_inIdStage, p_inIdUser, p_inIdRole, p_inIdSignRole, p_inIdGroup)
   returning id into p_result;
end $$;

create or replace function dt_wf.prDelMultiTaskWorker(p_inIdWorker integer) returns void language sql as $$
   delete from dt_wf.multitask_workers where id = p_inIdWorker
$$;

create or replace function dt_wf.prSetMultiTaskWorkerExecutor(p_inIdWorker integer, p_inIdUser integer, p_inIdRole integer, p_inIdGroup integer)
returns void language sql as $$
   update dt_wf.multitask_workers set id_user = p_inIdUser, id_role = p_inIdRole, id_group = p_inIdGroup where id = p_inIdWorker
$$;

create or replace function dt_wf.prSetMultiTaskWorkerSignRole(p_inIdWorker integer, p_inIdSignRole integer) returns void language sql as $$
   update dt_wf.multitask_workers set id_sign_role = p_inIdSignRole where id = p_inIdWorker
$$;

create or replace function dt_wf.prSetMultiTaskWorkerDecision(p_inIdWorker integer, p_inDecision integer, p_stResolution text) returns void language sql as $$
   update dt_wf.multitask_workers set decision = p_inDecision, resolution = coalesce(p_stResolution, ''),
      decision_date = case when p_inDecision <> 0 then localtimestamp end
   where id = p_inIdWorker
$$;

-- The multitask's decision from its workers' (MultiTaskDecisions): 2 rejected when one refusal is enough and there is
-- one, or when the agreements needed (the quorum: a number, or a percentage of the workers when quorum_unit is 1; 0
-- means all) can no longer be reached; 1 when they are reached; else 0, not yet decided.
create or replace function dt_wf.prGetMultiTaskDecisionResult(p_inIdStage integer, out p_result integer) language sql as $$
   with w as (
      select count(*) as n, count(*) filter (where decision = 1) as yes, count(*) filter (where decision = 2) as no
      from dt_wf.multitask_workers where id_stage = p_inIdStage),
   q as (
      select w.*, s.reject_immediate,
             case when s.quorum <= 0 then w.n when s.quorum_unit = 1 then ceil(w.n * s.quorum / 100.0)::integer else s.quorum end as need
      from w, dt_wf.stages s where s.id = p_inIdStage)
   select case when n = 0 then 0
               when reject_immediate and no > 0 then 2
               when yes >= need then 1
               when n - no < need then 2
               else 0 end
   from q
$$;

-- Step 2: what the task lists, the route's scheme, the stages' attribute values and the auto-operations read.
-- An auto-operation item (4 condition, 5 auto-operation, 6 wait) runs the description id_oper_descr
-- (workflow.sql's dt_wf.oper_descr) with its own variables.
alter table dt_wf.stages add column if not exists id_oper_descr integer;
alter table dt_wf.stages add column if not exists variables text;

create table if not exists dt_wf.stage_attr_values (
   id_stage integer not null references dt_wf.stages (id) on delete cascade,
   id_attr  integer not null references md_tasks.attributes (id) on delete cascade,
   value    text,
   primary key (id_stage, id_attr)
);

-- The arrows of a route (_PREV_ITEM_ID 0: from its start).
create or replace function dt_wf.prGetItemSequenceOnBP(p_inIdRoute integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select coalesce(id_first, 0) as "_PREV_ITEM_ID", id_second as "_ITEM_ID", seq_type as "_TYPE"
      from dt_wf.route_item_seq where id_route = p_inIdRoute
      order by 1, 2, 3;
   return cr;
end $$;

-- The items of a route in the order they were added (p_inMode 1: the active ones only), numbered; each under the
-- route itself (container 0), as the program makes no containers.
create or replace function dt_wf.prGetRouteItems(p_inIdRoute integer, p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID_ELEM", s.item_type as "_ELEM_TYPE", (row_number() over (order by s.id))::integer as "_NUMB",
             0 as "_ELEM_SUBTYPE", s.id as "_ID_ITEM", s.item_type as "_ITEM_TYPE", s.state as "_STATE", s.id as "_CHILD_ID",
             s.item_type as "_CHILD_TYPE", (row_number() over (order by s.id))::integer as "_CHILD_NUMB", 0 as "_PARENT_CONTAINER_ID"
      from dt_wf.stages s
      where s.id_route = p_inIdRoute and (p_inMode = 0 or s.actuated <> 0)
      order by s.id;
   return cr;
end $$;

-- The stages a user has (p_inRoleMask: 1 in the processes he owns, 2 as executor: himself, a post he holds or a user
-- group he is in; a multitask through his worker row), in processes whose state is in p_inProcessMask (1 new, 2 active,
-- 4 suspended, 8 completed); p_inStageMode 0 those not done (given, in progress; a multitask worker who has not
-- decided), 1 those done, 2 all. With each its process's row of the lists (workflow_bp.sql's dt_wf.fnRouteRows: who
-- locked it, its dates, its object), _LOCKED_BP (0 free, 1 locked by the session's user, 2 by another), _RIGHT_EDITBP
-- (the user owns the process), _PARENT_ID (the sub-process's stage that started the process) and the user's _RECEIVED
-- mark (workflowcontracts.sql).
create or replace function dt_wf.prGetTaskListForUser(p_inIdUser integer, p_inRoleMask integer, p_inProcessMask integer,
   p_inStageMode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with x as (
         select s.id, e.id_user, e.id_role, e.id_group, null::integer as decision
         from dt_wf.stages s left join dt_wf.stage_executors e on e.id_stage = s.id
         where s.item_type <> 7
         union all
         select w.id_stage, w.id_user, w.id_role, w.id_group, w.decision from dt_wf.multitask_workers w)
      select s.id as "_ID_OPERATION", s.state as "_STATE", x.id_role as "_ID_ROLE", p.name as "_ROLENAME", x.id_user as "_ID_USER",
             u.name as "_USERNAME", u.fullname as "_USER_FULLNAME", s.task as "_TASK", s.date_send as "_DATE_SEND",
             s.date_start as "_DATE_START", s.critical_term as "_TIME_LIMIT", s.time_plan as "_TIME_PLAN",
             s.date_execution_plan as "_DATE_CRITICAL", s.date_stop as "_DATE_STOP", r.id as "_ID_ROUTE", r.name as "_ROUTENAME",
             r.is_typical as "_IS_TYPICAL", r.task as "_TASK_BP", r.wf_state as "_WF_STATE", r.id_baseproc as "_ID_BASEPROC",
             r.parent_id_route as "_PARENT_ID_ROUTE", o.name as "_OWNERNAME", r.id_owner as "_ID_OWNER", o.fullname as "_OWNER_FULLNAME",
             r.pdm_id as "_PDM_ID", r.date_create as "_DATE_CREATE_BP", r.date_start as "_DATE_START_BP", r.date_stop as "_DATE_STOP_BP",
             (x.id_user is not distinct from p_inIdUser)::integer as "_YOU", s.item_type as "_TYPE", s.stop_parent as "_STOP",
             s.can_transform as "_CANTRANSFORM", s.from_bp_start as "_FROM_BPSTART", x.id_group as "_USER_GROUP_ID", g.name as "_USER_GROUP_NAME",
             c.wf_state as "_CHILD_STATE", (r.locked_by is not null)::integer as "_LOCKED",
             case when r.locked_by is null then 0 when r.locked_by = dt_wf.fnCurrentUser() then 1 else 2 end as "_LOCKED_BP",
             coalesce(r.id_owner = p_inIdUser, false)::integer as "_RIGHT_EDITBP", r.basename as "_BASENAME",
             r.parent_id_stage as "_PARENT_ID", coalesce(rc.received, 0) as "_RECEIVED", b."_LOCKED_NAME", b."_DATE_CREATE",
             b."_DATE_CHANGE", b."_PDM_TYPE", b."_PDM_PRODUCT", b."_PDM_VERSION", b."_PDM_STATE", b."_PDM_ISDOCUMENT",
             b."_PDM_ACCESSLEVEL", b."_PDM_LOCKED"
      from x
         join dt_wf.stages s on s.id = x.id
         join dt_wf.routes r on r.id = s.id_route
         join dt_wf.fnRouteRows(false) b on b."_ID_ROUTE" = r.id
         left join dt_wf.stage_received rc on rc.id_stage = s.id and rc.id_user = p_inIdUser
         left join md_types.users o on o.id = r.id_owner
         left join md_types.users u on u.id = x.id_user
         left join md_types.org_units p on p.id = x.id_role
         left join md_types.groups g on g.id = x.id_group
         left join dt_wf.routes c on c.id = s.id_child_route
      where r.is_typical = 0 and s.state >= 2
        and (1 << least(r.wf_state, 3)) & p_inProcessMask <> 0
        and ((p_inRoleMask & 1 <> 0 and r.id_owner = p_inIdUser)
          or (p_inRoleMask & 2 <> 0 and (x.id_user = p_inIdUser
              or x.id_role in (select id_position from md_types.position_users where id_user = p_inIdUser)
              or x.id_group in (select id_group from md_types.group_users where id_user = p_inIdUser))))
        and case p_inStageMode
               when 0 then s.state in (2, 3) and coalesce(x.decision, 0) = 0
               when 1 then s.state >= 4 or coalesce(x.decision, 0) <> 0
               else true end
      order by s.id;
   return cr;
end $$;

-- Who decided on the items before p_inIdItem (those its forward arrows come from, at any distance) that are done:
-- a row per executor of a stage, a row per worker of a multitask who decided.
create or replace function dt_wf.prGetPreviousVisas(p_inIdItem integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive back(id) as (
         select q.id_first from dt_wf.route_item_seq q where q.id_second = p_inIdItem and q.seq_type <> 1 and q.id_first is not null
         union
         select q.id_first from dt_wf.route_item_seq q join back on q.id_second = back.id where q.seq_type <> 1 and q.id_first is not null),
      v as (
         select s.state, s.date_stop as date_change, e.id_user, e.id_role, s.resolution
         from back join dt_wf.stages s on s.id = back.id left join dt_wf.stage_executors e on e.id_stage = s.id
         where s.item_type <> 7 and s.state >= 4
         union all
         select case w.decision when 1 then 4 else 6 end, w.decision_date, w.id_user, w.id_role, w.resolution
         from back join dt_wf.multitask_workers w on w.id_stage = back.id
         where w.decision <> 0)
      select v.state as "_STATE", v.date_change as "_DATE_CHANGE", v.id_user as "_ID_USER", u.name as "_USERNAME",
             u.fullname as "_USER_FULLNAME", v.id_role as "_ID_ROLE", p.name as "_ROLENAME", 1 as "_EXECUTOR", 0 as "_CREATOR",
             0 as "_AUDITOR", v.resolution as "_RESOLUTION"
      from v left join md_types.users u on u.id = v.id_user left join md_types.org_units p on p.id = v.id_role
      order by v.date_change;
   return cr;
end $$;

-- The value of a stage's attribute, named (md_tasks.attributes); a null value removes it.
create or replace function dt_wf.prSetStageAttrValue(p_inIdStage integer, p_stAttrName text, p_stValue text) returns void language plpgsql as $$
declare
   v_attr integer := (select id from md_tasks.attributes where name = p_stAttrName);
begin
   if v_attr is null then
      raise exception 'Атрибут задания "%" не найден', p_stAttrName;
   end if;
   if p_stValue is null then
      delete from dt_wf.stage_attr_values where id_stage = p_inIdStage and id_attr = v_attr;
   else
      insert into dt_wf.stage_attr_values (id_stage, id_attr, value) values (p_inIdStage, v_attr, p_stValue)
      on conflict (id_stage, id_attr) do update set value = excluded.value;
   end if;
end $$;

-- The attribute values of the stages p_binIds, of the attributes p_binAttrIds (null: all); ids four big-endian bytes each.
create or replace function dt_wf.prGetStagesAttrValues(p_binIds bytea, p_binAttrIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select v.id_attr as "_ID_ATTR", v.id_stage as "_ID_STAGE", a.name as "_ATTRNAME", a.attr_type as "_ATTRTYPE", v.value as "_ATTRVALUE"
      from dt_wf.stage_attr_values v join md_tasks.attributes a on a.id = v.id_attr
      where v.id_stage in (select dt_wf.fnIdsOf(p_binIds))
        and (p_binAttrIds is null or v.id_attr in (select dt_wf.fnIdsOf(p_binAttrIds)))
      order by v.id_stage, a.name;
   return cr;
end $$;

-- Inserts (p_inIdItem null) an auto-operation item of a route running the description p_inIdOperDescr (a wait when
-- p_inIsWait is not 0), or updates one.
create or replace function dt_wf.prInsUpdOpInstance(p_inIdOperDescr integer, p_inIsWait integer, p_stVariables text, p_inIdRoute integer,
   p_inIdItem integer, out p_result integer) language plpgsql as $$
declare
   v_type integer := case when p_inIsWait <> 0 then 6
                          when (select type from dt_wf.oper_descr where id = p_inIdOperDescr) = 0 then 4 else 5 end;
begin
   if p_inIdItem is null then
      insert into dt_wf.stages (id_route, item_type, id_oper_descr, variables) values (p_inIdRoute, v_type, p_inIdOperDescr, p_stVariables)
      returning id into p_result;
   else
      update dt_wf.stages set item_type = v_type, id_oper_descr = p_inIdOperDescr, variables = p_stVariables
      where id = p_inIdItem and item_type in (4, 5, 6)
      returning id into p_result;
   end if;
end $$;

-- An auto-operation item with its description (p_inIdItem), or a description alone (p_inIdOperDescr).
create or replace function dt_wf.prGetInfoAboutOperation(p_inIdItem integer, p_inIdOperDescr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select d.id as "_ID_OPER_DESCR", d.id as "_ID_DESCR", d.name as "_NAME", d.name as "_OP_NAME", d.type as "_TYPE", d.type as "_OP_TYPE",
             d.is_access::integer as "_IS_ACCESSIBLE", d.is_system as "_IS_SYSTEM", (s.item_type = 6)::integer as "_IS_WAIT",
             d.action as "_ACTION", d.action as "_SCRIPT", coalesce(s.variables, d.variables) as "_VARIABLE",
             coalesce(s.variables, d.variables) as "_VARIABLES", d.is_finish::integer as "_IS_FINISH", d.handler_id as "_SCRIPT_GUID",
             s.id as "_ID_ITEM", s.id_route as "_ID_ROUTE"
      from dt_wf.oper_descr d left join dt_wf.stages s on s.id = p_inIdItem and s.id_oper_descr = d.id
      where (p_inIdItem is not null and s.id is not null) or d.id = p_inIdOperDescr;
   return cr;
end $$;

-- The waits in progress (3) of the running processes.
create or replace function dt_wf.prGetActiveOperWaitList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID_ITEM", s.id_route as "_ID_ROUTE"
      from dt_wf.stages s join dt_wf.routes r on r.id = s.id_route
      where s.item_type = 6 and s.state = 3 and r.wf_state = 1
      order by s.id;
   return cr;
end $$;

-- The containers of a route: items of type 8, which the program does not make.
create or replace function dt_wf.prGetInfoAboutContainers(p_inIdRoute integer, p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_CONTAINER_ID", s.task as "_TASK", null::integer as "_MIN_STAGE_NUMB", null::integer as "_MAX_STAGE_NUMB",
             s.state as "_CONTAINER_STATE"
      from dt_wf.stages s
      where s.id_route = p_inIdRoute and s.item_type = 8 and (p_inMode = 0 or s.actuated <> 0)
      order by s.id;
   return cr;
end $$;

-- What the stages have attached: their process an object (the version it is about), documents of their process, their
-- own documents.
create or replace function dt_wf.prGetStageAttachedObjectKinds(p_binIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id_route as "_BPROC_ID", s.id as "_STAGE_ID", r.pdm_id is not null as "_IS_BPROC_OBJECT",
             exists (select 1 from dt_wf.route_docs d where d.id_route = s.id_route) as "_IS_BPROC_ATTACHMENT",
             exists (select 1 from dt_wf.stage_docs d where d.id_stage = s.id) as "_IS_STAGE_ATTACHMENT"
      from dt_wf.stages s join dt_wf.routes r on r.id = s.id_route
      where s.id in (select dt_wf.fnIdsOf(p_binIds)) order by s.id;
   return cr;
end $$;
