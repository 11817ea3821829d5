-- The report systems' own calls on the catalogue of reports.sql: folders and reports (ConfigServer's
-- UpdateReportEx2 and the rest), report templates, the parameters of a report in their order, the
-- favourite mark, the reports using a template, and running a report. A report's _OBJECT_TYPE is its
-- item type (0 folder, 1 SQL, 2 Fast, 3 server report): the contract's report type (0, 1, 2) plus one.
create table if not exists md_reports.report_params (
   id            serial primary key,
   id_report     integer not null,
   position      integer not null,
   name          text not null,
   hint          text,
   type_param    integer not null default 0,
   default_value text,
   min_value     text,
   max_value     text,
   type_controls integer not null default 0,
   value_list    text
);

create or replace function md_reports.prNewFolder(p_name text, p_idParent integer, out p_result integer) language sql as $$
   insert into md_reports.reports (id_parent, object_type, name) values (coalesce(p_idParent, 0), 0, p_name) returning id
$$;

create or replace function md_reports.prRenameFolder(p_id integer, p_name text) returns void language sql as $$
   update md_reports.reports set name = p_name where id = p_id and object_type = 0
$$;

create or replace function md_reports.prDeleteFolder(p_id integer) returns void language sql as $$
   delete from md_reports.reports where id = p_id and object_type = 0
$$;

-- p_id -1 adds the report. Its template is the one of the archive GUID, else the one of that name and
-- file, else a new one; a report without a template name has none.
create or replace function md_reports.prUpdateReportEx2(p_id integer, p_folderId integer, p_name text, p_description text,
   p_objectType integer, p_reportType integer, p_procName text, p_templName text, p_templFile text, p_templPath text,
   p_templType text, p_templDescription text, p_scriptGuid text, p_archiveGuid text, out p_result integer)
language plpgsql as $$
declare
   v_template integer;
begin
   if p_archiveGuid is not null then
      select id into v_template from md_reports.report_templates where archive_guid = p_archiveGuid::uuid order by id limit 1;
   elsif p_templName is not null then
      select id into v_template from md_reports.report_templates
      where name = p_templName and file_name is not distinct from p_templFile order by id limit 1;
   end if;
   if v_template is null and p_templName is not null then
      insert into md_reports.report_templates (name, description, file_name, file_path, type, archive_guid)
      values (p_templName, p_templDescription, p_templFile, p_templPath, p_templType, p_archiveGuid::uuid)
      returning id into v_template;
   end if;
   if p_id = -1 then
      insert into md_reports.reports (id_parent, object_type, used, name, hint, proc_name, file_name, script_guid, id_template)
      values (p_folderId, p_reportType + 1, p_objectType, p_name, p_description, p_procName, p_templFile, p_scriptGuid::uuid, v_template)
      returning id into p_result;
   else
      update md_reports.reports
      set id_parent = p_folderId, object_type = p_reportType + 1, used = p_objectType, name = p_name, hint = p_description,
          proc_name = p_procName, file_name = p_templFile, script_guid = p_scriptGuid::uuid, id_template = v_template
      where id = p_id and object_type <> 0;
      p_result := p_id;
   end if;
end $$;

create or replace function md_reports.prDeleteReport(p_id integer) returns void language sql as $$
   delete from md_reports.report_params where id_report = p_id;
   delete from md_reports.reports where id = p_id and object_type <> 0
$$;

create or replace function md_reports.prSetFavReport(p_id integer, p_isFavorite smallint) returns void language sql as $$
   update md_reports.reports set is_favorite = p_isFavorite where id = p_id and object_type <> 0
$$;

create or replace function md_reports.prCreateReportTemplate(p_name text, p_type text, p_fileName text, p_filePath text,
   p_archiveGuid text, p_description text, out p_result integer) language sql as $$
   insert into md_reports.report_templates (name, type, file_name, file_path, archive_guid, description)
   values (p_name, p_type, p_fileName, p_filePath, p_archiveGuid::uuid, p_description) returning id
$$;

create or replace function md_reports.prUpdateReportTemplate(p_id integer, p_name text, p_type text, p_fileName text,
   p_filePath text, p_archiveGuid text, p_description text) returns void language sql as $$
   update md_reports.report_templates
   set name = p_name, type = p_type, file_name = p_fileName, file_path = p_filePath, archive_guid = p_archiveGuid::uuid,
       description = p_description
   where id = p_id
$$;

create or replace function md_reports.prDeleteReportTemplate(p_id integer) returns void language sql as $$
   delete from md_reports.report_templates where id = p_id
$$;

-- Mode 1: the reports using the template.
create or replace function md_reports.prGetInfoAboutTemplate(p_idTemplate integer, p_mode integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   if p_mode <> 1 then
      raise exception 'Режим % не поддерживается', p_mode;
   end if;
   open cr for select id as "_ID_REPORT" from md_reports.reports where id_template = p_idTemplate order by id;
   return cr;
end $$;

create or replace function md_reports.prGetParameterList(p_idReport integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID_PARAM", name as "_PARAM_NAME", hint as "_PARAM_HINT", type_param as "_TYPE_PARAM",
             default_value as "_DEFAULT_VALUE", min_value as "_MIN_VALUE", max_value as "_MAX_VALUE",
             type_controls as "_TYPE_CONTROLS", value_list as "_VALUE_LIST"
      from md_reports.report_params where id_report = p_idReport
      order by position, id;
   return cr;
end $$;

-- A new parameter goes last.
create or replace function md_reports.prCreateParameter(p_idReport integer, p_name text, p_hint text, p_type integer,
   p_defaultValue text, p_minValue text, p_maxValue text, p_typeControls integer, p_valueList text, out p_result integer)
language sql as $$
   insert into md_reports.report_params (id_report, position, name, hint, type_param, default_value, min_value, max_value,
      type_controls, value_list)
   values (p_idReport, (select coalesce(max(position), 0) + 1 from md_reports.report_params where id_report = p_idReport),
      p_name, p_hint, p_type, p_defaultValue, p_minValue, p_maxValue, p_typeControls, p_valueList)
   returning id
$$;

create or replace function md_reports.prSetParameter(p_idReport integer, p_id integer, p_name text, p_hint text, p_type integer,
   p_defaultValue text, p_minValue text, p_maxValue text, p_typeControls integer, p_valueList text) returns void language sql as $$
   update md_reports.report_params
   set name = p_name, hint = p_hint, type_param = p_type, default_value = p_defaultValue, min_value = p_minValue,
       max_value = p_maxValue, type_controls = p_typeControls, value_list = p_valueList
   where id_report = p_idReport and id = p_id
$$;

create or replace function md_reports.prDeleteParameter(p_idReport integer, p_id integer) returns void language sql as $$
   delete from md_reports.report_params where id_report = p_idReport and id = p_id
$$;

-- Puts the parameter at the position (from 1); the others keep their order around it.
create or replace function md_reports.prSetParameterRange(p_idReport integer, p_id integer, p_position integer)
returns void language sql as $$
   with others as (
      select id, row_number() over (order by position, id) as n
      from md_reports.report_params where id_report = p_idReport and id <> p_id
   )
   update md_reports.report_params p
   set position = case when p.id = p_id then p_position when o.n < p_position then o.n else o.n + 1 end
   from md_reports.report_params q left join others o on o.id = q.id
   where p.id = q.id and q.id_report = p_idReport
$$;

-- The report by its id or its full name (the names of its folders and its own, joined by "."). Its
-- procedure takes the object ids ("id1;id2;...") and the parameters as text and returns the rows.
create or replace function md_reports.prGetReport(p_reportName text, p_objectList text, p_params text, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_proc text;
begin
   with recursive path as (
      select r.id, r.object_type, r.proc_name, r.name::text as full_name from md_reports.reports r where r.id_parent = 0
      union all
      select c.id, c.object_type, c.proc_name, p.full_name || '.' || c.name from md_reports.reports c join path p on c.id_parent = p.id
   )
   select proc_name into v_proc from path
   where object_type <> 0 and (full_name = p_reportName or (p_reportName ~ '^\d+$' and id = p_reportName::integer))
   order by id limit 1;
   if v_proc is null then
      raise exception 'Отчёт "%" не найден', p_reportName;
   end if;
   open cr for execute format('select * from %s($1, $2)', v_proc::regproc) using p_objectList, p_params;
   return cr;
end $$;
