-- The business processes (routes) of BPSystem (DbLoodsmanSession.BPSystem.cs) over the dt_wf tables of notifications.sql.
-- The session's user is dt_id.lv_current_uid. Functions that read tables of files sorting after this one are plpgsql
-- (their bodies are bound when called).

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

-- A process with its owner, who locked it, and the object version it is about.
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
             t.is_document::integer as "_PDM_ISDOCUMENT"
      from dt_wf.routes r
         left join md_types.users u on u.id = r.id_owner
         left join md_types.users l on l.id = r.locked_by
         left join dt_objects.versions v on v.id = r.pdm_id
         left join md_types.types t on t.name = v.type_name
      where r.id = p_inIdBProc;
   return cr;
end $$;
