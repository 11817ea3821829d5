-- Workflow systems (DbLoodsmanSession.WorkflowSystems.cs). Booleans come as smallint (0 or 1), as DbSession sends them.
create schema if not exists dt_wf;

-- Descriptions of auto-operations (type 1) and conditions (type 0): the script, its variables, the script
-- service's handler and whether the script finishes the route.
create table if not exists dt_wf.oper_descr (
   id         serial primary key,
   name       text not null,
   type       smallint not null,
   is_access  boolean not null default true,
   is_system  integer not null default 0,
   action     text,
   variables  text,
   handler_id uuid,
   is_finish  boolean not null default false
);

-- Routes (processes); a typical route (is_typical 1) is a template, wf_state its state of use.
create table if not exists dt_wf.routes (
   id         serial primary key,
   name       text not null,
   is_typical integer not null default 0,
   wf_state   integer not null default 0
);

-- Instances of auto-operations in the routes.
create table if not exists dt_wf.oper_inst (
   id            serial primary key,
   id_oper_descr integer not null references dt_wf.oper_descr (id),
   id_route      integer not null references dt_wf.routes (id) on delete cascade,
   variables     text
);

create or replace function dt_wf.prAddOpDescrParams(p_inIdOper integer, p_stParams text) returns void language sql as $$
   update dt_wf.oper_descr set variables = p_stParams where id = p_inIdOper
$$;

create or replace function dt_wf.prDelOpDescr(p_inIdOper integer) returns void language sql as $$
   delete from dt_wf.oper_descr where id = p_inIdOper
$$;

create or replace function dt_wf.prGetAutoOperationList(p_inRegime smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", variables as "_VARIABLE", is_system as "_SYSTEM", action as "_ACTION",
             is_access::integer as "_ACTIVE", handler_id as "_SCRIPT_GUID", is_finish as "_IS_FINISH"
      from dt_wf.oper_descr where type = p_inRegime order by name;
   return cr;
end $$;

create or replace function dt_wf.prInsOpDescr(p_stName text, p_inType integer, p_biIsAccess smallint, p_stScript text,
   p_guHandlerId uuid, out p_inIdOper integer) language sql as $$
   insert into dt_wf.oper_descr (name, type, is_access, action, handler_id)
   values (p_stName, p_inType, p_biIsAccess <> 0, p_stScript, p_guHandlerId)
   returning id
$$;

create or replace function dt_wf.prUpdOpDescr(p_inIdOper integer, p_stName text, p_inType integer, p_biIsAccess smallint,
   p_stScript text, p_guHandlerId uuid) returns void language sql as $$
   update dt_wf.oper_descr set name = p_stName, type = p_inType, is_access = p_biIsAccess <> 0, action = p_stScript,
      handler_id = p_guHandlerId
   where id = p_inIdOper
$$;

create or replace function dt_wf.prSetOperDescrIsFinishing(p_inIdOper integer, p_biIsFinishing smallint) returns void language sql as $$
   update dt_wf.oper_descr set is_finish = p_biIsFinishing <> 0 where id = p_inIdOper
$$;

create or replace function dt_wf.prSetOperAccessible(p_inIdOper integer, p_inIsAccess smallint) returns void language sql as $$
   update dt_wf.oper_descr set is_access = p_inIsAccess <> 0 where id = p_inIdOper
$$;

create or replace function dt_wf.prGetOperDescrTBPList(p_inIdOperDescr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_ID_ROUTE", r.name as "_ROUTENAME", r.wf_state as "_WF_STATE"
      from dt_wf.routes r
      where r.is_typical = 1 and exists (select 1 from dt_wf.oper_inst i where i.id_route = r.id and i.id_oper_descr = p_inIdOperDescr)
      order by r.name;
   return cr;
end $$;
