-- The secondary views of documents (versions) and their annotations (MainSystem/SecondaryViewSystem.cs: the wrappers
-- PROC_GetAltView* and PROC_DropAltView of DbLoodsmanSession.cs, ALTV_* of DbLoodsmanSession.SecondaryViews.cs). Each
-- save of a document's view is a revision (numbered in the document); a user's annotation of a revision is a row whose
-- parent is that revision. Contents are kept here. A user may lock a document's view while he annotates it. A link has
-- one view of its own; a business object's presentation of a code is its version's latest view of that file type. The
-- user is dt_id.lv_current_uid; id lists come as four big-endian bytes an id. The versions are named by id without
-- foreign keys, as in project_files.sql.
create schema if not exists dt_altviews;

create table if not exists dt_altviews.views (
   id             serial primary key,
   id_version     integer not null,
   id_parent      integer references dt_altviews.views (id) on delete cascade,
   number         text not null,
   name           text not null,
   id_user        integer,
   date_of_create timestamp not null default localtimestamp,
   state          text,
   size           bigint not null default 0,
   crc            bigint,
   created        timestamp,
   modified       timestamp,
   modified_utc   timestamp,
   content        bytea
);

create table if not exists dt_altviews.locks (
   id_version integer primary key,
   id_user    integer
);

create or replace function dt_altviews.fnUser() returns integer language sql stable as $$
   select nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
$$;

-- A new revision of the document's view (p_inIdParent 0), or the user's annotation of the revision p_inIdParent (of
-- its view when it is an annotation), written anew when he has one; answers its id.
create or replace function dt_altviews.prSaveView(p_inIdDocument integer, p_inIdParent integer, p_stName text, p_binContent bytea,
   p_inSize bigint, p_inCrc bigint, p_dtCreated timestamp, p_dtModified timestamp, p_dtModifiedUtc timestamp, out p_inId integer)
language plpgsql as $$
declare
   v_parent integer;
begin
   if coalesce(p_inIdParent, 0) = 0 then
      insert into dt_altviews.views (id_version, number, name, id_user, state, size, crc, created, modified, modified_utc, content)
      select p_inIdDocument, (select count(*) + 1 from dt_altviews.views w where w.id_version = p_inIdDocument and w.id_parent is null)::text,
             p_stName, dt_altviews.fnUser(), (select v.state from dt_objects.versions v where v.id = p_inIdDocument),
             p_inSize, p_inCrc, p_dtCreated, p_dtModified, p_dtModifiedUtc, p_binContent
      returning id into p_inId;
      return;
   end if;
   select coalesce(w.id_parent, w.id) into v_parent from dt_altviews.views w where w.id = p_inIdParent;
   if v_parent is null then
      raise exception 'Ревизия вторичного вида % не существует.', p_inIdParent;
   end if;
   update dt_altviews.views set name = p_stName, content = p_binContent, size = p_inSize, crc = p_inCrc, created = p_dtCreated,
          modified = p_dtModified, modified_utc = p_dtModifiedUtc, date_of_create = localtimestamp
   where id_parent = v_parent and id_user is not distinct from dt_altviews.fnUser()
   returning id into p_inId;
   if p_inId is null then
      insert into dt_altviews.views (id_version, id_parent, number, name, id_user, state, size, crc, created, modified, modified_utc, content)
      select w.id_version, w.id, w.number, p_stName, dt_altviews.fnUser(), w.state, p_inSize, p_inCrc, p_dtCreated, p_dtModified,
             p_dtModifiedUtc, p_binContent
      from dt_altviews.views w where w.id = v_parent
      returning id into p_inId;
   end if;
end $$;

-- The document's latest view revision; 0 for none.
create or replace function dt_altviews.prGetRootView(p_inIdDocument integer, out p_inId integer) language sql as $$
   select coalesce((select max(w.id) from dt_altviews.views w where w.id_version = p_inIdDocument and w.id_parent is null), 0)
$$;

-- The views of a document and their annotations (_PARENT_ID: the annotated revision), with the users who annotated each.
create or replace function dt_altviews.prgetaltviewtree(p_obj_id integer, p_lock_id integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select w.id as "_ID", w.id_parent as "_PARENT_ID", w.number as "_NUMBER", coalesce(w.id_user, 0) as "_USER_ID",
                      coalesce(u.name, '') as "_USERNAME", w.date_of_create as "_DATEOFCREATE", coalesce(w.state, '') as "_STATE",
                      coalesce((select string_agg(au.name, ', ' order by a.id) from dt_altviews.views a
                                join md_types.users au on au.id = a.id_user
                                where a.id_parent = w.id or a.id = w.id and w.id_parent is not null), '') as "_USERS_ANNOTATED_BY",
                      lower(substring(w.name from '\.([^.]*)$')) as "_EXT"
               from dt_altviews.views w left join md_types.users u on u.id = w.id_user
               where w.id_version = p_obj_id
               order by w.id;
   return cr;
end $$;

create or replace function dt_altviews.prGetAltViewInfoById(p_altview_id integer, p_lock_id integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select w.id as "_ID", w.id_version as "_ID_VERSION", w.name as "_NAME", w.size as "_SIZE", w.crc as "_CRC",
                      w.created as "_CREATED", w.modified as "_MODIFIED", w.modified_utc as "_MODIFIED_UTC"
               from dt_altviews.views w where w.id = p_altview_id;
   return cr;
end $$;

create or replace function dt_altviews.prGetAltViewContentById(p_altview_id integer, p_lock_id integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select w.content as "_CONTENT" from dt_altviews.views w where w.id = p_altview_id;
   return cr;
end $$;

-- Deletes the revision of the document (a view with its annotations); answers the rows deleted.
create or replace function dt_altviews.prdelaltview(obj_id integer, lock_id integer, altview_id integer, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_ids integer[];
begin
   with deleted as (delete from dt_altviews.views w where w.id = altview_id and w.id_version = obj_id returning w.id)
   select coalesce(array_agg(id), '{}') into v_ids from deleted;
   open cr for select unnest(v_ids) as "_ID";
   return cr;
end $$;

-- The latest view revision of each of the documents that have one.
create or replace function dt_altviews.prGetInfoAboutViews(p_binIds bytea, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select w.id as "_REVISION_ID", w.id_version as "_DOC_ID", lower(substring(w.name from '\.([^.]*)$')) as "_EXT"
               from dt_altviews.views w
               where w.id = (select max(r.id) from dt_altviews.views r where r.id_version = w.id_version and r.id_parent is null)
                 and w.id_version = any (dt_checkout.ids(p_binIds))
               order by w.id_version;
   return cr;
end $$;

-- Locks the document's view for the user (p_biLock 1; refused while another user holds it) or frees his lock (0).
create or replace function dt_altviews.prSetViewLock(p_inIdDocument integer, p_biLock smallint) returns void language plpgsql as $$
declare
   v_user text;
begin
   if p_biLock = 0 then
      delete from dt_altviews.locks where id_version = p_inIdDocument and id_user is not distinct from dt_altviews.fnUser();
      return;
   end if;
   select coalesce(u.name, l.id_user::text) into v_user
   from dt_altviews.locks l left join md_types.users u on u.id = l.id_user
   where l.id_version = p_inIdDocument and l.id_user is distinct from dt_altviews.fnUser();
   if found then
      raise exception 'Вторичный вид документа % редактирует пользователь %.', p_inIdDocument, v_user;
   end if;
   insert into dt_altviews.locks (id_version, id_user) values (p_inIdDocument, dt_altviews.fnUser()) on conflict (id_version) do nothing;
end $$;

-- The secondary view of a link (one a link, written anew on each save; the contents kept here, as a document's).
create table if not exists dt_altviews.link_views (
   id           serial primary key,
   id_link      integer not null unique,
   name         text not null,
   size         bigint not null default 0,
   crc          bigint,
   created      timestamp,
   modified     timestamp,
   modified_utc timestamp,
   content      bytea
);

-- The link's view written anew; answers its id, 0 when there is no such link.
create or replace function dt_altviews.prSaveLinkView(p_inIdLink integer, p_stName text, p_binContent bytea, p_inSize bigint,
   p_inCrc bigint, p_dtCreated timestamp, p_dtModified timestamp, p_dtModifiedUtc timestamp, out p_inId integer)
language plpgsql as $$
begin
   p_inId := 0;
   if exists (select 1 from dt_objects.links l where l.id = p_inIdLink) then
      insert into dt_altviews.link_views (id_link, name, size, crc, created, modified, modified_utc, content)
      values (p_inIdLink, p_stName, p_inSize, p_inCrc, p_dtCreated, p_dtModified, p_dtModifiedUtc, p_binContent)
      on conflict (id_link) do update set name = excluded.name, size = excluded.size, crc = excluded.crc, created = excluded.created,
         modified = excluded.modified, modified_utc = excluded.modified_utc, content = excluded.content
      returning id into p_inId;
   end if;
end $$;

-- The view of the link p_inIdLink, or (p_inIdLink 0) the link view p_inId.
create or replace function dt_altviews.prGetLinkView(p_inIdLink integer, p_inId integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select w.id as "_ID", w.id_link as "_ID_LINK", w.name as "_NAME", w.size as "_SIZE", w.crc as "_CRC",
                      w.created as "_CREATED", w.modified as "_MODIFIED", w.modified_utc as "_MODIFIED_UTC"
               from dt_altviews.link_views w
               where case when coalesce(p_inIdLink, 0) <> 0 then w.id_link = p_inIdLink else w.id = p_inId end;
   return cr;
end $$;

create or replace function dt_altviews.prGetLinkAltViewContentById(p_inId integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select w.content as "_CONTENT" from dt_altviews.link_views w where w.id = p_inId;
   return cr;
end $$;

-- A business object's presentation of a code: the latest view revision of the version whose file type (extension) is the
-- code, in any case; 0 for none.
create or replace function dt_altviews.prGetBoPresentation(p_inIdVersion integer, p_stCode text, out p_inId integer) language sql as $$
   select coalesce((select max(w.id) from dt_altviews.views w
                    where w.id_version = p_inIdVersion and w.id_parent is null
                      and lower(substring(w.name from '\.([^.]*)$')) = lower(ltrim(p_stCode, '.'))), 0)
$$;
