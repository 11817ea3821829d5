-- Asynchronous tasks (server reports and background conversions) as the AT_ wrappers of
-- DbLoodsmanSession call them. Category: 1 server report, 2 background conversion.
-- State: 1 pending, 2 processing, 3 finalizing, 4 completed, 5 failed, 6 cancelled (Enums/AsyncTaskEnums).
create schema if not exists dt_asynctasks;

create table if not exists dt_asynctasks.async_tasks (
   id                    bigserial primary key,
   category              smallint  not null,
   info                  text,
   result                text,
   start_date_time       timestamp not null default localtimestamp,
   modified_date_time    timestamp not null default localtimestamp,
   finish_date_time      timestamp,
   error_code            text,
   error_message         text,
   external_service_id   text,
   external_service_type smallint,
   state                 smallint  not null default 1,
   user_id               integer   not null default 0,
   user_name             text,
   user_fullname         text,
   report_id             integer,
   report_export_format  smallint,
   report_file_name      text,
   report_file_size      bigint,
   report_file_content   bytea
);

-- The tasks of a category chosen by id, state and external service (-1, -1 and null select all);
-- without p_biForAllUsers only those of the session's user (dt_id.lv_current_uid).
create or replace function dt_asynctasks.select_tasks(p_category smallint, p_biIdTask bigint, p_inState integer,
   p_stExternalServiceId text, p_biForAllUsers smallint, p_dtStart timestamp, p_dtFinish timestamp)
returns setof dt_asynctasks.async_tasks language sql stable as $$
   select * from dt_asynctasks.async_tasks t
   where t.category = p_category
     and (p_biIdTask = -1 or t.id = p_biIdTask)
     and (p_inState = -1 or t.state = p_inState)
     and (p_stExternalServiceId is null or t.external_service_id = p_stExternalServiceId)
     and (p_dtStart is null or t.start_date_time >= p_dtStart)
     and (p_dtFinish is null or t.start_date_time <= p_dtFinish)
     and (p_biForAllUsers <> 0 or t.user_id = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)
   order by t.id
$$;

create or replace function dt_asynctasks.prGetServerReportAsyncTasks(p_biIdTask bigint, p_inState integer,
   p_stExternalServiceId text, p_biForAllUsers smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", info as "_INFO", result as "_RESULT", start_date_time as "_START_DATE_TIME",
             modified_date_time as "_MODIFIED_DATE_TIME", finish_date_time as "_FINISH_DATE_TIME",
             error_code as "_ERROR_CODE", error_message as "_ERROR_MESSAGE",
             external_service_id as "_EXTERNAL_SERVICE_ID", external_service_type as "_EXTERNAL_SERVICE_TYPE",
             state as "_STATE", report_id as "_REPORT_ID", report_export_format as "_REPORT_EXPORT_FORMAT",
             report_file_name as "_REPORT_FILE_NAME", user_id as "_USER_ID", user_name as "_USER_NAME",
             user_fullname as "_USER_FULLNAME"
      from dt_asynctasks.select_tasks(1::smallint, p_biIdTask, p_inState, p_stExternalServiceId, p_biForAllUsers, null, null);
   return cr;
end $$;

create or replace function dt_asynctasks.prGetBackgroundConversionAsyncTasks(p_biIdTask bigint, p_inState integer,
   p_stExternalServiceId text, p_dtStart timestamp, p_dtFinish timestamp, p_biForAllUsers smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", info as "_INFO", result as "_RESULT", start_date_time as "_START_DATE_TIME",
             modified_date_time as "_MODIFIED_DATE_TIME", finish_date_time as "_FINISH_DATE_TIME",
             error_code as "_ERROR_CODE", error_message as "_ERROR_MESSAGE",
             external_service_id as "_EXTERNAL_SERVICE_ID", external_service_type as "_EXTERNAL_SERVICE_TYPE",
             state as "_STATE", user_id as "_USER_ID", user_name as "_USER_NAME", user_fullname as "_USER_FULLNAME"
      from dt_asynctasks.select_tasks(2::smallint, p_biIdTask, p_inState, p_stExternalServiceId, p_biForAllUsers, p_dtStart, p_dtFinish);
   return cr;
end $$;

create or replace function dt_asynctasks.prMarkAsyncTaskAsFinalizing(p_biIdTask bigint, p_stResult text, p_dtModified timestamp)
returns void language sql as $$
   update dt_asynctasks.async_tasks set state = 3, result = p_stResult, modified_date_time = p_dtModified
   where id = p_biIdTask
$$;

create or replace function dt_asynctasks.prSaveServerReportAsyncTaskResult(p_biIdTask bigint, p_imContent bytea,
   p_biSize bigint, p_stFileName text, p_dtFinish timestamp)
returns void language sql as $$
   update dt_asynctasks.async_tasks
   set state = 4, report_file_content = p_imContent, report_file_size = p_biSize, report_file_name = p_stFileName,
       finish_date_time = p_dtFinish, modified_date_time = p_dtFinish
   where id = p_biIdTask
$$;

create or replace function dt_asynctasks.prFinishBackgroundConversionAsyncTask(p_biIdTask bigint, p_dtFinish timestamp)
returns void language sql as $$
   update dt_asynctasks.async_tasks set state = 4, finish_date_time = p_dtFinish, modified_date_time = p_dtFinish
   where id = p_biIdTask
$$;

create or replace function dt_asynctasks.prMarkAsyncTaskAsFailed(p_biIdTask bigint, p_stErrorCode text,
   p_stErrorMessage text, p_dtFinish timestamp)
returns void language sql as $$
   update dt_asynctasks.async_tasks
   set state = 5, error_code = p_stErrorCode, error_message = p_stErrorMessage,
       finish_date_time = p_dtFinish, modified_date_time = p_dtFinish
   where id = p_biIdTask
$$;

create or replace function dt_asynctasks.prDeleteAsyncTask(p_biIdTask bigint)
returns void language sql as $$
   delete from dt_asynctasks.async_tasks where id = p_biIdTask
$$;
