-- Rights on object versions (MainSystem/ObjectPrivilegesSystem, DbLoodsmanSession.VersionRights.cs) on import.sql's
-- dt_access.version_rights: a subject is a user (subject_type 0, md_types.users), a department (2,
-- md_types.org_units, users2.sql) or a role (3, md_types.groups); privileges 1 read, 2 read and write, 3 full.
-- The rights a process's stage gave a user on a version (stage_privileges) name the stage of notifications.sql's
-- dt_wf tables and how the version is attached: 0 the process's main object, 1 attached to the process, 2 to the
-- stage. Record lists go as four big-endian bytes a number (workflowcontracts.sql's dt_wf.fnIdsOf). The session's user is
-- dt_id.lv_current_uid.
create table if not exists dt_access.stage_privileges (
   id          serial primary key,
   id_version  integer not null,
   id_stage    integer not null references dt_wf.stages (id) on delete cascade,
   id_user     integer not null,
   level       integer not null,
   attached_to integer not null default 0
);

create or replace function dt_access.prrevokerightsforobject(p_inidversion integer, p_iniduser integer) returns void language sql as $$
   delete from dt_access.version_rights where id_version = p_inidversion and subject_type = 0 and id_subject = p_iniduser
$$;

create or replace function dt_access.prrevokerolerightsforobject(p_inidversion integer, p_inidrole integer) returns void language sql as $$
   delete from dt_access.version_rights where id_version = p_inidversion and subject_type = 3 and id_subject = p_inidrole
$$;

create or replace function dt_access.prrevokedeprightsforobject(p_inidversion integer, p_iniddepartment integer) returns void language sql as $$
   delete from dt_access.version_rights where id_version = p_inidversion and subject_type = 2 and id_subject = p_iniddepartment
$$;

-- The version of the id, or else of the type, product and version number; 0 when there is none.
create or replace function dt_access.prFindVersion(p_inIdVersion integer, p_stType text, p_stProduct text, p_stVersion text,
   out p_inResult integer) language sql as $$
   select coalesce((select v.id from dt_objects.versions v where v.id = p_inIdVersion),
                   (select v.id from dt_objects.versions v
                    where coalesce(p_inIdVersion, 0) = 0 and v.type_name = p_stType and v.product = p_stProduct and v.version = p_stVersion), 0)
$$;

create or replace function dt_access.fnSubjectName(p_inSubjectType integer, p_inIdSubject integer) returns text language sql stable as $$
   select case p_inSubjectType
             when 0 then (select name from md_types.users where id = p_inIdSubject)
             when 2 then (select name from md_types.org_units where id = p_inIdSubject and type in (2, 3))
             when 3 then (select name from md_types.groups where id = p_inIdSubject)
          end
$$;

-- The user's level on the version: his own right, his roles' and the departments of his posts'.
create or replace function dt_access.fnUserLevel(p_inIdVersion integer, p_inIdUser integer) returns integer language sql stable as $$
   select coalesce(max(r.privileges), 0) from dt_access.version_rights r
   where r.id_version = p_inIdVersion
     and (r.subject_type = 0 and r.id_subject = p_inIdUser
          or r.subject_type = 3 and r.id_subject in (select id_group from md_types.group_users where id_user = p_inIdUser)
          or r.subject_type = 2 and r.id_subject in (select u.id_parent from md_types.position_users pu join md_types.org_units u on u.id = pu.id_position
                                                     where pu.id_user = p_inIdUser))
$$;

-- p_binRecs: per right, its version, subject, subject type and (p_inWidth 4) level, four big-endian bytes each. Grants
-- (p_inWidth 4) or revokes (3) each right whose version and subject exist; one row a right, numbered from 0, with
-- the error of a right not given.
create or replace function dt_access.prSetRightsForObjects(p_binRecs bytea, p_inWidth integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   create temp table if not exists tmp_rights (idx integer, id_version integer, id_subject integer, subject_type integer,
      level integer, name text, errcode integer, errmsg text) on commit drop;
   delete from tmp_rights;
   insert into tmp_rights (idx, id_version, id_subject, subject_type, level)
   select k / p_inWidth, max(v) filter (where k % p_inWidth = 0), max(v) filter (where k % p_inWidth = 1),
          max(v) filter (where k % p_inWidth = 2), max(v) filter (where k % p_inWidth = 3)
   from (select v, n - 1 as k from dt_wf.fnIdsOf(p_binRecs) with ordinality as t (v, n)) x
   group by k / p_inWidth;
   update tmp_rights set name = dt_access.fnSubjectName(subject_type, id_subject);
   update tmp_rights t set errcode = 1, errmsg = format('Версия [%s] не найдена.', t.id_version)
   where not exists (select 1 from dt_objects.versions v where v.id = t.id_version);
   update tmp_rights set errcode = 2, errmsg = format('Субъект [%s] типа %s не найден.', id_subject, subject_type)
   where errcode is null and name is null;
   update tmp_rights set errcode = 3, errmsg = format('Уровень доступа %s недопустим.', level)
   where errcode is null and p_inWidth = 4 and level not between 0 and 3;
   if p_inWidth = 4 then
      perform dt_access.prGrantVersionRights(id_version, subject_type::smallint, id_subject, level) from tmp_rights where errcode is null;
   else
      delete from dt_access.version_rights r using tmp_rights t
      where t.errcode is null and r.id_version = t.id_version and r.subject_type = t.subject_type and r.id_subject = t.id_subject;
   end if;
   open cr for
      select t.id_version as "_ID_VERSION", t.id_subject as "_ID_SUBJECT", t.subject_type as "_SUBJECT_TYPE",
             coalesce(t.name, '') as "_USERNAME",
             dt_access.fnUserLevel(t.id_version, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer) as "_OWN_ACCESSLEVEL",
             t.level as "_ACCESSLEVEL", coalesce(t.errmsg, '') as "_ERRMSG", coalesce(t.errcode, 0) as "_ERRCODE", t.idx as "_INDEX"
      from tmp_rights t order by t.idx;
   return cr;
end $$;

-- The rights given on the versions (ids separated by commas), one row a subject; a user's highest right from the stages of
-- processes (stage_privileges) and a user's or role's distributed level (distributed.sql's dt_distr.privileges).
create or replace function dt_access.prGetInfoAboutVersionsPrivileges(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id_version as "_ID_VERSION", r.id_subject as "_ID", coalesce(dt_access.fnSubjectName(r.subject_type, r.id_subject), '') as "_NAME",
             coalesce(case r.subject_type
                         when 0 then (select fullname from md_types.users where id = r.id_subject)
                         when 2 then (select description from md_types.org_units where id = r.id_subject)
                         when 3 then (select fullname from md_types.groups where id = r.id_subject) end, '') as "_FULLNAME",
             r.privileges as "_ACCESSLEVEL", 0 as "_DEFACCESSLEVEL", 3 as "_MAXACCESSLEVEL", r.privileges as "_APPOINTEDACCESSLEVEL",
             0 as "_LABEL", '' as "_LABEL_NAME", r.subject_type::integer as "_TYPE",
             (select max(p.level) from dt_access.stage_privileges p
              where r.subject_type = 0 and p.id_version = r.id_version and p.id_user = r.id_subject) as "_ACCESSLEVELBYSTAGES",
             coalesce((select d.level from dt_distr.privileges d where d.id_version = r.id_version and d.id_subject = r.id_subject
                       and d.subject_type = case r.subject_type when 0 then 0 when 3 then 1 end), 0) as "_DISTRIBUTEDLEVEL"
      from dt_access.version_rights r
      where r.id_version in (select trim(x)::integer from regexp_split_to_table(coalesce(p_stIds, ''), ',') x where trim(x) <> '')
      order by r.id_version, r.subject_type, r.id_subject;
   return cr;
end $$;

-- The rights the stages of processes gave on the version (p_inIdUser 0: to every user).
create or replace function dt_access.prGetVersionPrivilegesByStages(p_inIdVersion integer, p_inIdUser integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select p.id as "_ID", p.level as "_LEVEL", p.id_stage as "_STAGE_ID", p.id_user as "_USER_ID", u.name as "_USER_NAME",
             coalesce(u.fullname, '') as "_USER_FULLNAME", p.attached_to as "_VERSION_ATTACHED_TO", r.id as "_ROUTE_ID",
             r.name as "_ROUTENAME", coalesce(r.date_start, r.date_create) as "_DATE_START", r.wf_state as "_WF_STATE",
             coalesce(r.id_owner, 0) as "_CREATOR_ID", coalesce(o.name, '') as "_CREATOR_NAME", coalesce(o.fullname, '') as "_CREATOR_FULLNAME",
             s.task as "_TASK", s.state as "_TASK_STATE", s.date_start as "_TASK_DATE_START"
      from dt_access.stage_privileges p
         join dt_wf.stages s on s.id = p.id_stage
         join dt_wf.routes r on r.id = s.id_route
         left join md_types.users u on u.id = p.id_user
         left join md_types.users o on o.id = r.id_owner
      where p.id_version = p_inIdVersion and (coalesce(p_inIdUser, 0) = 0 or p.id_user = p_inIdUser)
      order by p.id;
   return cr;
end $$;

create or replace function dt_access.prDeletePrivilegesByStages(p_inId integer) returns void language sql as $$
   delete from dt_access.stage_privileges where id = p_inId
$$;
