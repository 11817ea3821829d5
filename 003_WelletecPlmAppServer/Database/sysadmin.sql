-- The database administrator's (DbLoodsmanSession.DbAdmin.cs, for MainSystem/DbAdministratorSystem.cs): the journal
-- of operations that PROC_WriteLog writes and OpenJournal2 reads, and the database's file store: the clean-up of broken
-- links (a version's file whose content, dt_objects.files.content of project_files.sql, is missing), its contents with their
-- recorded size and checksum, its junk and its backups. The user is dt_id.lv_current_uid.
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

-- The contents of the database's file store, each named on the store by its id: the versions' files (content type 0) and
-- the secondary views of documents (1, secondaryviews.sql). A view whose document no longer exists is junk (no object
-- names it).
create or replace view dt_objects.store_contents as
   select 0 as content_type, f.id, f.name, f.size, f.crc, f.content, false as is_junk from dt_objects.files f
   union all
   select 1, w.id, w.name, w.size, w.crc, w.content, not exists (select 1 from dt_objects.versions v where v.id = w.id_version)
   from dt_altviews.views w;

-- The store's contents (p_inType: one content type, -1 all; p_inId: one content, 0 all).
create or replace function dt_objects.prGetStoreContents(p_inType integer, p_inId integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select c.content_type as "_CONTENT_TYPE", c.id as "_ID", coalesce(c.name, '') as "_NAME", c.size as "_SIZE", c.crc as "_CRC",
                      c.content as "_CONTENT", c.is_junk::integer as "_IS_JUNK"
               from dt_objects.store_contents c
               where (p_inType = -1 or c.content_type = p_inType) and (p_inId = 0 or c.id = p_inId)
               order by c.content_type, c.id;
   return cr;
end $$;

-- The size and checksum recorded for a content.
create or replace function dt_objects.prSetStoreContentMetadata(p_inType integer, p_inId integer, p_inSize bigint, p_inCrc bigint)
returns void language plpgsql as $$
begin
   if p_inType = 0 then
      update dt_objects.files set size = p_inSize, crc = p_inCrc where id = p_inId;
   else
      update dt_altviews.views set size = p_inSize, crc = p_inCrc where id = p_inId;
   end if;
end $$;

-- A junk content (a view whose document no longer exists) goes. Answers 0 when it went, 1 when there is no such content,
-- 2 when an object names it (it is not junk).
create or replace function dt_objects.prDeleteJunkContent(p_inType integer, p_inId integer, out p_inResult integer) language plpgsql as $$
declare
   v_junk boolean := (select c.is_junk from dt_objects.store_contents c where c.content_type = p_inType and c.id = p_inId);
begin
   p_inResult := case when v_junk is null then 1 when v_junk then 0 else 2 end;
   if v_junk then
      delete from dt_altviews.views where id = p_inId;
   end if;
end $$;

-- The backups of the store: a copy of its contents (of the names the filter's masks match, '*' and '?', separated by ';' or
-- ','; empty: all) taken when the backup is made. status: BackupStatus (0 in progress, 1 completed, 2 failed).
create table if not exists dt_objects.store_backups (
   id       uuid primary key,
   created  timestamp not null default localtimestamp,
   filter   text,
   status   smallint not null default 0,
   progress double precision not null default 0
);

create table if not exists dt_objects.store_backup_contents (
   id_backup    uuid not null references dt_objects.store_backups (id) on delete cascade,
   content_type smallint not null,
   id           integer not null,
   name         text,
   size         bigint,
   crc          bigint,
   content      bytea,
   primary key (id_backup, content_type, id)
);

create or replace function dt_objects.prCreateStoreBackup(p_uidBackup uuid, p_stFilter text) returns void language plpgsql as $$
begin
   insert into dt_objects.store_backups (id, filter) values (p_uidBackup, p_stFilter);
   insert into dt_objects.store_backup_contents (id_backup, content_type, id, name, size, crc, content)
   select p_uidBackup, c.content_type, c.id, c.name, c.size, c.crc, c.content
   from dt_objects.store_contents c
   where coalesce(trim(p_stFilter), '') = ''
      or exists (select 1 from regexp_split_to_table(p_stFilter, '[;,]') m
                 where trim(m) <> '' and lower(coalesce(c.name, ''))
                       like lower(replace(replace(replace(replace(trim(m), '\', '\\'), '%', '\%'), '*', '%'), '?', '_')));
   update dt_objects.store_backups set status = 1, progress = 100 where id = p_uidBackup;
end $$;

create or replace function dt_objects.prGetStoreBackup(p_uidBackup uuid, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select b.status::integer as "_STATUS", b.progress as "_PROGRESS" from dt_objects.store_backups b where b.id = p_uidBackup;
   return cr;
end $$;
