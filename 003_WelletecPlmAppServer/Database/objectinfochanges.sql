-- The change history of object versions that MainSystem/ObjectInfoSystem reads (GetObjectChangeHistory, and the original
-- values of GetOriginalAttributes and GetOriginalLinkAttributes; DbLoodsmanSession.ObjectInfoLinks.cs). Triggers on the
-- versions, their attribute values, links and link attribute values keep one row a change, whoever writes them, with the
-- session's user (dt_id.lv_current_uid). Operation codes: 1 a version made, 2 an attribute value, 3 the state, 4 the product
-- or version renamed, 5 a link added (on its parent; the entity: the link type and the child), 6 a link deleted, 7 a link's
-- quantities, 8 a link's attribute value (on its parent, with the link). A version deleted takes its history with it.
create table if not exists dt_objects.history (
   id             serial primary key,
   id_version     integer not null,
   id_link        integer,
   date           timestamp not null default localtimestamp,
   id_user        integer default nullif(current_setting('dt_id.lv_current_uid', true), '')::integer,
   operation_code integer not null,
   id_attr        integer,
   entity         text,
   old_value      text,
   old_unit       text,
   new_value      text,
   new_unit       text
);

create or replace function dt_objects.trVersionHistory() returns trigger language plpgsql as $$
begin
   if tg_op = 'INSERT' then
      insert into dt_objects.history (id_version, operation_code, entity, new_value)
      values (new.id, 1, new.type_name, new.product || ' ' || new.version);
   elsif tg_op = 'DELETE' then
      delete from dt_objects.history where id_version = old.id;
   else
      if new.state is distinct from old.state then
         insert into dt_objects.history (id_version, operation_code, entity, old_value, new_value) values (new.id, 3, 'Состояние', old.state, new.state);
      end if;
      if new.product <> old.product or new.version <> old.version then
         insert into dt_objects.history (id_version, operation_code, entity, old_value, new_value)
         values (new.id, 4, new.type_name, old.product || ' ' || old.version, new.product || ' ' || new.version);
      end if;
   end if;
   return null;
end $$;

create or replace function dt_objects.trAttrHistory() returns trigger language plpgsql as $$
begin
   if tg_op = 'UPDATE' and new.value is not distinct from old.value then
      return null;
   end if;
   insert into dt_objects.history (id_version, operation_code, id_attr, entity, old_value, new_value)
   select coalesce(new.id_version, old.id_version), 2, a.id, a.name, old.value, new.value
   from md_types.attributes a where a.id = coalesce(new.id_attr, old.id_attr);
   return null;
end $$;

create or replace function dt_objects.trLinkHistory() returns trigger language plpgsql as $$
begin
   if tg_op = 'UPDATE' and new.min_quantity = old.min_quantity and new.max_quantity = old.max_quantity then
      return null;
   end if;
   insert into dt_objects.history (id_version, id_link, operation_code, entity, old_value, old_unit, new_value, new_unit)
   select coalesce(new.parent_id, old.parent_id), coalesce(new.id, old.id), case tg_op when 'INSERT' then 5 when 'DELETE' then 6 else 7 end,
          coalesce(t.name, '') || ': ' || coalesce(c.product || ' ' || c.version, ''),
          case when tg_op <> 'INSERT' then old.min_quantity || '-' || old.max_quantity end, case when tg_op <> 'INSERT' then old.unit end,
          case when tg_op <> 'DELETE' then new.min_quantity || '-' || new.max_quantity end, case when tg_op <> 'DELETE' then new.unit end
   from (select 1) x left join md_types.link_types t on t.id = coalesce(new.id_link_type, old.id_link_type)
   left join dt_objects.versions c on c.id = coalesce(new.child_id, old.child_id);
   return null;
end $$;

create or replace function dt_objects.trLinkAttrHistory() returns trigger language plpgsql as $$
begin
   if tg_op = 'UPDATE' and new.value is not distinct from old.value and new.unit is not distinct from old.unit then
      return null;
   end if;
   insert into dt_objects.history (id_version, id_link, operation_code, id_attr, entity, old_value, old_unit, new_value, new_unit)
   select k.parent_id, k.id, 8, a.id, a.name, old.value, old.unit, new.value, new.unit
   from dt_objects.links k, md_types.attributes a where k.id = coalesce(new.id_link, old.id_link) and a.id = coalesce(new.id_attr, old.id_attr);
   return null;
end $$;

drop trigger if exists history on dt_objects.versions;
create trigger history after insert or update or delete on dt_objects.versions for each row execute function dt_objects.trVersionHistory();
drop trigger if exists history on dt_objects.attr_values;
create trigger history after insert or update or delete on dt_objects.attr_values for each row execute function dt_objects.trAttrHistory();
drop trigger if exists history on dt_objects.links;
create trigger history after insert or update or delete on dt_objects.links for each row execute function dt_objects.trLinkHistory();
drop trigger if exists history on dt_objects.link_attr_values;
create trigger history after insert or update or delete on dt_objects.link_attr_values for each row execute function dt_objects.trLinkAttrHistory();

-- GetObjectChangeHistory: the changes of a version the session's user sees, of the operation codes of a comma-separated list
-- (none: all), from p_daFrom to p_daTo (null: no bound) and by the user p_inIdUser (0: anyone), in their order.
create or replace function dt_objects.prGetObjectChangeHistory(p_inIdVersion integer, p_stCategories text, p_daFrom timestamp,
   p_daTo timestamp, p_inIdUser integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select h.date as "_DATE",
             case h.operation_code when 1 then 'Создание версии' when 2 then 'Изменение атрибута' when 3 then 'Изменение состояния'
                                   when 4 then 'Переименование' when 5 then 'Добавление связи' when 6 then 'Удаление связи'
                                   when 7 then 'Изменение количества' else 'Изменение атрибута связи' end as "_OPERATION",
             h.operation_code as "_OPERATION_CODE", u.name as "_USER_NAME", h.entity as "_CHANGED_ENTITY",
             h.old_value as "_OLD_VALUE", h.old_unit as "_OLD_ID_UNIT", h.old_unit as "_OLD_UNIT",
             h.new_value as "_NEW_VALUE", h.new_unit as "_NEW_ID_UNIT", h.new_unit as "_NEW_UNIT"
      from dt_objects.history h left join md_types.users u on u.id = h.id_user
      where h.id_version = p_inIdVersion and dt_objects.fnAccessLevel(p_inIdVersion) > 0
        and (coalesce(p_stCategories, '') = ''
             or h.operation_code::text in (select trim(x) from regexp_split_to_table(p_stCategories, '[,' || chr(1) || ']') x))
        and (p_daFrom is null or h.date >= p_daFrom) and (p_daTo is null or h.date <= p_daTo)
        and (coalesce(p_inIdUser, 0) = 0 or h.id_user = p_inIdUser)
      order by h.id;
   return cr;
end $$;

-- GetOriginalAttributes (p_biLinks 0: the versions of a list) and GetOriginalLinkAttributes (1: the links) as the session's
-- user sees them: the values of the attributes of a list (none: all; p_inMode 1 without the system ones, 2 only those), each
-- with its original value (_ORIGINAL_VALUE: the value before its first change, or the first value given when it had none); the
-- lists are of ids, separated by commas or chr(1).
create or replace function dt_objects.prGetOriginalAttributes(p_stIds text, p_stAttrIds text, p_inMode integer, p_biLinks smallint,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select row_number() over (order by x.id, a.name)::integer as "_ID", x.id as "_ID_VERSION", x.id as "_ID_LINK", a.id as "_ATTR_ID",
             a.name as "_ATTR_NAME", a.attr_type as "_ATTR_TYPE", a.is_system::integer as "_IS_SYSTEM", x.value as "_VALUE",
             coalesce((select coalesce(h.old_value, h.new_value) from dt_objects.history h
                       where h.id_attr = a.id and h.operation_code = case when p_biLinks <> 0 then 8 else 2 end
                         and case when p_biLinks <> 0 then h.id_link = x.id else h.id_version = x.id end
                       order by h.id limit 1), x.value) as "_ORIGINAL_VALUE",
             x.unit as "_ID_UNIT", x.unit as "_UNIT", null::text as "_ID_MEASURE", null::text as "_MEASURE", x.value as "_BASE_VALUE"
      from (select v.id_version as id, v.id_attr, v.value, null::text as unit, v.id_version as owner from dt_objects.attr_values v where p_biLinks = 0
            union all
            select v.id_link, v.id_attr, v.value, v.unit, l.parent_id from dt_objects.link_attr_values v join dt_objects.links l on l.id = v.id_link
            where p_biLinks <> 0) x
      join md_types.attributes a on a.id = x.id_attr
      where x.id::text in (select trim(s) from regexp_split_to_table(p_stIds, '[,' || chr(1) || ']') s)
        and (coalesce(p_stAttrIds, '') = '' or a.id::text in (select trim(s) from regexp_split_to_table(p_stAttrIds, '[,' || chr(1) || ']') s))
        and (coalesce(p_inMode, 0) = 0 or (p_inMode = 1) <> a.is_system)
        and dt_objects.fnAccessLevel(x.owner) > 0
      order by x.id, a.name;
   return cr;
end $$;
