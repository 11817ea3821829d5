-- What MainSystem/EditObjectSystem writes besides objectwrite.sql (DbLoodsmanSession.EditObjectEntries.cs): the entries
-- of links (each an occurrence of the link's child in its parent, with its CAD key and placement, its representation key
-- and quantities, and its own attribute values), the order of links, the display values of binary attribute values, the
-- project mark of objects, the change of an object's type, the references of attribute values to catalogue objects and
-- the absolute entries of versions (a path of link entries from the version down) with their borrows (an entry of a
-- version that borrows the content of an entry of another). Writing takes read and write access on the version (for a
-- link or an entry: on its parent), as objectwrite.sql's fnWriteCheck answers. A batch takes its rows as a JSON array and
-- answers one row each (_INDEX) with the code and text of the error of a row that failed (_ERRCODE null: written); C#
-- sends the code of a row it refused itself (601 a wrong placement, 602 a long representation key). Error codes: 22 no
-- rights, 26 no such type, 41 no such version, 45 no such link or entry, 52 exists, 360 minimum above maximum, 361 no such
-- attribute (or the value to display is not binary), 8000 a wrong argument, 400728 a wrong entry path.
create schema if not exists dt_linkEntries;

alter table dt_objects.links add column if not exists link_order integer;
alter table dt_objects.versions add column if not exists is_project smallint; -- IsProject: 0 unmarked, 1 marked, null as its type

create table if not exists dt_linkEntries.link_entries (
   id                    serial primary key,
   id_link               integer not null references dt_objects.links (id) on delete cascade,
   guid                  uuid not null unique default gen_random_uuid(),
   family_key            uuid not null default gen_random_uuid(),
   cad_key               text,
   cad_placement         text,
   bo_representation_key text,
   min_quantity          double precision not null default 1,
   max_quantity          double precision not null default 1
);

create table if not exists dt_linkEntries.entry_values (
   id_linkentry integer not null references dt_linkEntries.link_entries (id) on delete cascade,
   id_attr      integer not null references md_types.attributes (id) on delete cascade,
   value        text,
   unit         text,
   primary key (id_linkentry, id_attr)
);

-- An absolute entry of a version: path holds the link entries from the version down; id_source the entry it borrows.
create table if not exists dt_linkEntries.abs_entries (
   id            serial primary key,
   id_version    integer not null references dt_objects.versions (id) on delete cascade,
   guid          uuid not null default gen_random_uuid(),
   absfamily_key uuid not null default gen_random_uuid(),
   borrow_key    uuid not null default gen_random_uuid(),
   source        uuid,
   borrow_mark   smallint,
   path          integer[] not null,
   id_source     integer references dt_linkEntries.abs_entries (id) on delete cascade
);

-- The catalogue object an attribute value of a version (kind 0) or a link (1) was taken from, by its binding rule.
create table if not exists dt_objects.attr_bo (
   kind            smallint not null,
   id              integer not null,
   id_attr         integer not null,
   id_binding_rule integer not null default 0,
   location        text,
   primary key (kind, id, id_attr)
);

-- The entry with its link and the link's parent version; null when there is none.
create or replace function dt_linkEntries.fnEntry(p_inIdLinkEntry integer, out id integer, out id_link integer, out id_parent integer,
   out id_child integer, out cad_placement text) language sql stable as $$
   select e.id, e.id_link, l.parent_id, l.child_id, e.cad_placement
   from dt_linkEntries.link_entries e join dt_objects.links l on l.id = e.id_link where e.id = p_inIdLinkEntry
$$;

-- The path (comma-separated entry ids) as an array when each entry lies below the one before it, the first below the
-- version; null otherwise.
create or replace function dt_linkEntries.fnPath(p_inIdVersion integer, p_stPath text) returns integer[] language plpgsql stable as $$
declare
   v_ids integer[]; v_parent integer := p_inIdVersion; e record;
begin
   v_ids := array(select trim(x)::integer from unnest(string_to_array(p_stPath, ',')) with ordinality u(x, n) where trim(x) <> '' order by n);
   if coalesce(array_length(v_ids, 1), 0) = 0 then
      return null;
   end if;
   for i in 1 .. array_length(v_ids, 1) loop
      select * into e from dt_linkEntries.fnEntry(v_ids[i]);
      if e.id is null or e.id_parent <> v_parent then
         return null;
      end if;
      v_parent := e.id_child;
   end loop;
   return v_ids;
end $$;

-- AddLinkEntry, AddLinkEntries2: rows {link, cad_key, placement, min, max, guid, family_key, bo_key, code, msg}.
create or replace function dt_linkEntries.prAddLinkEntries(p_jsRows text, cr refcursor) returns refcursor language plpgsql as $$
declare
   r record; v_parent integer; v_id integer; v_guid uuid; v_key uuid; v_code integer; v_msg text; v_out jsonb := '[]';
begin
   for r in select x.*, e.n - 1 as idx from jsonb_array_elements(p_jsRows::jsonb) with ordinality e(v, n),
            jsonb_to_record(e.v) x(link integer, cad_key text, placement text, min float8, max float8, guid uuid, family_key uuid,
                                   bo_key text, code integer, msg text) loop
      v_id := null; v_guid := null; v_key := null; v_code := coalesce(r.code, 0); v_msg := r.msg;
      v_parent := (select l.parent_id from dt_objects.links l where l.id = r.link);
      if v_code <> 0 then
         null;
      elsif v_parent is null then
         v_code := 45; v_msg := format('Связь c идентификатором %s не существует.', r.link);
      else
         select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(v_parent, 2) w;
      end if;
      if v_code = 0 and coalesce(r.min, 1) > coalesce(r.max, 1) then
         v_code := 360; v_msg := 'Некорректное значение количества связи: минимальное значение не может быть больше максимального.';
      elsif v_code = 0 and exists (select 1 from dt_linkEntries.link_entries e where e.guid = r.guid) then
         v_code := 52; v_msg := format('Вход связи [%s] уже существует.', r.guid);
      elsif v_code = 0 then
         insert into dt_linkEntries.link_entries (id_link, guid, family_key, cad_key, cad_placement, bo_representation_key, min_quantity, max_quantity)
         values (r.link, coalesce(r.guid, gen_random_uuid()), coalesce(r.family_key, gen_random_uuid()), r.cad_key, r.placement, r.bo_key,
                 coalesce(r.min, 1), coalesce(r.max, 1))
         returning id, guid, family_key into v_id, v_guid, v_key;
      end if;
      v_out := v_out || jsonb_build_object('i', r.idx, 'link', r.link, 'id', v_id, 'code', nullif(v_code, 0), 'msg', v_msg, 'guid', v_guid, 'key', v_key);
   end loop;
   open cr for select x.i as "_INDEX", x.link as "_ID_LINK", x.id as "_ID_LINKENTRY", x.code as "_ERRCODE", x.msg as "_ERRMSG",
                      x.guid as "_LINKENTRY_GUID", x.guid as "_GUID", x.key as "_FAMILY_KEY"
               from jsonb_to_recordset(v_out) x(i integer, link integer, id integer, code integer, msg text, guid uuid, key uuid)
               order by x.i;
   return cr;
end $$;

-- The entry a row names may be written: 45 when there is none, else the write check of its link's parent.
create or replace function dt_linkEntries.fnEntryWriteCheck(p_inIdLinkEntry integer, out p_inCode integer, out p_stMsg text)
language plpgsql stable as $$
declare
   v_parent integer := (select e.id_parent from dt_linkEntries.fnEntry(p_inIdLinkEntry) e);
begin
   if v_parent is null then
      p_inCode := 45; p_stMsg := format('Вход связи c идентификатором %s не существует.', p_inIdLinkEntry);
   else
      select w.p_inCode, w.p_stMsg into p_inCode, p_stMsg from dt_objects.fnWriteCheck(v_parent, 2) w;
   end if;
end $$;

-- UpdateLinkEntry, UpdateLinkEntries2: rows {entry, min, max, placement, upd_placement, bo_key, upd_bo_key, cad_key, upd_cad_key,
-- code, msg}; the quantities always, the others when their upd_ flag is set.
create or replace function dt_linkEntries.prUpdateLinkEntries(p_jsRows text, cr refcursor) returns refcursor language plpgsql as $$
declare
   r record; v_code integer; v_msg text; v_out jsonb := '[]';
begin
   for r in select x.*, e.n - 1 as idx from jsonb_array_elements(p_jsRows::jsonb) with ordinality e(v, n),
            jsonb_to_record(e.v) x(entry integer, min float8, max float8, placement text, upd_placement boolean, bo_key text,
                                   upd_bo_key boolean, cad_key text, upd_cad_key boolean, code integer, msg text) loop
      v_code := coalesce(r.code, 0); v_msg := r.msg;
      if v_code = 0 then
         select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_linkEntries.fnEntryWriteCheck(r.entry) w;
      end if;
      if v_code = 0 and r.min > r.max then
         v_code := 360; v_msg := 'Некорректное значение количества связи: минимальное значение не может быть больше максимального.';
      elsif v_code = 0 then
         update dt_linkEntries.link_entries e set min_quantity = r.min, max_quantity = r.max,
            cad_placement = case when r.upd_placement then r.placement else e.cad_placement end,
            bo_representation_key = case when r.upd_bo_key then r.bo_key else e.bo_representation_key end,
            cad_key = case when r.upd_cad_key then r.cad_key else e.cad_key end
         where e.id = r.entry;
      end if;
      v_out := v_out || jsonb_build_object('i', r.idx, 'id', r.entry, 'code', nullif(v_code, 0), 'msg', v_msg);
   end loop;
   open cr for select x.i as "_INDEX", x.id as "_ID_LINKENTRY", x.code as "_ERRCODE", x.msg as "_ERRMSG"
               from jsonb_to_recordset(v_out) x(i integer, id integer, code integer, msg text) order by x.i;
   return cr;
end $$;

-- DeleteLinkEntries (a comma-separated id list): the entries with their values and the absolute entries passing through
-- them; the rows of those not deleted.
create or replace function dt_linkEntries.prDeleteLinkEntries(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_id integer; v_code integer; v_msg text; v_out jsonb := '[]';
begin
   for v_id in select trim(x)::integer from unnest(string_to_array(p_stIds, ',')) x where trim(x) <> '' loop
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_linkEntries.fnEntryWriteCheck(v_id) w;
      if v_code = 0 then
         delete from dt_linkEntries.abs_entries a where v_id = any (a.path);
         delete from dt_linkEntries.link_entries e where e.id = v_id;
      else
         v_out := v_out || jsonb_build_object('id', v_id, 'code', v_code, 'msg', v_msg);
      end if;
   end loop;
   open cr for select x.id as "_ID_LINKENTRY", x.code as "_ERROR_CODE", x.msg as "_ERROR_MESSAGE"
               from jsonb_to_recordset(v_out) x(id integer, code integer, msg text);
   return cr;
end $$;

-- SetLinkEntryAttributeValues2 (rows {entry, name, value, unit}) and DeleteLinkEntryAttributeValues2 (p_biDelete: rows {entry, name}).
create or replace function dt_linkEntries.prSetLinkEntryAttributeValues(p_jsRows text, p_biDelete smallint, cr refcursor)
returns refcursor language plpgsql as $$
declare
   r record; v_attr integer; v_code integer; v_msg text; v_out jsonb := '[]';
begin
   for r in select x.*, e.n - 1 as idx from jsonb_array_elements(p_jsRows::jsonb) with ordinality e(v, n),
            jsonb_to_record(e.v) x(entry integer, name text, value text, unit text) loop
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_linkEntries.fnEntryWriteCheck(r.entry) w;
      v_attr := (select a.id from md_types.attributes a where a.name = r.name);
      if v_code = 0 and v_attr is null then
         v_code := 361; v_msg := format('Атрибут [%s] не найден.', r.name);
      elsif v_code = 0 and p_biDelete <> 0 then
         delete from dt_linkEntries.entry_values v where v.id_linkentry = r.entry and v.id_attr = v_attr;
      elsif v_code = 0 then
         insert into dt_linkEntries.entry_values (id_linkentry, id_attr, value, unit) values (r.entry, v_attr, r.value, nullif(r.unit, ''))
         on conflict (id_linkentry, id_attr) do update set value = excluded.value, unit = excluded.unit;
      end if;
      v_out := v_out || jsonb_build_object('i', r.idx, 'id', r.entry, 'name', r.name, 'code', nullif(v_code, 0), 'msg', v_msg);
   end loop;
   open cr for select x.i as "_INDEX", x.id as "_ID_LINKENTRY", x.name as "_ATTR_NAME", x.code as "_ERRCODE", x.msg as "_ERRMSG"
               from jsonb_to_recordset(v_out) x(i integer, id integer, name text, code integer, msg text) order by x.i;
   return cr;
end $$;

-- GetLinksEntries: the entries of the links (a comma-separated id list) whose parent the session's user sees.
create or replace function dt_linkEntries.prGetLinksEntries(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select e.id_link as "_ID_LINK", e.id as "_ID_LINKENTRY", 0 as "_KIND", e.guid as "_GUID", e.family_key as "_FAMILY_KEY",
                      e.cad_key as "_CAD_KEY", e.cad_placement as "_CAD_PLACEMENT", e.min_quantity as "_MIN_QUANTITY",
                      e.max_quantity as "_MAX_QUANTITY", e.bo_representation_key as "_BO_REPRESENTATION_KEY"
               from dt_linkEntries.link_entries e join dt_objects.links l on l.id = e.id_link
               where e.id_link in (select trim(x)::integer from unnest(string_to_array(p_stIds, ',')) x where trim(x) <> '')
                 and dt_objects.fnAccessLevel(l.parent_id) > 0
               order by e.id_link, e.id;
   return cr;
end $$;

-- GetLinkEntriesAttributes: the attribute values of the entries (a comma-separated id list) whose parent the user sees.
create or replace function dt_linkEntries.prGetLinkEntriesAttributes(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select v.id_linkentry as "_ID_LINKENTRY", a.id as "_ID", a.name as "_NAME", a.attr_type as "_ATTRTYPE",
                      v.value as "_VALUE", v.unit as "_ID_UNIT", a.is_system as "_SYSTEM"
               from dt_linkEntries.entry_values v
               join md_types.attributes a on a.id = v.id_attr
               join dt_linkEntries.link_entries e on e.id = v.id_linkentry
               join dt_objects.links l on l.id = e.id_link
               where v.id_linkentry in (select trim(x)::integer from unnest(string_to_array(p_stIds, ',')) x where trim(x) <> '')
                 and dt_objects.fnAccessLevel(l.parent_id) > 0
               order by v.id_linkentry, a.name;
   return cr;
end $$;

-- SetLinkOrder: the place of a link among the links of its parent.
create or replace function dt_links.prSetLinkOrder(p_inIdLink integer, p_inOrder integer, p_inIdLock integer) returns void language plpgsql as $$
declare
   v_parent integer := (select l.parent_id from dt_objects.links l where l.id = p_inIdLink); v_code integer; v_msg text;
begin
   if v_parent is null then
      raise exception using errcode = 'PE045', message = format('Связь c идентификатором %s не существует.', p_inIdLink);
   end if;
   select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(v_parent, 2) w;
   if v_code <> 0 then
      raise exception using errcode = 'PE022', message = v_msg;
   end if;
   update dt_objects.links l set link_order = p_inOrder where l.id = p_inIdLink;
end $$;

-- The placement of an entry (CalculateLinkEntryPlacement, ChangeAbsEntriesBorrows), with the write check when asked.
create or replace function dt_linkEntries.prUpdateLinkEntryPlacement(p_inIdLinkEntry integer, p_stCADPlacement text, p_biCheckRights smallint,
   p_inIdLock integer) returns void language plpgsql as $$
declare
   v_code integer; v_msg text;
begin
   select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_linkEntries.fnEntryWriteCheck(p_inIdLinkEntry) w;
   if v_code = 45 or (p_biCheckRights <> 0 and v_code <> 0) then
      raise exception using errcode = 'PE000', message = v_msg;
   end if;
   update dt_linkEntries.link_entries e set cad_placement = p_stCADPlacement where e.id = p_inIdLinkEntry;
end $$;

-- The placements of the source (0) and target (1) paths of tmpLinkEntriesPathOnCalcPlacement; every entry must exist.
create or replace function dt_linkEntries.prCheckLinkEntriesPathOnCalcPlacement(p_inIdLock integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   if exists (select 1 from tmpLinkEntriesPathOnCalcPlacement t
              where not exists (select 1 from dt_linkEntries.link_entries e where e.id = t.inIdLinkEntry)) then
      raise exception using errcode = 'PE728', message = 'Путь абсолютного вхождения задан неверно.';
   end if;
   open cr for select t.inPathType as "_PATH_TYPE", t.inOrder as "_ORDER", t.inIdLinkEntry as "_ID_LINKENTRY",
                      coalesce(e.cad_placement, '') as "_CAD_PLACEMENT"
               from tmpLinkEntriesPathOnCalcPlacement t join dt_linkEntries.link_entries e on e.id = t.inIdLinkEntry
               order by t.inPathType, t.inOrder;
   return cr;
end $$;

-- The placements of the entries of tmpAbsEntryPath, in their order.
create or replace function dt_linkEntries.prGetLinkEntriesPlacement(p_inIdLock integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select e.id as "_ID_LINKENTRY", coalesce(e.cad_placement, '') as "_CAD_PLACEMENT", t.inOrder as "_ORDER"
               from tmpAbsEntryPath t join dt_linkEntries.link_entries e on e.id = t.inIdLinkEntry order by t.inOrder;
   return cr;
end $$;

-- An absolute entry of the version along the path (an array of entry ids), borrowing the entry p_inIdSource (0: none); an
-- entry of the same path and source is reused. Its id.
create or replace function dt_linkEntries.fnAbsEntry(p_inIdVersion integer, p_path integer[], p_inIdSource integer) returns integer
language plpgsql as $$
declare
   v_id integer := (select a.id from dt_linkEntries.abs_entries a where a.id_version = p_inIdVersion and a.path = p_path
                    and a.id_source is not distinct from nullif(p_inIdSource, 0));
begin
   if v_id is null then
      insert into dt_linkEntries.abs_entries (id_version, path, id_source, source)
      values (p_inIdVersion, p_path, nullif(p_inIdSource, 0), (select s.absfamily_key from dt_linkEntries.abs_entries s where s.id = p_inIdSource))
      returning id into v_id;
   end if;
   return v_id;
end $$;

-- CreateAbsEntryBorrow: the entry of the source version along its path (comma-separated entry ids) and the entry of the
-- target version along its path that borrows it. One row: _ID_ABSENTRY_SOURCE, _ID_ABSENTRY_TARGET, _ERRCODE, _ERRMSG.
create or replace function dt_linkEntries.prCreateAbsEntryBorrow(p_inIdSourceVersion integer, p_stSourcePath text, p_inIdTargetVersion integer,
   p_stTargetPath text, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_source integer[] := dt_linkEntries.fnPath(p_inIdSourceVersion, p_stSourcePath);
   v_target integer[] := dt_linkEntries.fnPath(p_inIdTargetVersion, p_stTargetPath);
   v_code integer; v_msg text; v_src integer; v_tgt integer;
begin
   select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(p_inIdTargetVersion, 2) w;
   if v_code = 0 and dt_objects.fnAccessLevel(p_inIdSourceVersion) = 0 then
      v_code := 41; v_msg := format('Объект c идентификатором %s не существует.', p_inIdSourceVersion);
   elsif v_code = 0 and (v_source is null or v_target is null) then
      v_code := 400728; v_msg := 'Путь абсолютного вхождения задан неверно: каждый вход должен лежать под предыдущим, первый — под версией.';
   elsif v_code = 0 then
      v_src := dt_linkEntries.fnAbsEntry(p_inIdSourceVersion, v_source, 0);
      v_tgt := dt_linkEntries.fnAbsEntry(p_inIdTargetVersion, v_target, v_src);
   end if;
   open cr for select v_src as "_ID_ABSENTRY_SOURCE", v_tgt as "_ID_ABSENTRY_TARGET", v_code as "_ERRCODE", v_msg as "_ERRMSG";
   return cr;
end $$;

-- The version below the link of an entry (the parent of a borrow made under it).
create or replace function dt_linkEntries.prGetParentByLinkEntryForBorrowed(p_inIdLinkEntry integer, out p_inIdVersion integer)
language sql stable as $$ select coalesce((select e.id_child from dt_linkEntries.fnEntry(p_inIdLinkEntry) e), 0) $$;

-- The version below the links of the entries of tmpids (the borrowed one); 0 when they name none or several.
create or replace function dt_linkEntries.prGetVersionByLinkEntriesForBorrowed(out p_inIdVersion integer) language plpgsql as $$
begin
   select case when count(distinct l.child_id) = 1 then min(l.child_id) else 0 end into p_inIdVersion
   from tmpids t join dt_linkEntries.link_entries e on e.id = t.id join dt_objects.links l on l.id = e.id_link;
end $$;

-- The link of the type from the parent (given, else the version below the target entry, else the root) to the version:
-- found or made. Its id and whether it is new.
create or replace function dt_linkEntries.fnStructuralLink(p_inIdRoot integer, p_inIdLinkEntryTarget integer, p_stLinkType text,
   p_inIdVersion integer, p_inIdParent integer, out id integer, out is_new boolean) language plpgsql as $$
declare
   v_parent integer; v_type integer := (select t.id from md_types.link_types t where t.name = p_stLinkType); v_code integer; v_msg text;
begin
   v_parent := case when coalesce(p_inIdParent, 0) > 0 then p_inIdParent
                    when coalesce(p_inIdLinkEntryTarget, 0) > 0 then (select e.id_child from dt_linkEntries.fnEntry(p_inIdLinkEntryTarget) e)
                    else p_inIdRoot end;
   select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(coalesce(v_parent, 0), 2) w;
   if v_code <> 0 then
      raise exception using errcode = 'PE000', message = v_msg;
   elsif v_type is null then
      raise exception using errcode = 'PE000', message = format('Тип связи [%s] отсутствует в конфигурации.', p_stLinkType);
   elsif dt_objects.fnAccessLevel(p_inIdVersion) = 0 then
      raise exception using errcode = 'PE000', message = format('Объект c идентификатором %s не существует.', p_inIdVersion);
   end if;
   id := (select l.id from dt_objects.links l where l.parent_id = v_parent and l.child_id = p_inIdVersion and l.id_link_type = v_type
          order by l.id limit 1);
   is_new := id is null;
   if is_new then
      insert into dt_objects.links (parent_id, child_id, id_link_type) values (v_parent, p_inIdVersion, v_type) returning links.id into id;
   end if;
end $$;

-- CreateAbsEntriesBorrows: the structural link and, below it, a copy of each last source entry of tmpLastLinkEntries.
create or replace function dt_linkEntries.prCreateStructuralLinkWithLinkEntries(p_inIdVersionRootTarget integer, p_inIdLinkEntryTarget integer,
   p_stLinkTypeNameTarget text, p_inIdVersion integer, p_inIdParent integer, p_inIdLock integer, cr refcursor) returns refcursor
language plpgsql as $$
declare
   k record; t record;
begin
   select * into k from dt_linkEntries.fnStructuralLink(p_inIdVersionRootTarget, p_inIdLinkEntryTarget, p_stLinkTypeNameTarget, p_inIdVersion, p_inIdParent);
   for t in select * from tmpLastLinkEntries loop
      with n as (insert into dt_linkEntries.link_entries (id_link, cad_key, cad_placement, bo_representation_key, min_quantity, max_quantity)
                 select k.id, e.cad_key, e.cad_placement, e.bo_representation_key, e.min_quantity, e.max_quantity
                 from dt_linkEntries.link_entries e where e.id = t.inIdLinkEntrySource returning link_entries.id)
      update tmpLastLinkEntries x set inIdLinkEntryTarget = n.id from n where x.inPathNumber = t.inPathNumber;
   end loop;
   open cr for select x.inPathNumber as "_PATH_NUMBER", x.inIdLinkEntrySource as "_ID_LINKENTRY_SOURCE", k.id as "_ID_LINK_TARGET",
                      x.inIdLinkEntryTarget as "_ID_LINKENTRY_TARGET", k.is_new as "_IS_NEW_LINK"
               from tmpLastLinkEntries x where x.inIdLinkEntryTarget is not null order by x.inPathNumber;
   return cr;
end $$;

-- ChangeAbsEntriesBorrows: the structural link with its entries made anew from tmpLastLinkEntriesWithParams (one a row).
create or replace function dt_linkEntries.prReCreateStructuralLinkWithLinkEntries(p_inIdVersionRootTarget integer, p_inIdLinkTarget integer,
   p_stLinkTypeNameTarget text, p_inIdVersionBorrowed integer, p_inIdParent integer, p_inIdLock integer, cr refcursor) returns refcursor
language plpgsql as $$
declare
   k record; v_rows jsonb := '[]'; t record; v_entry integer;
begin
   select * into k from dt_linkEntries.fnStructuralLink(p_inIdVersionRootTarget, p_inIdLinkTarget, p_stLinkTypeNameTarget, p_inIdVersionBorrowed, p_inIdParent);
   delete from dt_linkEntries.link_entries e where e.id_link = k.id;
   for t in select * from tmpLastLinkEntriesWithParams order by inPathNumber loop
      insert into dt_linkEntries.link_entries (id_link, cad_key, bo_representation_key, min_quantity, max_quantity)
      values (k.id, t.stCADKey, t.stBORepresentationKey, coalesce(t.reMinQuantity, 1), coalesce(t.reMaxQuantity, 1)) returning id into v_entry;
      v_rows := v_rows || jsonb_build_object('n', t.inPathNumber, 's', t.inIdAbsEntrySource, 'e', v_entry);
   end loop;
   open cr for select x.n as "_PATH_NUMBER", x.s as "_ID_ABSENTRY_SOURCE", k.id as "_ID_LINK_TARGET", x.e as "_ID_LINKENTRY_TARGET",
                      k.is_new as "_IS_NEW_LINK"
               from jsonb_to_recordset(v_rows) x(n integer, s integer, e integer) order by x.n;
   return cr;
end $$;

-- The entry of the root version along tmpAbsEntryPath that borrows the absolute entry p_inIdAbsEntrySource.
create or replace function dt_linkEntries.prCreateAbsEntryBorrowed(p_inIdVersionRoot integer, p_inIdAbsEntrySource integer, p_inIdLock integer)
returns void language plpgsql as $$
declare
   v_path integer[] := dt_linkEntries.fnPath(p_inIdVersionRoot, (select string_agg(t.inIdLinkEntry::text, ',' order by t.inOrder) from tmpAbsEntryPath t));
begin
   if v_path is null or not exists (select 1 from dt_linkEntries.abs_entries a where a.id = p_inIdAbsEntrySource) then
      raise exception using errcode = 'PE728', message = 'Путь абсолютного вхождения задан неверно.';
   end if;
   perform dt_linkEntries.fnAbsEntry(p_inIdVersionRoot, v_path, p_inIdAbsEntrySource);
end $$;

-- AddAbsEntries: the entries of tmpAddAbsEntries along the family keys of tmpAddAbsEntriesPath (from the version down).
create or replace function dt_linkEntries.prAddAbsEntries(p_inIdLock integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   r record; v_path integer[]; v_parent integer; v_entry record; k record; v_id integer; v_code integer; v_msg text; v_out jsonb := '[]';
begin
   for r in select * from tmpAddAbsEntries order by inIndex loop
      v_id := null; v_path := '{}'; v_parent := r.inIdVersion;
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(r.inIdVersion, 2) w;
      for k in select p.uidFamilyKey from tmpAddAbsEntriesPath p where p.inIndex = r.inIndex order by p.inOrder loop
         exit when v_code <> 0;
         select e.id, l.child_id into v_entry from dt_linkEntries.link_entries e join dt_objects.links l on l.id = e.id_link
         where l.parent_id = v_parent and e.family_key = k.uidFamilyKey order by e.id limit 1;
         if v_entry.id is null then
            v_code := 400728; v_msg := format('Вход связи [%s] не найден под объектом c идентификатором %s.', k.uidFamilyKey, v_parent);
         else
            v_path := v_path || v_entry.id; v_parent := v_entry.child_id;
         end if;
      end loop;
      if v_code = 0 and coalesce(array_length(v_path, 1), 0) = 0 then
         v_code := 400728; v_msg := 'Путь абсолютного вхождения не может быть пустым.';
      elsif v_code = 0 then
         insert into dt_linkEntries.abs_entries (id_version, guid, absfamily_key, borrow_key, source, borrow_mark, path)
         values (r.inIdVersion, coalesce(r.uidGUID, gen_random_uuid()), coalesce(r.uidAbsFamilyKey, gen_random_uuid()),
                 coalesce(r.uidBorrowKey, gen_random_uuid()), r.uidAbsFamilyKeySourse, r.biIsEquivalent, v_path)
         returning id into v_id;
      end if;
      v_out := v_out || jsonb_build_object('i', r.inIndex, 'id', coalesce(v_id, 0), 'version', r.inIdVersion, 'guid', r.uidGUID,
                                           'key', r.uidAbsFamilyKey, 'source', r.uidAbsFamilyKeySourse, 'borrow', r.uidBorrowKey,
                                           'mark', r.biIsEquivalent, 'code', nullif(v_code, 0), 'msg', v_msg);
   end loop;
   open cr for select x.i as "_INDEX", x.id as "_ID_ABSENTRY", x.guid as "_GUID", x.version as "_ID_VERSION", x.key as "_ABSFAMILY_KEY",
                      x.source as "_SOURCE", x.borrow as "_BORROW_KEY", x.mark as "_BORROW_MARK", x.code as "_ERRCODE", x.msg as "_ERRMSG"
               from jsonb_to_recordset(v_out) x(i integer, id integer, version integer, guid uuid, key uuid, source uuid, borrow uuid,
                                                mark smallint, code integer, msg text)
               order by x.i;
   return cr;
end $$;

-- DeleteAbsEntry: the entry with those that borrow it. One row: _ERRCODE, _ERRMSG.
create or replace function dt_linkEntries.prDeleteAbsEntry(p_inIdAbsEntry integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_version integer := (select a.id_version from dt_linkEntries.abs_entries a where a.id = p_inIdAbsEntry); v_code integer; v_msg text;
begin
   if v_version is null then
      v_code := 45; v_msg := format('Абсолютное вхождение с идентификатором %s не существует.', p_inIdAbsEntry);
   else
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(v_version, 2) w;
   end if;
   if v_code = 0 then
      delete from dt_linkEntries.abs_entries a where a.id = p_inIdAbsEntry;
   end if;
   open cr for select v_code as "_ERRCODE", v_msg as "_ERRMSG";
   return cr;
end $$;

-- GetAbsEntriesBorrows: for each absolute entry (a comma-separated id list) of a version the user sees, the entry it
-- borrows (_BORROW_TYPE 0) or, when it borrows none, itself (1: its own content); _PATH the family keys of its path,
-- _PATH_JSON the objects along it.
create or replace function dt_linkEntries.prGetAbsEntriesBorrows(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID_ABSENTRY_INCOMING", coalesce(s.id, a.id) as "_ID_ABSENTRY", coalesce(s.id_version, a.id_version) as "_ID_VERSION",
             case when s.id is null then 1 else 0 end as "_BORROW_TYPE",
             (select string_agg(e.family_key::text, ',' order by p.n) from unnest(a.path) with ordinality p(id, n)
              join dt_linkEntries.link_entries e on e.id = p.id) as "_PATH",
             (select coalesce(jsonb_agg(jsonb_build_object('order', p.n - 1, 'type_id', i.id_type, 'product', i.product, 'family_key', e.family_key)
                                        order by p.n), '[]')::text
              from unnest(a.path) with ordinality p(id, n)
              join dt_linkEntries.link_entries e on e.id = p.id join dt_objects.links l on l.id = e.id_link
              join dt_objects.version_info i on i.id = l.child_id) as "_PATH_JSON"
      from dt_linkEntries.abs_entries a left join dt_linkEntries.abs_entries s on s.id = a.id_source
      where a.id in (select trim(x)::integer from unnest(string_to_array(p_stIds, ',')) x where trim(x) <> '')
        and dt_objects.fnAccessLevel(a.id_version) > 0
      order by a.id;
   return cr;
end $$;

-- GetAbsEntryPlacement: the placements of the entries (a comma-separated id list) in their order; an unknown entry has none.
create or replace function dt_linkEntries.prGetEntriesPlacements(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select u.id as "_ID_LINKENTRY", e.cad_placement as "_CAD_PLACEMENT", (u.n - 1)::integer as "_ORDER"
               from unnest(string_to_array(p_stIds, ',')::integer[]) with ordinality u(id, n)
               left join dt_linkEntries.link_entries e on e.id = u.id and dt_objects.fnAccessLevel((select l.parent_id from dt_objects.links l where l.id = e.id_link)) > 0
               order by u.n;
   return cr;
end $$;

-- SetAttrDisplayValue (p_inKind 0: of a version) and SetLinkAttrDisplayValue (1: of a link): the text shown for the
-- binary value of the attribute.
create or replace function dt_attributes.fnSetBlobDisplayValue(p_inKind integer, p_inId integer, p_stAttrName text, p_stAttrDisplayName text,
   out code integer, out msg text) language plpgsql as $$
declare
   v_attr integer := (select a.id from md_types.attributes a where a.name = p_stAttrName);
   v_version integer := case when p_inKind = 0 then p_inId else (select k.parent_id from dt_objects.links k where k.id = p_inId) end;
begin
   if v_version is null then
      code := 45; msg := format('Связь c идентификатором %s не существует.', p_inId);
      return;
   end if;
   select w.p_inCode, w.p_stMsg into code, msg from dt_objects.fnWriteCheck(v_version, 2) w;
   if code <> 0 then
      return;
   elsif p_inKind = 0 then
      update dt_objects.attr_values v set value = p_stAttrDisplayName where v.id_version = p_inId and v.id_attr = v_attr and v.content is not null;
   else
      update dt_objects.link_attr_values v set value = p_stAttrDisplayName where v.id_link = p_inId and v.id_attr = v_attr and v.content is not null;
   end if;
   if not found then
      code := 361; msg := format('Двоичное значение атрибута [%s] не найдено.', p_stAttrName);
   end if;
end $$;

-- One row: _ERRCODE, _ERRMSG.
create or replace function dt_attributes.prSetBlobAttributeDisplayValue(p_inKind integer, p_inId integer, p_stAttrName text,
   p_stAttrDisplayName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select f.code as "_ERRCODE", f.msg as "_ERRMSG" from dt_attributes.fnSetBlobDisplayValue(p_inKind, p_inId, p_stAttrName, p_stAttrDisplayName) f;
   return cr;
end $$;

-- The first commit's wrapper of the link's display value (PROC_SetLinkAttributeDisplayValue): an error is raised.
create or replace function dt_attributes.prSetLinkBlobAttributeDisplayValue(p_inIdLink integer, p_stAttrName text, p_stAttrDisplayName text,
   p_inIdLock integer) returns void language plpgsql as $$
declare
   r record := dt_attributes.fnSetBlobDisplayValue(1, p_inIdLink, p_stAttrName, p_stAttrDisplayName);
begin
   if r.code <> 0 then
      raise exception using errcode = 'PE000', message = r.msg;
   end if;
end $$;

-- IsProject: marks the object (all its versions) as a project or not (objectinfo.sql's project list leaves it out); only a
-- type that may be a project takes the mark.
create or replace function dt_objects.prSetIsProject(p_stType text, p_stProduct text, p_biIsProject smallint, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_code integer := 0; v_msg text; v_id integer;
begin
   if not exists (select 1 from dt_objects.versions v where v.type_name = p_stType and v.product = p_stProduct) then
      v_code := 41; v_msg := format('Объект [%s-%s] не существует.', p_stType, p_stProduct);
   elsif p_biIsProject <> 0 and coalesce((select t.can_project from md_types.types t where t.name = p_stType), 0) = 0 then
      v_code := 8000; v_msg := format('Объекты типа [%s] не могут быть проектами.', p_stType);
   end if;
   for v_id in select v.id from dt_objects.versions v where v.type_name = p_stType and v.product = p_stProduct loop
      exit when v_code <> 0;
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(v_id, 2) w;
   end loop;
   if v_code = 0 then
      update dt_objects.versions v set is_project = p_biIsProject where v.type_name = p_stType and v.product = p_stProduct;
   end if;
   open cr for select v_code as "_ERRCODE", v_msg as "_ERRMSG";
   return cr;
end $$;

-- ChangeType: the report of what the object (all its versions) loses when its type becomes the new one, and with
-- p_biOnlyReport 0 the change: code 1 the values of attributes the old type has and the new one has not (its attributes
-- and its ancestors'), 2 the links no link rule of the new type allows, 8 a state the new type has not (the new type's
-- default state). Rows: _CODE, _OLDVALUE, _NEWVALUE, _ID_VERSION, _VERSION, then _ERRCODE and _ERRMSG (a row with code -1
-- when the change is refused).
create or replace function dt_objects.prChangeType(p_stType text, p_stProduct text, p_stNewType text, p_biOnlyReport smallint, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_old integer := (select t.id from md_types.types t where t.name = p_stType);
   v_new integer := (select t.id from md_types.types t where t.name = p_stNewType);
   v_default text; v_code integer := 0; v_msg text; v_id integer; v_rows jsonb := '[]';
begin
   if v_old is null or v_new is null then
      v_code := 26; v_msg := format('Тип [%s] отсутствует в конфигурации.', case when v_old is null then p_stType else p_stNewType end);
   elsif not exists (select 1 from dt_objects.versions v where v.type_name = p_stType and v.product = p_stProduct) then
      v_code := 41; v_msg := format('Объект [%s-%s] не существует.', p_stType, p_stProduct);
   elsif exists (select 1 from dt_objects.versions v where v.type_name = p_stNewType and v.product = p_stProduct) then
      v_code := 52; v_msg := format('Объект [%s-%s] уже существует.', p_stNewType, p_stProduct);
   end if;
   for v_id in select v.id from dt_objects.versions v where v.type_name = p_stType and v.product = p_stProduct loop
      exit when v_code <> 0;
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(v_id, case when p_biOnlyReport <> 0 then 1 else 2 end) w;
   end loop;
   if v_code <> 0 then
      open cr for select -1 as "_CODE", null::text as "_OLDVALUE", null::text as "_NEWVALUE", 0 as "_ID_VERSION", null::text as "_VERSION",
                         v_code as "_ERRCODE", v_msg as "_ERRMSG";
      return cr;
   end if;
   v_default := (select s.name from md_types.type_states ts join md_types.states s on s.id = ts.id_state
                 where ts.id_type = v_new and ts.is_default <> 0 limit 1);
   select coalesce(jsonb_agg(to_jsonb(c) order by c.id_version, c.code), '[]') into v_rows from (
      select 1 as code, a.name as old_value, null::text as new_value, v.id as id_version, v.version, null::integer as id_link, av.id_attr
      from dt_objects.versions v join dt_objects.attr_values av on av.id_version = v.id join md_types.attributes a on a.id = av.id_attr
      where v.type_name = p_stType and v.product = p_stProduct
        and exists (select 1 from md_types.type_attrs ta where ta.id_attr = av.id_attr and ta.id_type in (select x.id from md_types.type_ancestors(v_old) x))
        and not exists (select 1 from md_types.type_attrs ta where ta.id_attr = av.id_attr and ta.id_type in (select x.id from md_types.type_ancestors(v_new) x))
      union all
      select 2, format('%s: %s %s', lt.name, o.type_name, o.product), null, v.id, v.version, l.id, null
      from dt_objects.versions v join dt_objects.links l on v.id in (l.parent_id, l.child_id)
      join md_types.link_types lt on lt.id = l.id_link_type
      join dt_objects.version_info o on o.id = case when l.parent_id = v.id then l.child_id else l.parent_id end
      where v.type_name = p_stType and v.product = p_stProduct
        and not exists (select 1 from md_types.type_links tl where tl.id_link_type = l.id_link_type
                        and tl.id_parent_type in (select x.id from md_types.type_ancestors(case when l.parent_id = v.id then v_new else o.id_type end) x)
                        and tl.id_child_type in (select x.id from md_types.type_ancestors(case when l.child_id = v.id then v_new else o.id_type end) x))
      union all
      select 8, v.state, v_default, v.id, v.version, null, null
      from dt_objects.versions v
      where v.type_name = p_stType and v.product = p_stProduct
        and not exists (select 1 from md_types.type_states ts join md_types.states s on s.id = ts.id_state where ts.id_type = v_new and s.name = v.state)) c;
   if p_biOnlyReport = 0 then
      delete from dt_objects.attr_values av using jsonb_to_recordset(v_rows) t(code integer, id_version integer, id_attr integer)
      where t.code = 1 and av.id_version = t.id_version and av.id_attr = t.id_attr;
      delete from dt_objects.link_attr_values a using jsonb_to_recordset(v_rows) t(code integer, id_link integer) where t.code = 2 and a.id_link = t.id_link;
      delete from dt_objects.links l using jsonb_to_recordset(v_rows) t(code integer, id_link integer) where t.code = 2 and l.id = t.id_link;
      update dt_objects.versions v set state = coalesce(v_default, v.state) from jsonb_to_recordset(v_rows) t(code integer, id_version integer)
      where t.code = 8 and v.id = t.id_version;
      update dt_objects.versions v set type_name = p_stNewType, date_modify = localtimestamp where v.type_name = p_stType and v.product = p_stProduct;
   end if;
   open cr for select x.code as "_CODE", x.old_value as "_OLDVALUE", x.new_value as "_NEWVALUE", x.id_version as "_ID_VERSION",
                      x.version as "_VERSION", 0 as "_ERRCODE", null::text as "_ERRMSG"
               from jsonb_to_recordset(v_rows) x(code integer, old_value text, new_value text, id_version integer, version text);
   return cr;
end $$;

-- UpAttrValueForBoById, UpLinkAttrValueForBo (p_inKind 0 a version, 1 a link): the catalogue object the value was taken
-- from, or none (p_biDelete).
create or replace function dt_objects.prSetAttrBo(p_inKind integer, p_inId integer, p_stAttrName text, p_inIdBindingRule integer,
   p_stLocation text, p_biDelete smallint) returns void language plpgsql as $$
declare
   v_attr integer := (select a.id from md_types.attributes a where a.name = p_stAttrName);
begin
   delete from dt_objects.attr_bo b where b.kind = p_inKind and b.id = p_inId and b.id_attr = v_attr;
   if p_biDelete = 0 and v_attr is not null and (coalesce(p_inIdBindingRule, 0) <> 0 or coalesce(p_stLocation, '') <> '') then
      insert into dt_objects.attr_bo (kind, id, id_attr, id_binding_rule, location) values (p_inKind, p_inId, v_attr, coalesce(p_inIdBindingRule, 0), p_stLocation);
   end if;
end $$;

-- The references of the attribute values of a version (PreviewBoObjectProvider's PreviewFromDb).
create schema if not exists dt_select;
create or replace function dt_select.prGetBOIndependentVersionAttributesReferences(p_stProduct text, p_stType text, p_stVersion text,
   p_inIdLock integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ATTRIBUTE_ID", a.name as "_ATTRIBUTE_NAME", nullif(b.id_binding_rule, 0) as "_BINDING_RULE_ID",
                      coalesce(b.location, '') as "_OBJECT_LOCATION"
               from dt_objects.attr_bo b join md_types.attributes a on a.id = b.id_attr
               where b.kind = 0 and b.id = dt_objects.fnVersionId(p_stType, p_stProduct, p_stVersion, 0) and coalesce(b.location, '') <> '';
   return cr;
end $$;

create or replace function dt_select.prGetBOIndependentLinkAttributesReferences(p_inIdLink integer, p_inIdLock integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ATTRIBUTE_ID", a.name as "_ATTRIBUTE_NAME", nullif(b.id_binding_rule, 0) as "_BINDING_RULE_ID",
                      coalesce(b.location, '') as "_OBJECT_LOCATION"
               from dt_objects.attr_bo b join md_types.attributes a on a.id = b.id_attr
               where b.kind = 1 and b.id = p_inIdLink and coalesce(b.location, '') <> '';
   return cr;
end $$;

-- GetInfoAboutVersionsBO: the versions (a comma-separated id list) the user sees that refer to a catalogue object, with
-- their product and the class of their binding rule.
create or replace function dt_objects.prGetInfoAboutVersionsBO(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_ID", i.product as "_NAME", t.class as "CLASS"
               from dt_objects.version_info i join dt_objects.version_bo b on b.id_version = i.id join md_types.type_bo t on t.id = b.id_type_bo
               where i.id in (select trim(x)::integer from unnest(string_to_array(p_stIds, ',')) x where trim(x) <> '') and i.access_level > 0
               order by i.id;
   return cr;
end $$;

-- ReplaceBoObject: the links to the old catalogue version go to the new one.
create or replace function dt_objects.prReplaceBoObject(p_inIdOldVersion integer, p_inIdNewVersion integer, p_inIdLock integer) returns void
language plpgsql as $$
begin
   update dt_objects.links l set child_id = p_inIdNewVersion
   where l.child_id = p_inIdOldVersion and (dt_objects.fnWriteCheck(l.parent_id, 2)).p_inCode = 0;
end $$;

-- The new versions of tmpSuIds2 as the session's new versions of a copying action (VersionCopyingOptions: 1 a link to
-- the copy, 2 a copy, 3 a new version), kept in tmpNewVersions for the procedures that follow in the session.
create or replace function dt_objects.prSetNewVersionsIds(p_inAction integer) returns void language plpgsql as $$
begin
   create temporary table if not exists tmpNewVersions (id_version integer, idx integer, action integer) on commit preserve rows;
   delete from tmpNewVersions t using tmpSuIds2 s where t.idx = s.inIndex;
   insert into tmpNewVersions (id_version, idx, action) select s.inId, s.inIndex, p_inAction from tmpSuIds2 s;
end $$;

-- The entries of a link (with their values) copied to another link (objectwrite.sql's prCopyVersion): the same occurrences
-- (family keys) under new guids.
create or replace function dt_linkEntries.prCopyLinkEntries(p_inIdLinkFrom integer, p_inIdLinkTo integer) returns void language plpgsql as $$
declare
   e record; v_id integer;
begin
   for e in select * from dt_linkEntries.link_entries x where x.id_link = p_inIdLinkFrom order by x.id loop
      insert into dt_linkEntries.link_entries (id_link, family_key, cad_key, cad_placement, bo_representation_key, min_quantity, max_quantity)
      values (p_inIdLinkTo, e.family_key, e.cad_key, e.cad_placement, e.bo_representation_key, e.min_quantity, e.max_quantity) returning id into v_id;
      insert into dt_linkEntries.entry_values (id_linkentry, id_attr, value, unit) select v_id, v.id_attr, v.value, v.unit
      from dt_linkEntries.entry_values v where v.id_linkentry = e.id;
   end loop;
end $$;

-- The values of a version's (p_inKind 0) or link's (1) attributes taken by a type binding's rules: a binding rule and no location.
create or replace function dt_select.prGetBODependentAttrReferences(p_inKind integer, p_inId integer, p_inIdLock integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ATTRIBUTE_ID", a.name as "_ATTRIBUTE_NAME", b.id_binding_rule as "_BINDING_RULE_ID"
               from dt_objects.attr_bo b join md_types.attributes a on a.id = b.id_attr
               where b.kind = p_inKind and b.id = p_inId and b.id_binding_rule <> 0 and coalesce(b.location, '') = '';
   return cr;
end $$;

-- The version's state and the type binding it refers to the catalogue by, when that binding has a state rule.
create or replace function dt_select.prGetBOStateReference(p_inIdVersion integer, p_inIdLock integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for select i.id_state as "_STATE_ID", i.state as "_STATE_NAME", b.id_type_bo as "_BINDING_RULE_ID"
               from dt_objects.version_bo b join dt_objects.version_info i on i.id = b.id_version join md_types.type_bo t on t.id = b.id_type_bo
               where b.id_version = p_inIdVersion and t.state_rule is not null;
   return cr;
end $$;

-- The links below the version the user sees; _IS_BO_LINK 1 for those to versions that refer to catalogue objects.
create or replace function dt_select.prGetLinksBOMapped(p_inIdVersion integer, p_inIdLock integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for select l.id as "_ID_LINK", l.id_link_type as "_ID_LINKTYPE", t.name as "_LINK_TYPE", l.min_quantity as "_MIN_QUANTITY",
                      l.max_quantity as "_MAX_QUANTITY", l.measure as "_ID_MEASURE", l.unit as "_ID_UNIT",
                      (exists (select 1 from dt_objects.version_bo b where b.id_version = l.child_id))::integer as "_IS_BO_LINK",
                      (exists (select 1 from dt_objects.version_bo b where b.id_version = l.child_id))::integer as "_IS_MAPPED",
                      c.id as "_ID_CHILD", c.type_name as "_TYPE_CHILD", c.product as "_PRODUCT_CHILD", c.version as "_VERSION_CHILD",
                      coalesce((select b.location from dt_objects.version_bo b where b.id_version = c.id), c.guid) as "_CHILD_GUID"
               from dt_objects.links l left join md_types.link_types t on t.id = l.id_link_type join dt_objects.version_info c on c.id = l.child_id
               where l.parent_id = p_inIdVersion and dt_objects.fnAccessLevel(p_inIdVersion) > 0 and c.access_level > 0
               order by l.id;
   return cr;
end $$;

-- The work project the version was deleted in: none, versions are deleted at once (objectwrite.sql's prVersionsBatch).
create or replace function dt_select.prGetDeletedVersionLockId(p_inIdVersion integer, out p_inIdLock integer) language sql stable as $$ select 0 $$;
