-- The digital signatures of object versions and of their files (DbLoodsmanSession.Signatures.cs, for
-- MainSystem/DigitalSignatureSystem.cs and MainSystem/CryptoSignSystem.cs). A version or a file holds one signature: its
-- type (0 strong, 1 simple), its format version, its body (strong: the CMS; simple: the SHA-256 of the content signed)
-- and whether objects with a marker skip it; and its signers (who signed in which sign role, when). The versions and
-- files are named by id without foreign keys, so that dt_objects can be emptied on its own. The sign roles
-- (md_types.sign_roles, workflow.sql and workflowsignroles.sql) are read at run time, those files sorting after this one.
create schema if not exists dt_signs;

create table if not exists dt_signs.signs (
   id             serial primary key,
   id_version     integer unique,
   id_file        integer unique,
   sign_type      smallint not null,
   sign_version   integer not null default 0,
   sign           bytea,
   skip_by_marker boolean not null default false
);

create table if not exists dt_signs.signers (
   id            serial primary key,
   id_sign       integer not null references dt_signs.signs (id) on delete cascade,
   id_user       integer,
   user_name     text,
   user_fullname text,
   role          text,
   sign_date     timestamp not null default localtimestamp
);

-- The content a signature covers: a file's content (p_inIdFile); else a version's type, product and version and its
-- attribute values in the order of the attributes, a line each (a binary value by its SHA-256).
create or replace function dt_signs.fnContent(p_inIdVersion integer, p_inIdFile integer) returns bytea language sql stable as $$
   select case when p_inIdFile is not null then (select f.content from dt_objects.files f where f.id = p_inIdFile)
          else (select convert_to(v.type_name || E'\n' || v.product || E'\n' || v.version
                                  || coalesce((select string_agg(E'\n' || a.name || '=' || coalesce(av.value, encode(sha256(av.content), 'hex'), ''), '' order by a.id)
                                               from dt_objects.attr_values av join md_types.attributes a on a.id = av.id_attr
                                               where av.id_version = v.id), ''), 'UTF8')
                from dt_objects.versions v where v.id = p_inIdVersion) end
$$;

-- One row (none when the version or file is not there): the content signed.
create or replace function dt_signs.prGetContent(p_inIdVersion integer, p_inIdFile integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select dt_signs.fnContent(p_inIdVersion, p_inIdFile) as "_CONTENT"
      where (p_inIdFile is null and exists (select 1 from dt_objects.versions v where v.id = p_inIdVersion))
         or exists (select 1 from dt_objects.files f where f.id = p_inIdFile);
   return cr;
end $$;

-- The signature of the version (p_inIdFile null) or the file: none or one row.
create or replace function dt_signs.prGetSign(p_inIdVersion integer, p_inIdFile integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.sign as "_SIGN", s.sign_type as "_SIGN_TYPE", s.sign_version as "_SIGN_VERSION", s.skip_by_marker as "_SKIP_BY_MARKER"
      from dt_signs.signs s
      where (p_inIdFile is null and s.id_version = p_inIdVersion) or s.id_file = p_inIdFile;
   return cr;
end $$;

create or replace function dt_signs.prGetSigners(p_inIdVersion integer, p_inIdFile integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select coalesce(r.id_user, 0) as "_USER_ID", r.user_name as "_USER_NAME", r.user_fullname as "_USER_FULLNAME", r.role as "_ROLE",
             r.sign_date as "_DATE", s.sign_type as "_SIGN_TYPE"
      from dt_signs.signs s join dt_signs.signers r on r.id_sign = s.id
      where (p_inIdFile is null and s.id_version = p_inIdVersion) or s.id_file = p_inIdFile
      order by r.id;
   return cr;
end $$;

-- Writes the signature of the version (p_inIdFile null) or the file; p_biClearSigners drops its signers.
create or replace function dt_signs.prSetSign(p_inIdVersion integer, p_inIdFile integer, p_inSignType integer, p_inSignVersion integer,
   p_binSign bytea, p_biSkipByMarker smallint, p_biClearSigners smallint) returns void language plpgsql as $$
declare v_id integer;
begin
   select s.id into v_id from dt_signs.signs s where (p_inIdFile is null and s.id_version = p_inIdVersion) or s.id_file = p_inIdFile;
   if v_id is null then
      insert into dt_signs.signs (id_version, id_file, sign_type, sign_version, sign, skip_by_marker)
      values (case when p_inIdFile is null then p_inIdVersion end, p_inIdFile, p_inSignType, p_inSignVersion, p_binSign, p_biSkipByMarker <> 0);
   else
      update dt_signs.signs set sign_type = p_inSignType, sign_version = p_inSignVersion, sign = p_binSign, skip_by_marker = p_biSkipByMarker <> 0
      where id = v_id;
      delete from dt_signs.signers where id_sign = v_id and p_biClearSigners <> 0;
   end if;
end $$;

-- A signer of the signature (written before): the user named (null: the session's user), his full name (null: as the
-- users hold it) and the date (null: now).
create or replace function dt_signs.prAddSigner(p_inIdVersion integer, p_inIdFile integer, p_stRole text, p_stUserName text,
   p_stFullName text, p_dtDate timestamp) returns void language plpgsql as $$
declare u md_types.users;
begin
   if p_stUserName is null then
      select * into u from md_types.users where id = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
   else
      select * into u from md_types.users where lower(name) = lower(p_stUserName);
   end if;
   insert into dt_signs.signers (id_sign, id_user, user_name, user_fullname, role, sign_date)
   select s.id, u.id, coalesce(p_stUserName, u.name), coalesce(p_stFullName, u.fullname), p_stRole, coalesce(p_dtDate, localtimestamp)
   from dt_signs.signs s where (p_inIdFile is null and s.id_version = p_inIdVersion) or s.id_file = p_inIdFile;
end $$;

-- Drops the signers of the user (null: any) in the sign role (null: any); a signature left without signers goes too.
create or replace function dt_signs.prDelSigner(p_inIdVersion integer, p_inIdFile integer, p_stUserName text, p_stRole text)
returns void language plpgsql as $$
declare v_id integer;
begin
   select s.id into v_id from dt_signs.signs s where (p_inIdFile is null and s.id_version = p_inIdVersion) or s.id_file = p_inIdFile;
   delete from dt_signs.signers r
   where r.id_sign = v_id and (p_stUserName is null or lower(r.user_name) = lower(p_stUserName))
     and (p_stRole is null or lower(r.role) = lower(p_stRole));
   delete from dt_signs.signs s where s.id = v_id and not exists (select 1 from dt_signs.signers r where r.id_sign = v_id);
end $$;

-- p_binIds: the version ids, four big-endian bytes each; the signed ones with their signature's type and version.
create or replace function dt_signs.prGetSignsForVersions(p_binIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id_version as "_ID_OBJECT", s.sign_type as "_SIGN_TYPE", s.sign_version as "_SIGN_VERSION"
      from dt_signs.signs s
      where s.id_version in (select dt_wf.fnIdsOf(p_binIds))
      order by s.id_version;
   return cr;
end $$;

-- The sign roles: all (p_stUserName null) or those of the user named (workflowsignroles.sql).
create or replace function dt_signs.prGetSignRoles(p_stUserName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_ROLE_ID", s.name as "_ROLE", s.icon as "_ICON", s.is_single as "_IS_SINGLE"
      from md_types.sign_roles s
      where p_stUserName is null or s.id in (select md_types.fnUserSignRoles(p_stUserName))
      order by s.id;
   return cr;
end $$;

-- The sign roles the user named may sign in (his own that the type's state allows, workflowsignroles.sql); one row of
-- nulls when there is none.
create or replace function dt_signs.prGetAllowedSignRoles(p_stUserName text, p_stTypeName text, p_stStateName text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_SIGNROLE_ID", r.name as "_SIGNROLE_NAME", r.icon as "_SIGNROLE_ICON", r.is_single as "_IS_SINGLE"
      from (select null::integer as n) x
         left join (select s.* from md_types.sign_roles s
                    where s.id in (select md_types.fnUserSignRoles(p_stUserName))
                      and md_types.fnSignRoleAllowed(s.id, p_stTypeName, p_stStateName)) r on true
      order by r.id;
   return cr;
end $$;
