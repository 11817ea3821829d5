-- The contracts of DbLoodsmanSession.ContractsB.cs: the business processes' attributes, the navigator, the workflow's
-- notifications, the replacements of missing users and the notes. Booleans come as smallint (0 or 1), as DbSession
-- sends them.

-- The definitions of the business processes' attributes (_ATTRTYPE as the client's attribute types number them; list
-- is the choice list, only_list_items whether a value must come from it).
create table if not exists dt_wf.bproc_attributes (
   id              serial primary key,
   name            text not null,
   attr_type       integer not null,
   list            text,
   only_list_items boolean not null default false
);

create or replace function dt_wf.prNewBProcAttribute(p_name text, p_attrType integer, p_list text, p_onlyListItems smallint,
   out p_result integer) language sql as $$
   insert into dt_wf.bproc_attributes (name, attr_type, list, only_list_items) values (p_name, p_attrType, p_list, p_onlyListItems <> 0)
   returning id
$$;

create or replace function dt_wf.prUpdateBProcAttribute(p_id integer, p_name text, p_attrType integer, p_list text,
   p_onlyListItems smallint) returns void language sql as $$
   update dt_wf.bproc_attributes set name = p_name, attr_type = p_attrType, list = p_list, only_list_items = p_onlyListItems <> 0
   where id = p_id
$$;

create or replace function dt_wf.prDeleteBProcAttribute(p_id integer) returns void language sql as $$
   delete from dt_wf.bproc_attributes where id = p_id
$$;

create or replace function dt_wf.prGetBProcAttributes(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", attr_type as "_ATTRTYPE", coalesce(list, '') as "_LIST",
      only_list_items::integer as "_ONLYLISTITEMS" from dt_wf.bproc_attributes order by name;
   return cr;
end $$;

-- Navigator: the mark a user sets on a stage given to him (or to a role of his) once he has received it (0: none).
create table if not exists dt_wf.stage_received (
   id_stage integer not null references dt_wf.stages (id) on delete cascade,
   id_user  integer not null,
   received integer not null,
   primary key (id_stage, id_user)
);

-- p_binIds: the stage ids, four big-endian bytes each.
create or replace function dt_wf.prSetReceivedStages(p_binIds bytea, p_inMode integer) returns void language sql as $$
   insert into dt_wf.stage_received (id_stage, id_user, received)
   select s.id, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, p_inMode
   from dt_wf.stages s
   where s.id in (select (get_byte(p_binIds, i) << 24) | (get_byte(p_binIds, i + 1) << 16) | (get_byte(p_binIds, i + 2) << 8) | get_byte(p_binIds, i + 3)
                  from generate_series(0, length(p_binIds) - 4, 4) i)
   on conflict (id_stage, id_user) do update set received = excluded.received
$$;

-- The stages given (2) or in progress (3) to the session's user, himself or through a role of the process, that he has
-- not marked received: one row of type 2 (the business processes' stages) for modes 0 (all) and 2.
create or replace function dt_wf.prGetUnreceivedTasksQuant(p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_uid integer := nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
begin
   open cr for
      select 2 as "_TASK_TYPE", count(distinct s.id)::integer as "_QUANTITY"
      from dt_wf.stages s
         join dt_wf.stage_executors e on e.id_stage = s.id
         left join dt_wf.role_users ru on ru.id_role = e.id_role
      where s.state in (2, 3) and (e.id_user = v_uid or ru.id_user = v_uid)
        and not exists (select 1 from dt_wf.stage_received r where r.id_stage = s.id and r.id_user = v_uid and r.received <> 0)
      having p_inMode in (0, 2);
   return cr;
end $$;
