-- The files of object versions and the work projects (check-outs) of users (DbLoodsmanSession.Files.cs, for
-- MainSystem/FileSystem.cs and MainSystem/CheckOutSystem.cs). A version's file keeps its content here (the database
-- store). A project holds the versions a user took into it (each version in one project at a time) and the work copies
-- of their files: new content, a new name or path, a deletion; submitting the project writes them to the versions' files.
-- Booleans come as smallint (0 or 1); id lists as four big-endian bytes an id. The user is dt_id.lv_current_uid. The
-- versions and files are named by id without foreign keys, so that dt_objects can be emptied (truncate) on its own.
create schema if not exists dt_checkout;

-- A file's size and times are the columns objectinfo.sql adds; its content:
alter table dt_objects.files add column if not exists content bytea;

create table if not exists dt_checkout.projects (
   id          serial primary key,
   id_user     integer,
   description text,
   created     timestamp not null default localtimestamp
);

create table if not exists dt_checkout.objects (
   id_version integer primary key,
   id_project integer not null references dt_checkout.projects (id) on delete cascade,
   is_root    smallint not null default 0
);

-- name and path: the file as the version has it (id_file) or as it was added; new_name and new_path: renamed to.
create table if not exists dt_checkout.files (
   id           serial primary key,
   id_project   integer not null references dt_checkout.projects (id) on delete cascade,
   id_version   integer not null,
   id_file      integer,
   name         text not null,
   path         text not null,
   new_name     text,
   new_path     text,
   is_new       smallint not null default 0,
   is_deleted   smallint not null default 0,
   size         bigint not null default 0,
   crc          bigint,
   created      timestamp,
   modified     timestamp,
   modified_utc timestamp,
   content      bytea
);

create or replace function dt_checkout.ids(p_binIds bytea) returns integer[] language sql immutable as $$
   select coalesce(array_agg(i), '{}') from dt_wf.fnIdsOf(p_binIds) i
$$;

create or replace function dt_checkout.prCreateProject(p_stDescription text, out p_inIdProject integer) language sql as $$
   insert into dt_checkout.projects (id_user, description)
   values (nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, p_stDescription)
   returning id
$$;

create or replace function dt_checkout.prRenameProject(p_inIdProject integer, p_stDescription text) returns void language sql as $$
   update dt_checkout.projects set description = p_stDescription where id = p_inIdProject
$$;

-- p_inIdProject 0: the projects of the user p_stUserName (of the session's user when it is empty).
create or replace function dt_checkout.prGetProjects(p_inIdProject integer, p_stUserName text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select p.id as "_CHECKOUTNAME", coalesce(p.description, '') as "_DESCRIPTION", p.created as "_DATEOFCREATE"
               from dt_checkout.projects p
               where (p_inIdProject <> 0 and p.id = p_inIdProject)
                  or (p_inIdProject = 0 and p.id_user = case when coalesce(p_stUserName, '') = ''
                                                             then nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
                                                             else (select u.id from md_types.users u where u.name = p_stUserName) end)
               order by p.id;
   return cr;
end $$;

-- The version of that type, product and number; 0 for none.
create or replace function dt_checkout.prFindVersion(p_stType text, p_stProduct text, p_stVersion text, out p_inIdVersion integer)
language sql as $$
   select coalesce((select v.id from dt_objects.versions v
                    where v.type_name = p_stType and v.product = p_stProduct and v.version = p_stVersion), 0)
$$;

-- The version and the project that holds it (none: _ID_LOCK null) with the project's user.
create or replace function dt_checkout.prGetVersionLock(p_inIdVersion integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select v.type_name as "_TYPE", v.product as "_PRODUCT", v.version as "_VERSION", o.id_project as "_ID_LOCK",
                      coalesce(u.name, '') as "_USERNAME"
               from dt_objects.versions v
               left join dt_checkout.objects o on o.id_version = v.id
               left join dt_checkout.projects p on p.id = o.id_project
               left join md_types.users u on u.id = p.id_user
               where v.id = p_inIdVersion;
   return cr;
end $$;

create or replace function dt_checkout.prAddToProject(p_inIdProject integer, p_inIdVersion integer, p_biIsRoot smallint)
returns void language sql as $$
   insert into dt_checkout.objects (id_version, id_project, is_root) values (p_inIdVersion, p_inIdProject, p_biIsRoot)
   on conflict (id_version) do update set is_root = greatest(dt_checkout.objects.is_root, excluded.is_root)
$$;

-- p_inMode: 0 the versions of the project p_inIdProject, 1 those of the other users' projects, 2 all taken versions.
create or replace function dt_checkout.prGetLockedObjects(p_inIdProject integer, p_inMode integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select o.id_version as "_ID_VERSION"
               from dt_checkout.objects o join dt_checkout.projects p on p.id = o.id_project
               where case p_inMode
                        when 0 then o.id_project = p_inIdProject
                        when 1 then p.id_user is distinct from nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
                        else true end
               order by o.id_version;
   return cr;
end $$;

-- The given versions that the project holds and, with p_biThrough, the versions it holds below them by links.
create or replace function dt_checkout.prGetSavedObjects(p_inIdProject integer, p_binIds bytea, p_biThrough smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for with recursive below (id) as (
                  select unnest(dt_checkout.ids(p_binIds))
                  union
                  select l.child_id from dt_objects.links l join below b on b.id = l.parent_id where p_biThrough <> 0)
               select o.id_version as "_ID_VERSION" from dt_checkout.objects o
               where o.id_project = p_inIdProject and o.id_version in (select id from below)
               order by o.id_version;
   return cr;
end $$;

-- The work files of a project (of the given versions; all for none).
create or replace function dt_checkout.prGetProjectFiles(p_inIdProject integer, p_binIds bytea, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select f.id as "_ID", f.id_version as "_ID_VERSION", f.id_project as "_ID_PROJECT", f.name as "_NAME",
                      f.path as "_PATH", f.new_name as "_NEW_NAME", f.new_path as "_NEW_PATH", f.is_new as "_IS_NEW",
                      f.is_deleted as "_IS_DELETED",
                      (not exists (select 1 from dt_checkout.objects o
                                   where o.id_version = f.id_version and o.id_project = f.id_project))::integer as "_READONLY",
                      f.size as "_SIZE", f.crc as "_CRC", f.created as "_CREATED", f.modified as "_MODIFIED",
                      f.modified_utc as "_MODIFIED_UTC"
               from dt_checkout.files f
               where f.id_project = p_inIdProject
                 and (coalesce(length(p_binIds), 0) = 0 or f.id_version = any (dt_checkout.ids(p_binIds)))
               order by f.id;
   return cr;
end $$;

-- Writes the work files of the project (of the given versions; all for none) to the versions' files: a deleted one is
-- deleted, a renamed one renamed, a new content (of the files p_binFileIds) written. With p_biFinalize the versions
-- leave the project, and a project left without versions is closed. Answers the files written.
create or replace function dt_checkout.prSubmitProject(p_inIdProject integer, p_binIds bytea, p_binFileIds bytea,
   p_biFinalize smallint, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_versions integer[] := dt_checkout.ids(p_binIds);
   v_files integer[] := dt_checkout.ids(p_binFileIds);
   f dt_checkout.files;
   v_ids integer[] := '{}'; v_docs integer[] := '{}'; v_names text[] := '{}'; v_paths text[] := '{}';
begin
   for f in select * from dt_checkout.files w
            where w.id_project = p_inIdProject and (cardinality(v_versions) = 0 or w.id_version = any (v_versions))
              and (w.is_deleted <> 0 or w.new_name is not null or (w.is_new <> 0 and w.id = any (v_files)))
            order by w.id loop
      if f.is_deleted <> 0 then
         delete from dt_objects.files where id = f.id_file;
      elsif f.is_new <> 0 and f.id = any (v_files) then
         if f.id_file is null then
            insert into dt_objects.files (id_version, name, path, crc, size, created, modified, modified_utc, content)
            values (f.id_version, coalesce(f.new_name, f.name), coalesce(f.new_path, f.path), f.crc, f.size, f.created,
                    f.modified, f.modified_utc, f.content);
         else
            update dt_objects.files set name = coalesce(f.new_name, f.name), path = coalesce(f.new_path, f.path), crc = f.crc,
                   size = f.size, created = f.created, modified = f.modified, modified_utc = f.modified_utc, content = f.content
            where id = f.id_file;
         end if;
      else
         update dt_objects.files set name = f.new_name, path = f.new_path where id = f.id_file;
      end if;
      v_ids := v_ids || f.id; v_docs := v_docs || f.id_version;
      v_names := v_names || coalesce(f.new_name, f.name); v_paths := v_paths || coalesce(f.new_path, f.path);
   end loop;
   if p_biFinalize <> 0 then
      delete from dt_checkout.objects o
      where o.id_project = p_inIdProject and (cardinality(v_versions) = 0 or o.id_version = any (v_versions));
      delete from dt_checkout.projects p
      where p.id = p_inIdProject and not exists (select 1 from dt_checkout.objects o where o.id_project = p.id);
   end if;
   open cr for select * from unnest(v_ids, v_docs, v_names, v_paths) as t ("_ID", "_ID_VERSION", "_NAME", "_PATH");
   return cr;
end $$;

-- Drops the project's changes: its versions leave it, its work files are answered (and go with the project unless
-- p_biKeepContext keeps it).
create or replace function dt_checkout.prCancelProject(p_inIdProject integer, p_biKeepContext smallint, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_ids integer[]; v_docs integer[]; v_names text[]; v_paths text[];
begin
   select coalesce(array_agg(f.id order by f.id), '{}'), coalesce(array_agg(f.id_version order by f.id), '{}'),
          coalesce(array_agg(f.name order by f.id), '{}'), coalesce(array_agg(f.path order by f.id), '{}')
   into v_ids, v_docs, v_names, v_paths
   from dt_checkout.files f where f.id_project = p_inIdProject;
   delete from dt_checkout.objects where id_project = p_inIdProject;
   if p_biKeepContext = 0 then
      delete from dt_checkout.projects where id = p_inIdProject;
   end if;
   open cr for select * from unnest(v_ids, v_docs, v_names, v_paths) as t ("_ID", "_ID_VERSION", "_NAME", "_PATH");
   return cr;
end $$;

-- The version (with p_biThrough also the versions below it by links) leaves its project; answers their work files.
create or replace function dt_checkout.prResetVersion(p_inIdVersion integer, p_biThrough smallint, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_versions integer[];
   v_ids integer[]; v_docs integer[]; v_names text[]; v_paths text[];
begin
   with recursive below (id) as (
      select p_inIdVersion
      union
      select l.child_id from dt_objects.links l join below b on b.id = l.parent_id where p_biThrough <> 0)
   select array_agg(id) into v_versions from below;
   select coalesce(array_agg(f.id order by f.id), '{}'), coalesce(array_agg(f.id_version order by f.id), '{}'),
          coalesce(array_agg(f.name order by f.id), '{}'), coalesce(array_agg(f.path order by f.id), '{}')
   into v_ids, v_docs, v_names, v_paths
   from dt_checkout.files f
   where f.id_version = any (v_versions)
     and f.id_project = (select o.id_project from dt_checkout.objects o where o.id_version = f.id_version);
   delete from dt_checkout.objects where id_version = any (v_versions);
   open cr for select * from unnest(v_ids, v_docs, v_names, v_paths) as t ("_ID", "_ID_VERSION", "_NAME", "_PATH");
   return cr;
end $$;

create or replace function dt_checkout.prDeleteProjectFiles(p_binFileIds bytea) returns void language sql as $$
   delete from dt_checkout.files where id = any (dt_checkout.ids(p_binFileIds))
$$;

-- The file of a version under its name and path as the project p_inIdProject sees it (0: as the version has it):
-- the version's file (_ID_FILE) and the project's work copy (_ID_WORK), each null when there is none.
create or replace function dt_checkout.prFindFile(p_inIdProject integer, p_inIdVersion integer, p_stName text, p_stPath text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select w.id_file as "_ID_FILE", w.id as "_ID_WORK", w.name as "_NAME", w.path as "_PATH", w.is_new as "_IS_NEW",
                      w.is_deleted as "_IS_DELETED", w.size as "_SIZE", w.crc as "_CRC", w.created as "_CREATED",
                      w.modified as "_MODIFIED", w.modified_utc as "_MODIFIED_UTC"
               from dt_checkout.files w
               where w.id_project = p_inIdProject and w.id_version = p_inIdVersion and w.is_deleted = 0
                 and lower(coalesce(w.new_name, w.name)) = lower(p_stName) and lower(coalesce(w.new_path, w.path)) = lower(p_stPath)
               union all
               select f.id, null, f.name, f.path, 0, 0, f.size, f.crc, f.created, f.modified, f.modified_utc
               from dt_objects.files f
               where f.id_version = p_inIdVersion and lower(f.name) = lower(p_stName) and lower(coalesce(f.path, '')) = lower(p_stPath)
                 and not exists (select 1 from dt_checkout.files w where w.id_project = p_inIdProject and w.id_file = f.id)
               limit 1;
   return cr;
end $$;

-- The content of a work copy with new content (p_inIdWork), else of the version's file (p_inIdFile).
create or replace function dt_checkout.prGetFileContent(p_inIdWork integer, p_inIdFile integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select w.content from dt_checkout.files w where w.id = p_inIdWork and w.is_new <> 0
               union all
               select f.content from dt_objects.files f
               where f.id = p_inIdFile and not exists (select 1 from dt_checkout.files w where w.id = p_inIdWork and w.is_new <> 0);
   return cr;
end $$;

-- A work copy in the project of the version's file p_inIdFile (0: a file the version does not have yet) under the
-- name and path given; answers its id.
create or replace function dt_checkout.prAddWorkFile(p_inIdProject integer, p_inIdVersion integer, p_inIdFile integer,
   p_stName text, p_stPath text, out p_inId integer) language sql as $$
   insert into dt_checkout.files (id_project, id_version, id_file, name, path, size, crc, created, modified, modified_utc)
   select p_inIdProject, p_inIdVersion, f.id, f.name, coalesce(f.path, ''), f.size, f.crc, f.created, f.modified, f.modified_utc
   from dt_objects.files f where f.id = p_inIdFile
   union all
   select p_inIdProject, p_inIdVersion, null, p_stName, p_stPath, 0, null, null, null, null where coalesce(p_inIdFile, 0) = 0
   returning id
$$;

create or replace function dt_checkout.prSetWorkFileContent(p_inId integer, p_binContent bytea, p_inSize bigint, p_inCrc bigint,
   p_dtCreated timestamp, p_dtModified timestamp, p_dtModifiedUtc timestamp) returns void language sql as $$
   update dt_checkout.files set content = p_binContent, size = p_inSize, crc = p_inCrc, created = p_dtCreated,
          modified = p_dtModified, modified_utc = p_dtModifiedUtc, is_new = 1, is_deleted = 0
   where id = p_inId
$$;

create or replace function dt_checkout.prRenameWorkFile(p_inId integer, p_stNewName text, p_stNewPath text) returns void language sql as $$
   update dt_checkout.files set new_name = p_stNewName, new_path = p_stNewPath where id = p_inId
$$;

-- A work copy of a version's file is marked deleted; one of a file the version does not have goes.
create or replace function dt_checkout.prDeleteWorkFile(p_inId integer) returns void language sql as $$
   delete from dt_checkout.files where id = p_inId and id_file is null;
   update dt_checkout.files set is_deleted = 1, content = null where id = p_inId
$$;

-- The versions' files of that name and path, with the project (and its user) that holds a work copy of one.
create or replace function dt_checkout.prCheckFileName(p_stName text, p_stPath text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select f.id as "_ID_FILE", f.id_version as "_ID_DOCUMENT", v.type_name as "_TYPE", v.product as "_PRODUCT",
                      v.version as "_VERSION", f.name as "_OLD_NAME", coalesce(f.path, '') as "_OLD_LOCALNAME",
                      f.size::integer as "_OLD_SIZE", coalesce(f.crc, 0) as "_OLD_CRC",
                      coalesce(w.new_name, f.name) as "_NEW_NAME", coalesce(w.new_path, f.path, '') as "_NEW_LOCALNAME",
                      coalesce(f.created, 'epoch') as "_DATEOFCREATE", coalesce(f.modified_utc, 'epoch') as "_MODIFIED_UTC",
                      w.id_project as "_ID_LOCK", null::integer as "_DONE", u.name as "_USERNAME", u.fullname as "_FULLNAME"
               from dt_objects.files f
               join dt_objects.versions v on v.id = f.id_version
               left join dt_checkout.files w on w.id_file = f.id
               left join dt_checkout.projects p on p.id = w.id_project
               left join md_types.users u on u.id = p.id_user
               where lower(f.name) = lower(p_stName) and lower(coalesce(f.path, '')) = lower(coalesce(p_stPath, ''))
               order by f.id;
   return cr;
end $$;

-- The projects of a user whose description holds the filter (UserReplacementSystem.GetCheckOutsOfUser).
create or replace function dt_checkout.prGetCheckOutsOfUser(p_stUserName text, p_stFilter text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select p.id as "_ID", coalesce(p.description, '') as "_NAME"
               from dt_checkout.projects p join md_types.users u on u.id = p.id_user
               where u.name = p_stUserName and (coalesce(p_stFilter, '') = '' or p.description ilike '%' || p_stFilter || '%')
               order by p.id;
   return cr;
end $$;

-- The versions a project holds, with their type and state (UserReplacementSystem.GetCheckOutLockedObjects).
create or replace function dt_checkout.prGetCheckOutLockedObjects(p_inIdProject integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select v.id as "_ID", v.product as "_PRODUCT", v.version as "_VERSION", coalesce(t.id, 0) as "_TYPE_ID",
                      coalesce(s.id, 0) as "_STATE_ID", 0 as "_IS_DELETED"
               from dt_checkout.objects o
               join dt_objects.versions v on v.id = o.id_version
               left join md_types.types t on t.name = v.type_name
               left join md_types.states s on s.name = v.state
               where o.id_project = p_inIdProject
               order by v.id;
   return cr;
end $$;

-- The document that a file of that extension makes below a version (FileSystem.RegistrationOfFile): the document type of the
-- integrators' use case for the extension whose parent type is the version's type or the nearest of its ancestors
-- (md_integration.use_cases, extensions separated by ';' or ','), with the link type allowed from the version's type to it
-- (md_types.type_links, the ancestors' count; empty when none is). No row when no use case fits.
create or replace function dt_checkout.prGetFileDocumentRule(p_inIdVersion integer, p_stExtension text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select d.name as "_DOC_TYPE",
             coalesce((select lt.name from md_types.type_links tl join md_types.link_types lt on lt.id = tl.id_link_type
                       where tl.id_parent_type in (select x.id from md_types.type_ancestors(t.id) x)
                         and tl.id_child_type in (select x.id from md_types.type_ancestors(d.id) x)
                       order by tl.id limit 1), '') as "_LINK_TYPE"
      from dt_objects.versions v
      join md_types.types t on t.name = v.type_name
      join md_types.type_ancestors(t.id) a on true
      join md_integration.use_cases u on u.id_parent = a.id
      join md_types.types d on d.id = u.id_document
      where v.id = p_inIdVersion
        and lower(ltrim(p_stExtension, '.')) = any (select lower(ltrim(trim(e), '.')) from regexp_split_to_table(coalesce(u.extension, ''), '[;,]') e)
      order by a.depth, u.id
      limit 1;
   return cr;
end $$;
