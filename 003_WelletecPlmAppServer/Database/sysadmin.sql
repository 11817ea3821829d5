-- The database administrator's (DbLoodsmanSession.DbAdmin.cs, for MainSystem/DbAdministratorSystem.cs): the journal
-- of operations that PROC_WriteLog writes and OpenJournal2 reads, and the clean-up of broken links of the database's
-- file store (a version's file whose content, dt_objects.files.content of project_files.sql, is missing). The user is
-- dt_id.lv_current_uid.
create schema if not exists dt_journal;

create table if not exists dt_journal.journal (
   id        serial primary key,
   logged    timestamp not null default localtimestamp,
   id_user   integer,
   op_code   smallint not null,
   object    text,
   id_version integer,
   comments  text
);

create or replace function dt_journal.prwritelog(sobject text, comments text, op_code smallint, obj_id integer)
returns void language sql as $$
   insert into dt_journal.journal (id_user, op_code, object, id_version, comments)
   values (nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, prwritelog.op_code, prwritelog.sobject,
           prwritelog.obj_id, prwritelog.comments)
$$;

-- The entries between the dates (null: open), whose object matches the mask ('*' any text, '?' one character; empty:
-- any), of the users named (comma-separated; empty: all) and of the operation codes listed (comma-separated; empty:
-- all). An entry of PROC_WriteLog names no changed entity, values, outcome (_DONE) or operation group.
create or replace function dt_journal.prOpenJournal2(p_dtStart timestamp, p_dtEnd timestamp, p_stObjectMask text,
   p_stUsers text, p_stOperations text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select j.logged as "_DATE", coalesce(u.name, '') as "_USER", '' as "_DONE", j.op_code::integer as "_OPERATION_CODE",
                      0 as "_GROUP", coalesce(j.object, '') as "_OBJECT", coalesce(j.comments, '') as "_COMMENT",
                      '' as "_CHANGED_ENTITY", '' as "_OLD_VALUE", '' as "_OLD_UNIT", '' as "_NEW_VALUE", '' as "_NEW_UNIT"
               from dt_journal.journal j left join md_types.users u on u.id = j.id_user
               where (p_dtStart is null or j.logged >= p_dtStart) and (p_dtEnd is null or j.logged <= p_dtEnd)
                 and (coalesce(p_stObjectMask, '') = ''
                      or coalesce(j.object, '') ilike replace(replace(replace(replace(p_stObjectMask, '\', '\\'), '%', '\%'), '*', '%'), '?', '_'))
                 and (coalesce(p_stUsers, '') = ''
                      or lower(u.name) in (select lower(trim(s)) from unnest(string_to_array(p_stUsers, ',')) s))
                 and (coalesce(p_stOperations, '') = ''
                      or j.op_code::text in (select trim(s) from unnest(string_to_array(p_stOperations, ',')) s))
               order by j.logged, j.id;
   return cr;
end $$;

-- A version's file whose content is missing from the store is a broken link and goes. Answers 0 when it went, 1 when
-- there is no such file, 2 when its content is there (the link is not broken).
create or replace function dt_objects.prCleanupBrokenLink(p_inIdFile integer, out p_inResult integer) language plpgsql as $$
begin
   if not exists (select 1 from dt_objects.files f where f.id = p_inIdFile) then
      p_inResult := 1;
   elsif exists (select 1 from dt_objects.files f where f.id = p_inIdFile and f.content is not null) then
      p_inResult := 2;
   else
      delete from dt_objects.files where id = p_inIdFile;
      p_inResult := 0;
   end if;
end $$;
