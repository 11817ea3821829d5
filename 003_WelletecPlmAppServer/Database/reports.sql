-- The report catalogue as CVI_GetReportsAndFolders and CVI_GetReportTemplatesInfo read it: a tree of
-- folders (object type 0) and reports (1); a report may name a template.
create schema if not exists md_reports;

create table if not exists md_reports.report_templates (
   id          serial primary key,
   name        text not null,
   description text,
   file_name   text,
   file_path   text,
   type        text,
   archive_guid uuid
);

create table if not exists md_reports.reports (
   id          serial primary key,
   id_parent   integer not null default 0,
   object_type smallint not null,
   used        integer not null default 0,
   name        text not null,
   hint        text,
   proc_name   text,
   file_name   text,
   is_favorite smallint not null default 0,
   script_guid uuid,
   id_template integer references md_reports.report_templates (id)
);

-- p_inIdObject: the folder whose subtree is read; -1 for the whole catalogue.
create or replace function md_reports.prGetReportsAndFolders(p_inIdObject integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive tree as (
         select r.* from md_reports.reports r where p_inIdObject = -1 or r.id = p_inIdObject
         union
         select c.* from md_reports.reports c join tree p on c.id_parent = p.id
      )
      select t.id as "_ID", t.id_parent as "_ID_PARENT", t.object_type as "_OBJECT_TYPE", t.used as "_USED",
             t.name as "_OBJECT_NAME", t.hint as "_OBJECT_HINT", t.proc_name as "_PROC_NAME",
             coalesce(t.file_name, rt.file_name) as "_FILE_NAME", t.is_favorite as "_IS_FAVORITE",
             rt.name as "_TEMPLATE_NAME", rt.description as "_TEMPLATE_DESCRIPTION", rt.type as "_TEMPLATE_TYPE",
             t.script_guid as "_SCRIPT_GUID", rt.archive_guid as "_ARCHIVE_GUID"
      from tree t left join md_reports.report_templates rt on rt.id = t.id_template
      order by t.id;
   return cr;
end $$;

-- p_inIdReportTemplate: one template; -1 for all.
create or replace function md_reports.prGetReportTemplatesInfo(p_inIdReportTemplate integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_REPORT_TEMPLATE_ID", name as "_REPORT_TEMPLATE_NAME", file_name as "_FILE_NAME",
             file_path as "_FILE_PATH", type as "_REPORT_TEMPLATE_TYPE", archive_guid as "_ARCHIVE_GUID",
             description as "_DESCRIPTION"
      from md_reports.report_templates
      where p_inIdReportTemplate = -1 or id = p_inIdReportTemplate
      order by id;
   return cr;
end $$;
