-- The business processes (routes) of BPSystem (DbLoodsmanSession.BPSystem.cs) over the dt_wf tables of notifications.sql.
-- The session's user is dt_id.lv_current_uid (dt_wf.fnCurrentUser, workflowcorrespondence.sql). Functions that read
-- tables or functions of files sorting after this one are plpgsql (their bodies are bound when called).

-- What a process keeps besides notifications.sql's columns: the database of its object (basename), the typical route
-- it was made from (id_baseproc), its task, when it changed and stopped, who locked it, the process and stage that
-- started it, whether it completes itself, and its exit code.
alter table dt_wf.routes add column if not exists date_change timestamp;
alter table dt_wf.routes add column if not exists basename text not null default '';
alter table dt_wf.routes add column if not exists id_baseproc integer;
alter table dt_wf.routes add column if not exists task text not null default '';
alter table dt_wf.routes add column if not exists date_stop timestamp;
alter table dt_wf.routes add column if not exists locked_by integer;
alter table dt_wf.routes add column if not exists parent_id_route integer;
alter table dt_wf.routes add column if not exists parent_id_stage integer;
alter table dt_wf.routes add column if not exists is_auto_completion integer not null default 0;
alter table dt_wf.routes add column if not exists result_code integer;

-- A process with its owner, who locked it, and the object version it is about (with the session's user's access level
-- and its lock, objectinfo.sql).
create or replace function dt_wf.prGetBPInfo(p_inIdBProc integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_ID_ROUTE", r.name as "_ROUTENAME", r.id_owner as "_ID_OWNER", coalesce(u.name, '') as "_OWNERNAME",
             coalesce(u.fullname, '') as "_OWNER_FULLNAME", r.date_create as "_DATE_CREATE", r.date_change as "_DATE_CHANGE",
             r.basename as "_BASENAME", r.pdm_id as "_PDM_ID", r.wf_state as "_WF_STATE", r.is_typical as "_IS_TYPICAL",
             r.id_baseproc as "_ID_BASEPROC", r.task as "_TASK", r.date_start as "_DATE_START", r.date_stop as "_DATE_STOP",
             (r.locked_by is not null)::integer as "_LOCKED", coalesce(l.name, '') as "_LOCKED_NAME",
             r.parent_id_route as "_PARENT_ID_ROUTE", r.parent_id_stage as "_PARENT_ID_STAGE",
             r.is_auto_completion as "_IS_AUTO_COMPLETION", r.result_code as "_RESULT_CODE",
             coalesce(v.type_name, '') as "_PDM_TYPE", coalesce(v.product, '') as "_PDM_PRODUCT",
             coalesce(v.version, '') as "_PDM_VERSION", coalesce(v.state, '') as "_PDM_STATE",
             t.is_document::integer as "_PDM_ISDOCUMENT",
             case when v.id is not null then dt_objects.fnAccessLevel(v.id) end as "_PDM_ACCESSLEVEL",
             dt_objects.fnLocked(dt_objects.fnLockId(v.id)) as "_PDM_LOCKED"
      from dt_wf.routes r
         left join md_types.users u on u.id = r.id_owner
         left join md_types.users l on l.id = r.locked_by
         left join dt_objects.versions v on v.id = r.pdm_id
         left join md_types.types t on t.name = v.type_name
      where r.id = p_inIdBProc;
   return cr;
end $$;

-- The process's scheme (its XML image) and its one blob variable; who attached a document, and the folder (link) it
-- came from.
alter table dt_wf.routes add column if not exists xml_image text;
alter table dt_wf.routes add column if not exists blob_value bytea;
alter table dt_wf.route_docs add column if not exists id_link integer;
alter table dt_wf.route_docs add column if not exists id_user integer;
alter table dt_wf.stage_docs add column if not exists id_user integer;

-- The process's variables (read_only: a child process may not change it) and its attributes' values (id_attr: an
-- attribute of dt_wf.bproc_attributes, workflowcontracts.sql).
create table if not exists dt_wf.bproc_variables (
   id_route  integer not null references dt_wf.routes (id) on delete cascade,
   name      text not null,
   value     text not null default '',
   read_only boolean not null default false,
   primary key (id_route, name)
);
create table if not exists dt_wf.bproc_attr_values (
   id_route integer not null references dt_wf.routes (id) on delete cascade,
   id_attr  integer not null,
   value    text,
   primary key (id_route, id_attr)
);

-- The pairs of ids in p_binDocs (four big-endian bytes each), in order.
create or replace function dt_wf.fnDocPairs(p_binDocs bytea) returns table (ord integer, id_doc integer, id_link integer)
language sql immutable as $$
   select i / 8, (get_byte(p_binDocs, i) << 24) | (get_byte(p_binDocs, i + 1) << 16) | (get_byte(p_binDocs, i + 2) << 8) | get_byte(p_binDocs, i + 3),
          (get_byte(p_binDocs, i + 4) << 24) | (get_byte(p_binDocs, i + 5) << 16) | (get_byte(p_binDocs, i + 6) << 8) | get_byte(p_binDocs, i + 7)
   from generate_series(0, coalesce(length(p_binDocs), 0) - 8, 8) i
$$;

-- The findings of a process's check: 1 it has no stage, 2 a stage has no executor, nor a multitask a worker (both
-- errors, _ERR_TYPE 0).
create or replace function dt_wf.fnCheckProcess(p_inIdRoute integer)
returns table ("_ERR_CODE" integer, "_ERR_MSG" text, "_ERR_TYPE" integer, "_ERR_ITEM" integer, "_ERR_BPROC" integer)
language plpgsql stable as $$
begin
   return query
   select 1, 'Бизнес-процесс не содержит этапов', 0, 0, r.id from dt_wf.routes r
   where r.id = p_inIdRoute and not exists (select 1 from dt_wf.stages s where s.id_route = r.id)
   union all
   select 2, 'У этапа нет исполнителей', 0, s.id, s.id_route from dt_wf.stages s
   where s.id_route = p_inIdRoute and not exists (select 1 from dt_wf.stage_executors e where e.id_stage = s.id)
      and not exists (select 1 from dt_wf.multitask_workers w where w.id_stage = s.id);
end $$;

-- The processes' rows of the lists: _OWNER_ID and _DATE_END repeat _ID_OWNER and _DATE_STOP under the names the
-- lists' readers take; _WARNING (only when asked for) tells that the process's check finds something; _PDM_LOCKED the
-- lock of the process's object version (objectinfo.sql).
create or replace function dt_wf.fnRouteRows(p_warnings boolean)
returns table ("_ID_ROUTE" integer, "_ROUTENAME" text, "_WF_STATE" integer, "_ID_OWNER" integer, "_OWNER_ID" integer,
   "_OWNERNAME" text, "_OWNER_FULLNAME" text, "_OWNER_MAIL" text, "_DATE_CREATE" timestamp, "_DATE_CHANGE" timestamp,
   "_DATE_START" timestamp, "_DATE_STOP" timestamp, "_DATE_END" timestamp, "_PARENT_ID_ROUTE" integer, "_PDM_ID" integer,
   "_TASK" text, "_LOCKED" integer, "_LOCKED_NAME" text, "_RESULT_CODE" integer, "_WARNING" integer, "_PDM_TYPE" text,
   "_PDM_PRODUCT" text, "_PDM_VERSION" text, "_PDM_STATE" text, "_PDM_ISDOCUMENT" integer, "_PDM_ACCESSLEVEL" integer,
   "_IS_TYPICAL" integer, "_PDM_LOCKED" integer)
language sql stable as $$
   select r.id, r.name, r.wf_state, r.id_owner, r.id_owner, coalesce(u.name, ''), coalesce(u.fullname, ''), u.mail,
          r.date_create, r.date_change, r.date_start, r.date_stop, r.date_stop, r.parent_id_route, r.pdm_id, r.task,
          (r.locked_by is not null)::integer, coalesce(l.name, ''), r.result_code,
          case when p_warnings then (exists (select 1 from dt_wf.fnCheckProcess(r.id)))::integer end,
          coalesce(v.type_name, ''), coalesce(v.product, ''), coalesce(v.version, ''), coalesce(v.state, ''),
          t.is_document::integer, case when v.id is not null then dt_objects.fnAccessLevel(v.id) end, r.is_typical,
          dt_objects.fnLocked(dt_objects.fnLockId(v.id))
   from dt_wf.routes r
      left join md_types.users u on u.id = r.id_owner
      left join md_types.users l on l.id = r.locked_by
      left join dt_objects.versions v on v.id = r.pdm_id
      left join md_types.types t on t.name = v.type_name
$$;

-- p_stIds: the processes' ids, comma-separated.
create or replace function dt_wf.prGetInfoAboutRoutes(p_stIds text, p_biShowWarnings smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from dt_wf.fnRouteRows(p_biShowWarnings <> 0)
      where "_ID_ROUTE" = any(string_to_array(nullif(p_stIds, ''), ',')::integer[]) order by "_ID_ROUTE";
   return cr;
end $$;

-- The working processes of the session's user: p_inMode 0 those he started and that are not completed, 1 those he
-- audits.
create or replace function dt_wf.prGetProcessList(p_inMode integer, p_biShowWarnings smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from dt_wf.fnRouteRows(p_biShowWarnings <> 0) r
      where r."_IS_TYPICAL" = 0
        and (p_inMode = 0 and r."_ID_OWNER" = dt_wf.fnCurrentUser() and r."_WF_STATE" <> 3
             or p_inMode = 1 and exists (select 1 from dt_wf.auditors a where a.id_route = r."_ID_ROUTE" and a.id_user = dt_wf.fnCurrentUser()))
      order by r."_ID_ROUTE";
   return cr;
end $$;

-- The completed processes stopped within the period; p_inMode 0 all, 1 started by the session's user, 2 audited by
-- him, 3 either.
create or replace function dt_wf.prGetFinishedRoutes(p_inMode integer, p_dtFrom timestamp, p_dtTo timestamp, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_uid integer := dt_wf.fnCurrentUser();
begin
   open cr for select * from dt_wf.fnRouteRows(false) r
      where r."_IS_TYPICAL" = 0 and r."_WF_STATE" = 3 and r."_DATE_STOP" between p_dtFrom and p_dtTo
        and (p_inMode = 0
             or p_inMode in (1, 3) and r."_ID_OWNER" = v_uid
             or p_inMode in (2, 3) and exists (select 1 from dt_wf.auditors a where a.id_route = r."_ID_ROUTE" and a.id_user = v_uid))
      order by r."_ID_ROUTE";
   return cr;
end $$;

create or replace function dt_wf.prGetActiveBP(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from dt_wf.fnRouteRows(false) r where r."_IS_TYPICAL" = 0 and r."_WF_STATE" = 1 order by r."_ID_ROUTE";
   return cr;
end $$;

-- The working processes by name (a part of it, any case), states (p_binStates, four big-endian bytes each; none: any),
-- creator (0: any) and the creation date (a bound before 1900 is no bound).
create or replace function dt_wf.prFindBProcesses(p_stName text, p_binStates bytea, p_inCreatorId integer, p_dtStart timestamp,
   p_dtEnd timestamp, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from dt_wf.fnRouteRows(false) r
      where r."_IS_TYPICAL" = 0
        and (coalesce(p_stName, '') = '' or r."_ROUTENAME" ilike '%' || p_stName || '%')
        and (coalesce(length(p_binStates), 0) = 0 or r."_WF_STATE" in (select dt_wf.fnIdsOf(p_binStates)))
        and (p_inCreatorId = 0 or r."_ID_OWNER" = p_inCreatorId)
        and (p_dtStart < timestamp '1900-01-01' or r."_DATE_CREATE" >= p_dtStart)
        and (p_dtEnd < timestamp '1900-01-01' or r."_DATE_CREATE" <= p_dtEnd)
      order by r."_ID_ROUTE";
   return cr;
end $$;

create or replace function dt_wf.prCheckCorrectnessProcess(p_inIdRoute integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from dt_wf.fnCheckProcess(p_inIdRoute);
   return cr;
end $$;

-- A new working process of the session's user on an object (p_inIdPdm, 0: none) of the database p_stBaseName; with
-- a typical route (p_inIdBaseRoute > 0) its stages, task and scheme are loaded from it.
create or replace function dt_wf.prCreateNewProcess(p_stBaseName text, p_inIdPdm integer, p_stName text, p_inIdBaseRoute integer,
   out p_inIdRoute integer) language plpgsql as $$
begin
   insert into dt_wf.routes (name, id_owner, pdm_id, basename, date_change)
   values (p_stName, dt_wf.fnCurrentUser(), nullif(p_inIdPdm, 0), coalesce(p_stBaseName, ''), localtimestamp)
   returning id into p_inIdRoute;
   if p_inIdBaseRoute > 0 then
      perform dt_wf.prDropAndLoadBProc(p_inIdBaseRoute, p_inIdRoute);
   end if;
end $$;

-- The process's items (stages with all their columns, executors, multitasks' workers and variables, and the arrows
-- between them, workflow_routeitems.sql) give way to copies of the typical route's, not started; its task and
-- scheme become the typical route's.
create or replace function dt_wf.prDropAndLoadBProc(p_inIdTBP integer, p_inIdBP integer) returns void language plpgsql as $$
declare
   s record;
   v_map jsonb := '{}';
   v_new integer;
begin
   if not exists (select 1 from dt_wf.routes where id = p_inIdTBP and is_typical = 1) then
      raise exception 'Типовой бизнес-процесс % не найден', p_inIdTBP;
   end if;
   delete from dt_wf.stages where id_route = p_inIdBP;
   for s in select * from dt_wf.stages where id_route = p_inIdTBP order by id loop
      v_new := nextval(pg_get_serial_sequence('dt_wf.stages', 'id'));
      v_map := v_map || jsonb_build_object(s.id::text, v_new);
      insert into dt_wf.stages select * from jsonb_populate_record(null::dt_wf.stages,
         to_jsonb(s) || jsonb_build_object('id', v_new, 'id_route', p_inIdBP, 'state', 0));
      insert into dt_wf.stage_executors select r.* from dt_wf.stage_executors e,
         jsonb_populate_record(null::dt_wf.stage_executors, to_jsonb(e) || jsonb_build_object('id_stage', v_new)) r
      where e.id_stage = s.id;
      insert into dt_wf.route_item_vars (id_item, name, value) select v_new, v.name, v.value from dt_wf.route_item_vars v where v.id_item = s.id;
      insert into dt_wf.multitask_workers (id_stage, id_user, id_role, id_group, id_sign_role)
         select v_new, w.id_user, w.id_role, w.id_group, w.id_sign_role from dt_wf.multitask_workers w where w.id_stage = s.id;
   end loop;
   insert into dt_wf.route_item_seq (id_route, id_first, id_second, seq_type)
      select p_inIdBP, (v_map ->> q.id_first::text)::integer, (v_map ->> q.id_second::text)::integer, q.seq_type
      from dt_wf.route_item_seq q where q.id_route = p_inIdTBP;
   update dt_wf.routes r set task = t.task, xml_image = t.xml_image, id_baseproc = t.id, date_change = localtimestamp
   from dt_wf.routes t where t.id = p_inIdTBP and r.id = p_inIdBP;
end $$;

-- Sets a field of the process: 'name', 'owner' (an id), 'pdm' (an id, 0 none), 'task', 'xml', 'result'. A null value
-- leaves the task and the scheme as they are.
create or replace function dt_wf.prSetBPField(p_inIdRoute integer, p_stField text, p_stValue text) returns void language plpgsql as $$
begin
   update dt_wf.routes set
      name = case when p_stField = 'name' then p_stValue else name end,
      id_owner = case when p_stField = 'owner' then p_stValue::integer else id_owner end,
      pdm_id = case when p_stField = 'pdm' then nullif(p_stValue::integer, 0) else pdm_id end,
      task = case when p_stField = 'task' then coalesce(p_stValue, task) else task end,
      xml_image = case when p_stField = 'xml' then coalesce(p_stValue, xml_image) else xml_image end,
      result_code = case when p_stField = 'result' then p_stValue::integer else result_code end,
      date_change = localtimestamp
   where id = p_inIdRoute;
   if not found then
      raise exception 'Бизнес-процесс % не найден', p_inIdRoute;
   end if;
end $$;

create or replace function dt_wf.prDeleteProcess(p_inIdRoute integer) returns void language sql as $$
   delete from dt_wf.routes where id = p_inIdRoute
$$;

-- A process started (1) the first time is dated; one completed (3) is dated stopped.
create or replace function dt_wf.prSetStateOfProcess(p_inIdRoute integer, p_inState integer) returns void language plpgsql as $$
begin
   update dt_wf.routes set wf_state = p_inState, date_change = localtimestamp,
      date_start = case when p_inState = 1 then coalesce(date_start, localtimestamp) else date_start end,
      date_stop = case when p_inState = 3 then localtimestamp else date_stop end
   where id = p_inIdRoute;
   if not found then
      raise exception 'Бизнес-процесс % не найден', p_inIdRoute;
   end if;
end $$;

create or replace function dt_wf.prGetStateOfProcess(p_inIdRoute integer, out p_inState integer) language plpgsql as $$
begin
   select wf_state into p_inState from dt_wf.routes where id = p_inIdRoute;
   if not found then
      raise exception 'Бизнес-процесс % не найден', p_inIdRoute;
   end if;
end $$;

-- Locks (p_inIsLocked 1) the process for the session's user or frees it (0); a process locked by another user stays
-- his.
create or replace function dt_wf.prLockBProcess(p_inIdRoute integer, p_inIsLocked integer) returns void language plpgsql as $$
begin
   if exists (select 1 from dt_wf.routes where id = p_inIdRoute and locked_by <> dt_wf.fnCurrentUser()) then
      raise exception 'Бизнес-процесс % заблокирован другим пользователем', p_inIdRoute;
   end if;
   update dt_wf.routes set locked_by = case when p_inIsLocked <> 0 then dt_wf.fnCurrentUser() end where id = p_inIdRoute;
end $$;

-- _LOCKED: 0 free, 1 locked by the session's user, 2 by another.
create or replace function dt_wf.prGetBPIsLocked(p_inIdRoute integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select case when r.locked_by is null then 0 when r.locked_by = dt_wf.fnCurrentUser() then 1 else 2 end as "_LOCKED",
             coalesce(u.name, '') as "_LOCKED_NAME"
      from dt_wf.routes r left join md_types.users u on u.id = r.locked_by where r.id = p_inIdRoute;
   return cr;
end $$;

create or replace function dt_wf.prSetAuditor(p_inIdRoute integer, p_inIdUser integer, p_biAdd smallint) returns void language plpgsql as $$
begin
   if p_biAdd <> 0 then
      insert into dt_wf.auditors (id_route, id_user) values (p_inIdRoute, p_inIdUser) on conflict do nothing;
   else
      delete from dt_wf.auditors where id_route = p_inIdRoute and id_user = p_inIdUser;
   end if;
end $$;

-- Attaches versions to the process: p_binDocs holds pairs of a version id and the folder (link) it came from (0 none),
-- four big-endian bytes each. A row per pair: _ERRCODE 0, or 1 when the version does not exist (it is not attached).
create or replace function dt_wf.prAddBPDocuments(p_inIdRoute integer, p_binDocs bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   insert into dt_wf.route_docs (id_route, id_version, id_link, id_user)
      select p_inIdRoute, d.id_doc, nullif(d.id_link, 0), dt_wf.fnCurrentUser()
      from dt_wf.fnDocPairs(p_binDocs) d where exists (select 1 from dt_objects.versions v where v.id = d.id_doc)
   on conflict (id_route, id_version) do update set id_link = excluded.id_link;
   open cr for
      select p_inIdRoute as "_BPROC_ID", d.id_doc as "_DOCUMENT_ID", d.id_link as "_LINK_ID", e.code as "_ERRCODE",
             case when e.code = 0 then '' else 'Объект не существует' end as "_ERRMSG"
      from dt_wf.fnDocPairs(p_binDocs) d
         cross join lateral (select (not exists (select 1 from dt_objects.versions v where v.id = d.id_doc))::integer as code) e
      order by d.ord;
   return cr;
end $$;

create or replace function dt_wf.prDelBPDocument(p_inIdRoute integer, p_inIdDoc integer) returns void language sql as $$
   delete from dt_wf.route_docs where id_route = p_inIdRoute and id_version = p_inIdDoc
$$;

-- The versions attached to a process, with their type, state, the folder they came from, the process's database and
-- their lock (objectinfo.sql).
create or replace function dt_wf.prGetAttachDocListIntoBP(p_inIdBProc integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.basename as "_BASENAME", v.id as "_PDM_OBJECT_ID", d.id_link as "_PDM_LINK_ID", v.type_name as "_PDM_TYPE",
             v.product as "_PDM_PRODUCT", v.version as "_PDM_VERSION", coalesce(v.state, '') as "_PDM_STATE",
             coalesce(t.is_document, 0)::integer as "_PDM_ISDOCUMENT", dt_objects.fnAccessLevel(v.id) as "_PDM_ACCESSLEVEL",
             dt_objects.fnLocked(dt_objects.fnLockId(v.id)) as "_PDM_LOCKED"
      from dt_wf.route_docs d
         join dt_wf.routes r on r.id = d.id_route
         join dt_objects.versions v on v.id = d.id_version
         left join md_types.types t on t.name = v.type_name
      where d.id_route = p_inIdBProc order by v.id;
   return cr;
end $$;

-- The objects of processes (p_binIds, four big-endian bytes each): its main object (_ATTACHED_TO 0), those attached to
-- it (1) and to its stages (2; p_inIdStage > 0: that stage's only), with the stage's task and actuated flag.
create or replace function dt_wf.prGetBPAttachedObjects(p_binIds bytea, p_inIdStage integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with objs as (
         select r.id as id_route, 0 as attached_to, null::integer as id_stage, r.pdm_id as id_version, null::integer as id_user
         from dt_wf.routes r where r.id in (select dt_wf.fnIdsOf(p_binIds)) and r.pdm_id is not null
         union all
         select d.id_route, 1, null, d.id_version, d.id_user from dt_wf.route_docs d where d.id_route in (select dt_wf.fnIdsOf(p_binIds))
         union all
         select s.id_route, 2, s.id, d.id_version, d.id_user from dt_wf.stage_docs d join dt_wf.stages s on s.id = d.id_stage
         where s.id_route in (select dt_wf.fnIdsOf(p_binIds)) and (p_inIdStage <= 0 or s.id = p_inIdStage))
      select o.id_route as "_ID_ROUTE", o.attached_to as "_ATTACHED_TO", o.id_stage as "_STAGE_ID", s.task as "_TASK",
             case when s.id is not null then s.actuated <> 0 end as "_ACTUATED", o.id_version as "_OBJECT_ID",
             st.id as "_OBJECT_STATE_ID", t.id as "_OBJECT_TYPE_ID", v.product as "_PRODUCT", v.version as "_VERSION",
             o.id_user as "_USER_ID", u.name as "_USER_NAME", u.fullname as "_USER_FULLNAME"
      from objs o
         left join dt_wf.stages s on s.id = o.id_stage
         left join dt_objects.versions v on v.id = o.id_version
         left join md_types.types t on t.name = v.type_name
         left join md_types.states st on st.name = v.state
         left join md_types.users u on u.id = o.id_user
      order by o.id_route, o.attached_to, o.id_stage, o.id_version;
   return cr;
end $$;

-- The attached versions (of the process and its stages) the session's user holds no access on (objectinfo.sql's
-- dt_objects.fnAccessLevel), or that are no longer in the database.
create or replace function dt_wf.prGetInvisibleAttachedObjToProcess(p_inIdRoute integer, out p_inCount integer) language sql stable as $$
   select count(*)::integer from (
      select d.id_version from dt_wf.route_docs d where d.id_route = p_inIdRoute
      union all
      select d.id_version from dt_wf.stage_docs d join dt_wf.stages s on s.id = d.id_stage where s.id_route = p_inIdRoute) a
   where not exists (select 1 from dt_objects.versions v where v.id = a.id_version) or dt_objects.fnAccessLevel(a.id_version) = 0
$$;

-- An empty value removes the variable.
create or replace function dt_wf.prSetVariable(p_inIdRoute integer, p_stName text, p_stValue text, p_biReadOnly smallint)
returns void language plpgsql as $$
begin
   if coalesce(p_stValue, '') = '' then
      delete from dt_wf.bproc_variables where id_route = p_inIdRoute and lower(name) = lower(p_stName);
   else
      update dt_wf.bproc_variables set value = p_stValue, read_only = p_biReadOnly <> 0
      where id_route = p_inIdRoute and lower(name) = lower(p_stName);
      if not found then
         insert into dt_wf.bproc_variables (id_route, name, value, read_only) values (p_inIdRoute, p_stName, p_stValue, p_biReadOnly <> 0);
      end if;
   end if;
end $$;

create or replace function dt_wf.prGetBPVariables(p_binIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id_route as "_ID_ROUTE", name as "_NAME", value as "_VALUE", read_only::integer as "_READONLY"
      from dt_wf.bproc_variables where id_route in (select dt_wf.fnIdsOf(p_binIds)) order by id_route, name;
   return cr;
end $$;

create or replace function dt_wf.prSetBPBlobVariable(p_inIdRoute integer, p_binValue bytea) returns void language sql as $$
   update dt_wf.routes set blob_value = p_binValue where id = p_inIdRoute
$$;

-- No row when the process has no blob.
create or replace function dt_wf.prGetBPBlobVariable(p_inIdRoute integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select blob_value as "_VALUE" from dt_wf.routes where id = p_inIdRoute and blob_value is not null;
   return cr;
end $$;

-- Sets (p_stValue not null) or removes the value of the attribute named p_stAttrName; with p_inCheckAccess 1 a process
-- locked by another user refuses.
create or replace function dt_wf.prSetBProcAttrValue(p_inIdRoute integer, p_stAttrName text, p_stValue text, p_inCheckAccess integer)
returns void language plpgsql as $$
declare
   v_attr integer;
begin
   select id into v_attr from dt_wf.bproc_attributes where lower(name) = lower(p_stAttrName);
   if v_attr is null then
      raise exception 'Атрибут "%" не найден', p_stAttrName;
   end if;
   if p_inCheckAccess <> 0 and exists (select 1 from dt_wf.routes where id = p_inIdRoute and locked_by <> dt_wf.fnCurrentUser()) then
      raise exception 'Бизнес-процесс % заблокирован другим пользователем', p_inIdRoute;
   end if;
   if p_stValue is null then
      delete from dt_wf.bproc_attr_values where id_route = p_inIdRoute and id_attr = v_attr;
   else
      insert into dt_wf.bproc_attr_values (id_route, id_attr, value) values (p_inIdRoute, v_attr, p_stValue)
      on conflict (id_route, id_attr) do update set value = excluded.value;
   end if;
end $$;

-- The attributes' values of processes (p_binIds) limited to the attributes p_binAttrIds (none: all).
create or replace function dt_wf.prGetBProcsAttrValues(p_binIds bytea, p_binAttrIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID_ATTR", v.id_route as "_ID_ROUTE", a.name as "_ATTRNAME", a.attr_type as "_ATTRTYPE", v.value as "_ATTRVALUE"
      from dt_wf.bproc_attr_values v join dt_wf.bproc_attributes a on a.id = v.id_attr
      where v.id_route in (select dt_wf.fnIdsOf(p_binIds))
        and (coalesce(length(p_binAttrIds), 0) = 0 or a.id in (select dt_wf.fnIdsOf(p_binAttrIds)))
      order by v.id_route, a.name;
   return cr;
end $$;

create or replace function dt_wf.prGetXMLOfBP(p_inIdRoute integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select coalesce(xml_image, '') as "_XML" from dt_wf.routes where id = p_inIdRoute;
   return cr;
end $$;

-- The working processes on an object: its main object or attached to it (p_stBaseName, when given, their database).
create or replace function dt_wf.prGetProcessListByObject(p_inIdPdm integer, p_stBaseName text, p_biShowWarnings smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select r.* from dt_wf.fnRouteRows(p_biShowWarnings <> 0) r join dt_wf.routes b on b.id = r."_ID_ROUTE"
      where r."_IS_TYPICAL" = 0 and (coalesce(p_stBaseName, '') = '' or b.basename = p_stBaseName)
        and (b.pdm_id = p_inIdPdm or exists (select 1 from dt_wf.route_docs d where d.id_route = b.id and d.id_version = p_inIdPdm))
      order by r."_ID_ROUTE";
   return cr;
end $$;

-- The ancestor of a process p_inLevel steps up its parents (0: the process itself; null when there is none).
create or replace function dt_wf.fnAncestor(p_inIdRoute integer, p_inLevel integer) returns integer language sql stable as $$
   with recursive up (id, lvl) as (
      select id, 0 from dt_wf.routes where id = p_inIdRoute
      union all
      select r.parent_id_route, u.lvl + 1 from up u join dt_wf.routes r on r.id = u.id where r.parent_id_route is not null and u.lvl < p_inLevel)
   select id from up where lvl = p_inLevel
$$;

create or replace function dt_wf.prGetParentCount(p_inIdRoute integer, out p_inCount integer) language sql stable as $$
   with recursive up (id, lvl) as (
      select parent_id_route, 1 from dt_wf.routes where id = p_inIdRoute and parent_id_route is not null
      union all
      select r.parent_id_route, u.lvl + 1 from up u join dt_wf.routes r on r.id = u.id where r.parent_id_route is not null)
   select coalesce(max(lvl), 0) from up
$$;

-- The value of a variable of the process's ancestor p_inLevel (0: of the process); null when there is none.
create or replace function dt_wf.prGetVariable(p_inIdRoute integer, p_inLevel integer, p_stName text, out p_stValue text) language sql stable as $$
   select v.value from dt_wf.bproc_variables v where v.id_route = dt_wf.fnAncestor(p_inIdRoute, p_inLevel) and lower(v.name) = lower(p_stName)
$$;

-- Sets a variable of the ancestor p_inLevel of the process; one the ancestor keeps read-only for its children refuses.
create or replace function dt_wf.prSetParentVar(p_inIdRoute integer, p_inLevel integer, p_stName text, p_stValue text) returns void language plpgsql as $$
declare
   v_anc integer := dt_wf.fnAncestor(p_inIdRoute, p_inLevel);
begin
   if v_anc is null then
      raise exception 'У бизнес-процесса % нет предка уровня %', p_inIdRoute, p_inLevel;
   end if;
   if exists (select 1 from dt_wf.bproc_variables where id_route = v_anc and lower(name) = lower(p_stName) and read_only) then
      raise exception 'Переменная "%" бизнес-процесса % только для чтения', p_stName, v_anc;
   end if;
   perform dt_wf.prSetVariable(v_anc, p_stName, p_stValue, 0::smallint);
end $$;
