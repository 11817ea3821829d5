-- User sets (MainSystem/UserSetSystem, DbLoodsmanSession.UserSets.cs): the named sets of objects of a user. A set
-- holds search patterns (type, product, version, state: '*' any text, '?' one character, empty any value) and opens
-- as the versions (audit.sql, import.sql) that an active pattern of its own or of a set it includes (its groups)
-- finds; it keeps an XML pattern of its view (filtering and sorting) and an access level. The session's user is
-- dt_id.lv_current_uid; the names are the owner's.
create schema if not exists dt_usersets;

create table if not exists dt_usersets.sets (
   id       serial primary key,
   id_owner integer not null,
   name     text not null,
   access   integer not null default 0,
   pattern  text not null default '',
   unique (id_owner, name)
);

create table if not exists dt_usersets.set_groups (
   id_set   integer not null references dt_usersets.sets (id) on delete cascade,
   id_group integer not null references dt_usersets.sets (id) on delete cascade,
   primary key (id_set, id_group)
);

create table if not exists dt_usersets.find_patterns (
   id              serial primary key,
   id_set          integer not null references dt_usersets.sets (id) on delete cascade,
   name            text not null default '',
   type_pattern    text not null default '',
   product_pattern text not null default '',
   version_pattern text not null default '',
   state_pattern   text not null default '',
   attr_pattern    text not null default '',
   project_pattern text not null default '',
   active          boolean not null default true
);

create or replace function dt_usersets.fnSetId(p_stName text) returns integer language plpgsql stable as $$
declare
   v_id integer;
begin
   select id into v_id from dt_usersets.sets
   where id_owner = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer and name = p_stName;
   if v_id is null then
      raise exception 'Набор [%] не найден.', p_stName;
   end if;
   return v_id;
end $$;

-- A pattern of the set matches a value: empty matches anything, '*' any text, '?' one character.
create or replace function dt_usersets.fnMatches(p_value text, p_pattern text) returns boolean language sql immutable as $$
   select coalesce(p_pattern, '') = ''
       or coalesce(p_value, '') like replace(replace(replace(replace(p_pattern, '\', '\\'), '%', '\%'), '*', '%'), '?', '_')
$$;

-- A new set of the session's user (none if it exists); p_stParent names a set that includes it as a group.
create or replace function dt_usersets.prNewUserSet(p_stUserSet text, p_stParent text) returns void language plpgsql as $$
begin
   insert into dt_usersets.sets (id_owner, name)
   values (nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, p_stUserSet)
   on conflict (id_owner, name) do nothing;
   if coalesce(p_stParent, '') <> '' then
      insert into dt_usersets.set_groups (id_set, id_group)
      values (dt_usersets.fnSetId(p_stParent), dt_usersets.fnSetId(p_stUserSet)) on conflict do nothing;
   end if;
end $$;

-- Deletes the set (p_biDel 1), or renames it, includes (p_inGroupOperation other than 1) or excludes (1) the set
-- p_stGroup as its group and sets its access (null keeps it).
create or replace function dt_usersets.prUpUserSet(p_stUserSet text, p_stNewName text, p_stGroup text, p_inGroupOperation integer,
   p_biDel smallint, p_inAccess integer) returns void language plpgsql as $$
declare
   v_id integer := dt_usersets.fnSetId(p_stUserSet);
begin
   if p_biDel <> 0 then
      delete from dt_usersets.sets where id = v_id;
      return;
   end if;
   if coalesce(p_stGroup, '') <> '' then
      if p_inGroupOperation = 1 then
         delete from dt_usersets.set_groups where id_set = v_id and id_group = dt_usersets.fnSetId(p_stGroup);
      else
         insert into dt_usersets.set_groups (id_set, id_group) values (v_id, dt_usersets.fnSetId(p_stGroup)) on conflict do nothing;
      end if;
   end if;
   update dt_usersets.sets set name = coalesce(nullif(p_stNewName, ''), name), access = coalesce(p_inAccess, access) where id = v_id;
end $$;

-- Adds (p_inIdPattern 0), changes or deletes (p_biDel 1) a search pattern of the set; p_biActive 0 keeps it unused.
create or replace function dt_usersets.prUpFindPattern(p_stName text, p_stUserSet text, p_stType text, p_stProduct text,
   p_stVersion text, p_stState text, p_stAttr text, p_stProject text, p_inIdPattern integer, p_biActive smallint,
   p_biDel smallint) returns void language plpgsql as $$
declare
   v_id integer := dt_usersets.fnSetId(p_stUserSet);
begin
   if p_biDel <> 0 then
      delete from dt_usersets.find_patterns where id = p_inIdPattern and id_set = v_id;
   elsif coalesce(p_inIdPattern, 0) = 0 then
      insert into dt_usersets.find_patterns (id_set, name, type_pattern, product_pattern, version_pattern, state_pattern, attr_pattern,
         project_pattern, active)
      values (v_id, coalesce(p_stName, ''), coalesce(p_stType, ''), coalesce(p_stProduct, ''), coalesce(p_stVersion, ''),
         coalesce(p_stState, ''), coalesce(p_stAttr, ''), coalesce(p_stProject, ''), p_biActive <> 0);
   else
      update dt_usersets.find_patterns set name = coalesce(p_stName, ''), type_pattern = coalesce(p_stType, ''),
         product_pattern = coalesce(p_stProduct, ''), version_pattern = coalesce(p_stVersion, ''), state_pattern = coalesce(p_stState, ''),
         attr_pattern = coalesce(p_stAttr, ''), project_pattern = coalesce(p_stProject, ''), active = p_biActive <> 0
      where id = p_inIdPattern and id_set = v_id;
   end if;
end $$;

create or replace function dt_usersets.prSetUserSetPattern(p_stUserSet text, p_stPattern text) returns void language sql as $$
   update dt_usersets.sets set pattern = coalesce(p_stPattern, '') where id = dt_usersets.fnSetId(p_stUserSet)
$$;

-- The sets of the session's user.
create or replace function dt_usersets.prGetUserSetList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ID", s.name as "_NAME", coalesce(u.is_admin, 0) as "_IS_ADMIN", s.access as "_ACCESS"
      from dt_usersets.sets s left join md_types.users u on u.id = s.id_owner
      where s.id_owner = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
      order by s.name;
   return cr;
end $$;

-- Mode 3: the set's search patterns; 4: the sets it includes (its groups); 6: its XML pattern.
create or replace function dt_usersets.prGetInfoAboutUserSet(p_stUserSet text, p_inMode integer, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_id integer := dt_usersets.fnSetId(p_stUserSet);
begin
   if p_inMode = 3 then
      open cr for
         select p_stUserSet as "_USERSET", p.id as "_ID_FINDPATTERN", p.name as "_NAME", p.type_pattern as "_TYPEPATTERN",
                p.state_pattern as "_STATEPATTERN", p.product_pattern as "_PRODUCTPATTERN", p.version_pattern as "_VERSIONPATTERN",
                p.attr_pattern as "_ATTRPATTERN", p.project_pattern as "_PROJECTPATTERN", p.active::integer as "_ACTIVE"
         from dt_usersets.find_patterns p where p.id_set = v_id order by p.id;
   elsif p_inMode = 4 then
      open cr for
         select s.id as "_ID", s.name as "_NAME", coalesce(u.is_admin, 0) as "_IS_ADMIN", s.access as "_ACCESS"
         from dt_usersets.set_groups g join dt_usersets.sets s on s.id = g.id_group left join md_types.users u on u.id = s.id_owner
         where g.id_set = v_id order by s.name;
   elsif p_inMode = 6 then
      open cr for select s.pattern as "_PATTERN" from dt_usersets.sets s where s.id = v_id;
   else
      raise exception 'Режим [%] не поддерживается.', p_inMode;
   end if;
   return cr;
end $$;

-- The versions that an active pattern of the set or of a set it includes (at any depth) finds.
create or replace function dt_usersets.prOpenUserSet(p_stUserSet text, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_id integer := dt_usersets.fnSetId(p_stUserSet);
begin
   open cr for
      with recursive tree (id) as (
         select v_id
         union
         select g.id_group from dt_usersets.set_groups g join tree t on t.id = g.id_set
      )
      select v.id as "_ID_VERSION", coalesce(t.id, 0) as "_ID_TYPE", coalesce(s.id, 0) as "_ID_STATE", v.product as "_PRODUCT",
             v.version as "_VERSION", 0 as "_REVISION",
             coalesce((select max(r.privileges) from dt_access.version_rights r
                       where r.id_version = v.id and r.subject_type = 0
                         and r.id_subject = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer), 0) as "_ACCESSLEVEL",
             0 as "_LABEL", '' as "_LABEL_NAME",
             (exists (select 1 from dt_objects.links l where l.parent_id = v.id or l.child_id = v.id))::integer as "_HAS_LINK",
             0 as "_ID_LOCK", '' as "_OBJECT_LOCATION"
      from dt_objects.versions v
         left join md_types.types t on t.name = v.type_name
         left join md_types.states s on s.name = v.state
      where exists (select 1 from dt_usersets.find_patterns p join tree on tree.id = p.id_set
                    where p.active and dt_usersets.fnMatches(v.type_name, p.type_pattern) and dt_usersets.fnMatches(v.product, p.product_pattern)
                      and dt_usersets.fnMatches(v.version, p.version_pattern) and dt_usersets.fnMatches(v.state, p.state_pattern))
      order by v.product, v.version;
   return cr;
end $$;
