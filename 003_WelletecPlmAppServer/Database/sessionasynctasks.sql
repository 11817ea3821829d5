-- The async tasks a client session starts and steers (ServerAutomation/InternalAsyncTasksSystem, the AT_ wrappers of
-- DbLoodsmanSession.AsyncTasks.Session.cs), on asynctasks.sql's dt_asynctasks.async_tasks: a new task is pending (1)
-- and belongs to the session's user (dt_id.lv_current_uid; his name and full name from md_types.users).
create or replace function dt_asynctasks.prCreateAsyncTask(p_inCategory smallint, p_stInfo text, p_inReportId integer,
   p_inReportExportFormat smallint, p_dtStart timestamp, out p_biIdTask bigint) language plpgsql as $$
declare
   v_uid integer := nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
begin
   insert into dt_asynctasks.async_tasks (category, info, start_date_time, modified_date_time, state, user_id, user_name,
                                          user_fullname, report_id, report_export_format)
   select p_inCategory, p_stInfo, p_dtStart, p_dtStart, 1, coalesce(v_uid, 0), u.name, u.fullname, p_inReportId, p_inReportExportFormat
   from (select 1) one left join md_types.users u on u.id = v_uid
   returning id into p_biIdTask;
end $$;

create or replace function dt_asynctasks.prMarkAsyncTaskAsProcessing(p_biIdTask bigint, p_stExternalServiceId text,
   p_inExternalServiceType smallint, p_dtModified timestamp)
returns void language sql as $$
   update dt_asynctasks.async_tasks
   set state = 2, external_service_id = p_stExternalServiceId, external_service_type = p_inExternalServiceType,
       modified_date_time = p_dtModified
   where id = p_biIdTask
$$;

create or replace function dt_asynctasks.prMarkAsyncTaskAsCancelled(p_biIdTask bigint, p_dtFinish timestamp)
returns void language sql as $$
   update dt_asynctasks.async_tasks set state = 6, finish_date_time = p_dtFinish, modified_date_time = p_dtFinish
   where id = p_biIdTask
$$;

create or replace function dt_asynctasks.prGetServerReportAsyncTaskResult(p_biIdTask bigint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select t.report_file_content as "_REPORT_FILE_CONTENT" from dt_asynctasks.async_tasks t
               where t.id = p_biIdTask and t.category = 1;
   return cr;
end $$;
