-- What MainSystem/EditObjectSystem writes (DbLoodsmanSession.EditObject.cs): new objects, versions and copies, links and
-- their quantities, the attribute values of versions and links, states, the deletion of versions, renames and the spec
-- info of consumers. A batch takes its rows as a JSON array and answers one row each (_INDEX: its place in the batch)
-- with the error code and text of the row that failed (the others are written). Writing a version or the links below it
-- takes read and write access on it (2, objectinfo.sql's fnAccessLevel), deleting it full access (3); the creator of a
-- version gets full access on it. Error codes: 22 no rights, 24 no link rule between the types (md_types.type_links, their
-- ancestors' count), 26 no such type, 41 no such version, 42 no product name, 45 no such link, 52 the object or version
-- exists, 59 the type keeps no versions, 360 minimum quantity above the maximum, 361 no such attribute, 8000 a wrong
-- argument (state, link type, ...).

create table if not exists dt_objects.spec_info (
   consumer text     not null,
   kind     smallint not null, -- 0 a version, 1 a link, 2 an object (its main version)
   id       integer  not null,
   info     bytea,
   primary key (consumer, kind, id)
);

create or replace function dt_objects.fnUid() returns integer language sql stable as $$
   select nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
$$;

-- The state of a new version: the named one (8000 if the configuration has none of that name), else the type's default.
create or replace function dt_objects.fnNewState(p_inIdType integer, p_stState text) returns text language plpgsql stable as $$
begin
   if coalesce(p_stState, '') = '' then
      return (select s.name from md_types.type_states ts join md_types.states s on s.id = ts.id_state
              where ts.id_type = p_inIdType and ts.is_default <> 0 limit 1);
   end if;
   if not exists (select 1 from md_types.states s where s.name = p_stState) then
      raise exception using errcode = 'PE000', message = format('Состояние [%s] отсутствует в конфигурации.', p_stState);
   end if;
   return p_stState;
end $$;

create or replace function dt_objects.fnGrantCreator(p_inIdVersion integer) returns void language plpgsql as $$
begin
   if dt_objects.fnUid() is not null then
      perform dt_access.prGrantVersionRights(p_inIdVersion, 0::smallint, dt_objects.fnUid(), 3);
   end if;
end $$;

-- NewObject, NewObject2, NewObjects: rows {type, product, version (none: 1), state, guid}.
create or replace function dt_objects.prNewObjects(p_jsRows text, cr refcursor) returns refcursor language plpgsql as $$
declare
   r record; t record; v_id integer; v_code integer; v_msg text; v_ver text; v_guid text; v_out jsonb := '[]';
begin
   for r in select e.v, e.n - 1 as idx from jsonb_array_elements(p_jsRows::jsonb) with ordinality e(v, n) loop
      v_id := 0; v_code := 0; v_msg := null; v_guid := null;
      v_ver := coalesce(nullif(r.v->>'version', ''), '1');
      select ty.id, ty.name into t from md_types.types ty where ty.name = r.v->>'type';
      if t.id is null then
         v_code := 26; v_msg := format('Невозможно создать объект. Тип [%s] отсутствует в конфигурации.', r.v->>'type');
      elsif coalesce(r.v->>'product', '') = '' then
         v_code := 42; v_msg := 'Не указан ключевой атрибут объекта.';
      elsif exists (select 1 from dt_objects.versions v where v.type_name = t.name and v.product = r.v->>'product') then
         v_code := 52; v_msg := format('Объект [%s-%s-%s] уже существует в контексте назначения.', t.name, r.v->>'product', v_ver);
      else
         begin
            insert into dt_objects.versions (type_name, product, version, state, guid)
            values (t.name, r.v->>'product', v_ver, dt_objects.fnNewState(t.id, r.v->>'state'),
                    coalesce(nullif(r.v->>'guid', '')::uuid, gen_random_uuid()))
            returning id, guid::text into v_id, v_guid;
            perform dt_objects.fnGrantCreator(v_id);
         exception when others then
            v_id := 0; v_code := 8000; v_msg := sqlerrm;
         end;
      end if;
      v_out := v_out || jsonb_build_object('i', r.idx, 'id', v_id, 'product', r.v->>'product', 'version', v_ver,
                                           'type', r.v->>'type', 'code', v_code, 'msg', v_msg, 'guid', v_guid);
   end loop;
   open cr for select x.i as "_INDEX", x.id as "_NEW_ID", x.product as "_NEW_PRODUCT", x.version as "_NEW_VERSION", x.type as "_TYPE",
                      x.code as "_ERRCODE", x.msg as "_ERRMSG", x.guid as "_GUID"
               from jsonb_to_recordset(v_out) x(i integer, id integer, product text, version text, type text, code integer, msg text, guid text)
               order by x.i;
   return cr;
end $$;

-- The version a link may be written below: 41 when the user does not see it, 22 without write access; 0 when it may.
create or replace function dt_objects.fnWriteCheck(p_inIdVersion integer, p_inLevel integer, out p_inCode integer, out p_stMsg text)
language plpgsql stable as $$
declare
   v_level integer := (select i.access_level from dt_objects.version_info i where i.id = p_inIdVersion);
begin
   p_inCode := 0;
   if coalesce(v_level, 0) = 0 then
      p_inCode := 41; p_stMsg := format('Объект c идентификатором %s не существует.', p_inIdVersion);
   elsif v_level < p_inLevel then
      p_inCode := 22; p_stMsg := 'Нет прав для изменения объекта.';
   end if;
end $$;

-- NewLink, AddLinks, AddLinksEx: rows {parent, child, type, min, max, unit}.
create or replace function dt_objects.prAddLinks(p_jsRows text, cr refcursor) returns refcursor language plpgsql as $$
declare
   r record; p record; c record; v_lt record; v_rel integer; v_id integer; v_code integer; v_msg text; v_min float8; v_max float8;
   v_out jsonb := '[]';
begin
   for r in select e.v, e.n - 1 as idx from jsonb_array_elements(p_jsRows::jsonb) with ordinality e(v, n) loop
      v_id := null; v_rel := null; v_code := 0; v_msg := null;
      v_min := coalesce((r.v->>'min')::float8, 1); v_max := coalesce((r.v->>'max')::float8, 1);
      select i.id, i.id_type, i.type_name, i.access_level into p from dt_objects.version_info i where i.id = (r.v->>'parent')::integer;
      select i.id, i.id_type, i.type_name, i.product, i.access_level into c from dt_objects.version_info i where i.id = (r.v->>'child')::integer;
      select lt.id, lt.name into v_lt from md_types.link_types lt where lt.name = r.v->>'type';
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck((r.v->>'parent')::integer, 2) w;
      if v_code = 0 and coalesce(c.access_level, 0) = 0 then
         v_code := 41; v_msg := format('Объект c идентификатором %s не существует.', r.v->>'child');
      elsif v_code = 0 and v_lt.id is null then
         v_code := 8000; v_msg := format('Тип связи [%s] отсутствует в конфигурации.', r.v->>'type');
      elsif v_code = 0 and v_min > v_max then
         v_code := 360; v_msg := 'Некорректное значение количества связи: минимальное значение не может быть больше максимального.';
      end if;
      if v_code = 0 then
         select tl.id into v_rel from md_types.type_links tl
         where tl.id_link_type = v_lt.id and tl.id_parent_type in (select a.id from md_types.type_ancestors(p.id_type) a)
           and tl.id_child_type in (select a.id from md_types.type_ancestors(c.id_type) a)
         order by tl.id limit 1;
         if v_rel is null then
            v_code := 24; v_msg := format('Нарушение правил связывания типов [%s]. Не добавлен объект [%s].', c.type_name, c.product);
         else
            insert into dt_objects.links (parent_id, child_id, id_link_type, min_quantity, max_quantity, unit)
            values (p.id, c.id, v_lt.id, v_min, v_max, nullif(r.v->>'unit', '')) returning id into v_id;
         end if;
      end if;
      v_out := v_out || jsonb_build_object('i', r.idx, 'id', v_id, 'parent', (r.v->>'parent')::integer, 'child', (r.v->>'child')::integer,
                                           'rel', v_rel, 'lt', v_lt.id, 'ltname', r.v->>'type', 'code', v_code, 'msg', v_msg);
   end loop;
   open cr for select x.i as "_INDEX", x.id as "_ID_LINK", x.parent as "_PARENT_ID", x.child as "_CHILD_ID", x.rel as "_ID_TYPE_REL",
                      x.lt as "_ID_LINK_TYPE", x.ltname as "_LINK_TYPE", x.code as "_ERRCODE", x.msg as "_ERRMSG", null::integer as "_LINK_ORDER"
               from jsonb_to_recordset(v_out) x(i integer, id integer, parent integer, child integer, rel integer, lt integer, ltname text,
                                                code integer, msg text)
               order by x.i;
   return cr;
end $$;

-- UpLink, UpdLinks, UpdLinksEx (p_biDelete 0: rows {link, min, max, unit}) and DelLinks (1: rows {link}).
create or replace function dt_objects.prUpdLinks(p_jsRows text, p_biDelete smallint, cr refcursor) returns refcursor language plpgsql as $$
declare
   r record; l record; v_code integer; v_msg text; v_min float8; v_max float8; v_out jsonb := '[]';
begin
   for r in select e.v, e.n - 1 as idx from jsonb_array_elements(p_jsRows::jsonb) with ordinality e(v, n) loop
      v_code := 0; v_msg := null;
      select k.id, k.parent_id, k.child_id, k.id_link_type, t.name as type_name, k.min_quantity, k.max_quantity,
             (select tl.id from md_types.type_links tl
              where tl.id_link_type = k.id_link_type
                and tl.id_parent_type in (select a.id from md_types.type_ancestors((select i.id_type from dt_objects.version_info i where i.id = k.parent_id)) a)
                and tl.id_child_type in (select a.id from md_types.type_ancestors((select i.id_type from dt_objects.version_info i where i.id = k.child_id)) a)
              order by tl.id limit 1) as rel
      into l from dt_objects.links k left join md_types.link_types t on t.id = k.id_link_type where k.id = (r.v->>'link')::integer;
      v_min := coalesce((r.v->>'min')::float8, l.min_quantity); v_max := coalesce((r.v->>'max')::float8, l.max_quantity);
      if l.id is null then
         v_code := 45; v_msg := format('Связь c идентификатором %s не существует.', r.v->>'link');
      else
         select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(l.parent_id, 2) w;
      end if;
      if v_code = 0 and p_biDelete <> 0 then
         delete from dt_objects.link_attr_values a where a.id_link = l.id;
         delete from dt_objects.spec_info s where s.kind = 1 and s.id = l.id;
         delete from dt_objects.links k where k.id = l.id;
      elsif v_code = 0 and v_min > v_max then
         v_code := 360; v_msg := 'Некорректное значение количества связи: минимальное значение не может быть больше максимального.';
      elsif v_code = 0 then
         update dt_objects.links k set min_quantity = v_min, max_quantity = v_max, unit = coalesce(nullif(r.v->>'unit', ''), k.unit)
         where k.id = l.id;
      end if;
      v_out := v_out || jsonb_build_object('i', r.idx, 'id', (r.v->>'link')::integer, 'parent', l.parent_id, 'child', l.child_id,
                                           'rel', l.rel, 'lt', l.id_link_type, 'ltname', l.type_name, 'code', v_code, 'msg', v_msg);
   end loop;
   open cr for select x.i as "_INDEX", x.id as "_ID_LINK", x.parent as "_PARENT_ID", x.child as "_CHILD_ID", x.rel as "_ID_TYPE_REL",
                      x.lt as "_ID_LINK_TYPE", x.ltname as "_LINK_TYPE", x.code as "_ERRCODE", x.msg as "_ERRMSG"
               from jsonb_to_recordset(v_out) x(i integer, id integer, parent integer, child integer, rel integer, lt integer, ltname text,
                                                code integer, msg text)
               order by x.i;
   return cr;
end $$;

-- UpAttrValue(ById), AddAttrValues, DelAttrValues (p_inKind 0: rows {id: version, name, value, content (base64), unit}) and
-- UpLinkAttrValue, AddLinkAttrValues, DelLinkAttrValues (1: id a link, written with its parent version); p_biDelete removes
-- the values. _ERRCODE null: written.
create or replace function dt_objects.prSetAttrValues(p_jsRows text, p_inKind integer, p_biDelete smallint, cr refcursor)
returns refcursor language plpgsql as $$
declare
   r record; v_attr integer; v_version integer; v_code integer; v_msg text; v_out jsonb := '[]';
begin
   for r in select e.v, e.n - 1 as idx from jsonb_array_elements(p_jsRows::jsonb) with ordinality e(v, n) loop
      v_code := 0; v_msg := null;
      v_attr := (select a.id from md_types.attributes a where a.name = r.v->>'name');
      v_version := case when p_inKind = 0 then (r.v->>'id')::integer
                        else (select k.parent_id from dt_objects.links k where k.id = (r.v->>'id')::integer) end;
      if v_version is null then
         v_code := 45; v_msg := format('Связь c идентификатором %s не существует.', r.v->>'id');
      else
         select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(v_version, 2) w;
      end if;
      if v_code = 0 and v_attr is null then
         v_code := 361; v_msg := format('Атрибут [%s] не найден.', r.v->>'name');
      elsif v_code = 0 and p_inKind = 0 and p_biDelete <> 0 then
         delete from dt_objects.attr_values a where a.id_version = v_version and a.id_attr = v_attr;
      elsif v_code = 0 and p_inKind = 0 then
         insert into dt_objects.attr_values (id_version, id_attr, value, content)
         values (v_version, v_attr, r.v->>'value', decode(r.v->>'content', 'base64'))
         on conflict (id_version, id_attr) do update set value = excluded.value, content = excluded.content;
      elsif v_code = 0 and p_biDelete <> 0 then
         delete from dt_objects.link_attr_values a where a.id_link = (r.v->>'id')::integer and a.id_attr = v_attr;
      elsif v_code = 0 then
         insert into dt_objects.link_attr_values (id_link, id_attr, value, content, unit)
         values ((r.v->>'id')::integer, v_attr, r.v->>'value', decode(r.v->>'content', 'base64'), nullif(r.v->>'unit', ''))
         on conflict (id_link, id_attr) do update set value = excluded.value, content = excluded.content, unit = excluded.unit;
      end if;
      if v_code = 0 then
         update dt_objects.versions v set date_modify = localtimestamp where v.id = v_version;
      end if;
      v_out := v_out || jsonb_build_object('i', r.idx, 'id', (r.v->>'id')::integer, 'name', r.v->>'name',
                                           'code', nullif(v_code, 0), 'msg', v_msg);
   end loop;
   open cr for select x.i as "_INDEX", x.code as "_ERRCODE", x.msg as "_ERRMSG", x.id as "_ID_VERSION", x.id as "_ID_LINK",
                      x.name as "_ATTR_NAME"
               from jsonb_to_recordset(v_out) x(i integer, id integer, name text, code integer, msg text)
               order by x.i;
   return cr;
end $$;

-- The versions of a comma-separated id list: the rows of those that failed (p_inMode 0: set the state, by id, or by name
-- when the id is 0; 1: delete the versions with their links, attribute values, files, rights and spec info).
create or replace function dt_objects.prVersionsBatch(p_stIds text, p_inMode integer, p_inIdState integer, p_stState text, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_id integer; i record; v_state text; v_code integer; v_msg text; v_out jsonb := '[]';
begin
   v_state := (select s.name from md_types.states s
               where (coalesce(p_inIdState, 0) <> 0 and s.id = p_inIdState) or (coalesce(p_inIdState, 0) = 0 and s.name = p_stState));
   for v_id in select trim(x)::integer from unnest(string_to_array(p_stIds, ',')) x where trim(x) <> '' loop
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(v_id, case when p_inMode = 1 then 3 else 2 end) w;
      if v_code = 0 and p_inMode = 0 and v_state is null then
         v_code := 8000; v_msg := format('Состояние [%s] отсутствует в конфигурации.', coalesce(nullif(p_stState, ''), p_inIdState::text));
      elsif v_code = 0 and p_inMode = 0 then
         update dt_objects.versions v set state = v_state, date_modify = localtimestamp where v.id = v_id;
      elsif v_code = 0 then
         begin
            delete from dt_objects.link_attr_values a using dt_objects.links k
            where a.id_link = k.id and (k.parent_id = v_id or k.child_id = v_id);
            delete from dt_objects.spec_info s
            where s.kind = 1 and s.id in (select k.id from dt_objects.links k where k.parent_id = v_id or k.child_id = v_id);
            delete from dt_objects.links k where k.parent_id = v_id or k.child_id = v_id;
            delete from dt_objects.attr_values a where a.id_version = v_id;
            delete from dt_objects.files f where f.id_version = v_id;
            delete from dt_access.version_rights r where r.id_version = v_id;
            delete from dt_objects.spec_info s where s.kind in (0, 2) and s.id = v_id;
            delete from dt_objects.versions v where v.id = v_id;
         exception when others then
            v_code := 8000; v_msg := sqlerrm;
         end;
      end if;
      if v_code <> 0 then
         select vi.id_type, vi.product, vi.version into i from dt_objects.version_info vi where vi.id = v_id;
         v_out := v_out || jsonb_build_object('id', v_id, 'type', coalesce(i.id_type, 0), 'product', i.product, 'version', i.version,
                                              'code', v_code, 'msg', v_msg);
      end if;
   end loop;
   open cr for select x.id as "_ID_VERSION", x.type as "_ID_TYPE", x.product as "_PRODUCT", x.version as "_VERSION",
                      x.code as "_ERR_CODE", x.msg as "_ERR_MSG"
               from jsonb_to_recordset(v_out) x(id integer, type integer, product text, version text, code integer, msg text);
   return cr;
end $$;

-- CreateVersion (p_stProduct null: the next version of the object, numbered one above its highest number) and CreateCopy
-- (a new object of the type named p_stProduct, version 1): the version takes the source's attribute values and files
-- (p_jsFiles: {from_path, from_name, to_path, to_name} renames them), its links to its children (with their entries,
-- objectwrite_entries.sql) unless p_inOptions has 4
-- (IgnoreChildrenLinks), the source's rights with 1 (InheritAccessRights). One row: _ID (the new version), _ERRCODE, _ERRMSG.
create or replace function dt_objects.prCopyVersion(p_inIdSource integer, p_stProduct text, p_stState text, p_inOptions integer,
   p_jsFiles text, cr refcursor) returns refcursor language plpgsql as $$
declare
   s record; v_id integer := 0; v_code integer; v_msg text; v_product text; v_ver text; v_link integer; k record;
begin
   select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(p_inIdSource, 1) w;
   select i.*, t.no_versions into s from dt_objects.version_info i left join md_types.types t on t.id = i.id_type where i.id = p_inIdSource;
   v_product := coalesce(p_stProduct, s.product);
   if v_code = 0 and p_stProduct is null then
      v_ver := (select coalesce(max(v.version::integer), 0) + 1 from dt_objects.versions v
                where v.type_name = s.type_name and v.product = s.product and v.version ~ '^[0-9]{1,9}$')::text;
      if coalesce(s.no_versions, 0) <> 0 then
         v_code := 59; v_msg := 'Тип объекта не поддерживает создание версий.';
      end if;
   elsif v_code = 0 then
      v_ver := '1';
      if p_stProduct = '' then
         v_code := 42; v_msg := 'Не указан ключевой атрибут объекта.';
      elsif exists (select 1 from dt_objects.versions v where v.type_name = s.type_name and v.product = p_stProduct) then
         v_code := 52; v_msg := format('Объект [%s-%s-%s] уже существует в контексте назначения.', s.type_name, p_stProduct, v_ver);
      end if;
   end if;
   if v_code = 0 then
      begin
         insert into dt_objects.versions (type_name, product, version, state)
         values (s.type_name, v_product, v_ver, coalesce(dt_objects.fnNewState(s.id_type, p_stState), s.state)) returning id into v_id;
         insert into dt_objects.attr_values (id_version, id_attr, value, content)
         select v_id, a.id_attr, a.value, a.content from dt_objects.attr_values a where a.id_version = p_inIdSource;
         insert into dt_objects.files (id_version, name, file_name, path, crc, size, created, modified, modified_utc, content)
         select v_id, coalesce(m.to_name, f.name), f.file_name, coalesce(m.to_path, f.path), f.crc, f.size, f.created, f.modified,
                f.modified_utc, f.content
         from dt_objects.files f
         left join jsonb_to_recordset(coalesce(nullif(p_jsFiles, ''), '[]')::jsonb) m(from_path text, from_name text, to_path text, to_name text)
                on lower(m.from_name) = lower(f.name) and lower(coalesce(m.from_path, '')) = lower(coalesce(f.path, ''))
         where f.id_version = p_inIdSource;
         if p_inOptions & 4 = 0 then
            for k in select * from dt_objects.links l where l.parent_id = p_inIdSource order by l.id loop
               insert into dt_objects.links (parent_id, child_id, id_link_type, min_quantity, max_quantity, measure, unit)
               values (v_id, k.child_id, k.id_link_type, k.min_quantity, k.max_quantity, k.measure, k.unit) returning id into v_link;
               insert into dt_objects.link_attr_values (id_link, id_attr, value, content, is_unicode, unit, guid)
               select v_link, a.id_attr, a.value, a.content, a.is_unicode, a.unit, a.guid from dt_objects.link_attr_values a
               where a.id_link = k.id;
               perform dt_linkEntries.prCopyLinkEntries(k.id, v_link);
            end loop;
         end if;
         if p_inOptions & 1 <> 0 then
            insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges)
            select v_id, r.subject_type, r.id_subject, r.privileges from dt_access.version_rights r where r.id_version = p_inIdSource;
         end if;
         perform dt_objects.fnGrantCreator(v_id);
      exception when others then
         v_id := 0; v_code := 8000; v_msg := sqlerrm;
      end;
   end if;
   open cr for select v_id as "_ID", v_code as "_ERRCODE", v_msg as "_ERRMSG";
   return cr;
end $$;

-- UpObject (p_inMode 0: renames the object p_inId names by its version, all its versions), UpdateVersionNumber (1: the
-- version), MoveLinkToVersion (2: the link p_inId goes below the version p_stName names by its id). One row: _ERRCODE, _ERRMSG.
create or replace function dt_objects.prRename(p_inId integer, p_inMode integer, p_stName text, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v record; v_parent integer; v_code integer; v_msg text;
begin
   v_parent := case when p_inMode = 2 then (select k.parent_id from dt_objects.links k where k.id = p_inId) else p_inId end;
   if v_parent is null then
      v_code := 45; v_msg := format('Связь c идентификатором %s не существует.', p_inId);
   else
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(v_parent, 2) w;
   end if;
   if v_code = 0 and p_inMode = 2 then
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(p_stName::integer, 2) w;
   end if;
   select * into v from dt_objects.versions x where x.id = v_parent;
   if v_code <> 0 then
      null;
   elsif coalesce(p_stName, '') = '' then
      v_code := 8000; v_msg := 'Один или более аргументов заданы неправильно.';
   elsif p_inMode = 0 and exists (select 1 from dt_objects.versions x where x.type_name = v.type_name and x.product = p_stName) then
      v_code := 52; v_msg := format('Объект [%s-%s-%s] уже существует в контексте назначения.', v.type_name, p_stName, v.version);
   elsif p_inMode = 1 and exists (select 1 from dt_objects.versions x where x.type_name = v.type_name and x.product = v.product
                                                                        and x.version = p_stName) then
      v_code := 52; v_msg := format('Объект [%s-%s-%s] уже существует в контексте назначения.', v.type_name, v.product, p_stName);
   elsif p_inMode = 0 then
      if exists (select 1 from dt_objects.versions x where x.type_name = v.type_name and x.product = v.product
                 and dt_objects.fnAccessLevel(x.id) < 2) then
         v_code := 22; v_msg := 'Нет прав для изменения объекта.';
      else
         update dt_objects.versions x set product = p_stName, date_modify = localtimestamp
         where x.type_name = v.type_name and x.product = v.product;
      end if;
   elsif p_inMode = 1 then
      update dt_objects.versions x set version = p_stName, date_modify = localtimestamp where x.id = v.id;
   else
      update dt_objects.links k set parent_id = p_stName::integer where k.id = p_inId;
   end if;
   open cr for select coalesce(v_code, 0) as "_ERRCODE", v_msg as "_ERRMSG";
   return cr;
end $$;

-- SetVersionSpecInfo (p_inKind 0), SetLinkSpecInfo (1), SetMainSpecInfoById (2; by type id and key: p_inId 0, the object's
-- first version): the consumer's info on it. One row: _ERRCODE, _ERRMSG.
create or replace function dt_objects.prSetSpecInfo(p_stConsumer text, p_inKind integer, p_inId integer, p_inIdType integer,
   p_stProduct text, p_binInfo bytea, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_id integer := p_inId; v_version integer; v_code integer := 0; v_msg text;
begin
   if p_inKind = 2 and coalesce(v_id, 0) = 0 then
      v_id := (select min(v.id) from dt_objects.versions v join md_types.types t on t.name = v.type_name
               where t.id = p_inIdType and v.product = p_stProduct);
   end if;
   v_version := case when p_inKind = 1 then (select k.parent_id from dt_objects.links k where k.id = v_id) else v_id end;
   if v_version is null and p_inKind = 1 then
      v_code := 45; v_msg := format('Связь c идентификатором %s не существует.', p_inId);
   else
      select w.p_inCode, w.p_stMsg into v_code, v_msg from dt_objects.fnWriteCheck(coalesce(v_version, 0), 2) w;
   end if;
   if v_code = 0 then
      insert into dt_objects.spec_info (consumer, kind, id, info) values (p_stConsumer, p_inKind, v_id, p_binInfo)
      on conflict (consumer, kind, id) do update set info = excluded.info;
   end if;
   open cr for select v_code as "_ERRCODE", v_msg as "_ERRMSG";
   return cr;
end $$;
