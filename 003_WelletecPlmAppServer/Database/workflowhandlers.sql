-- The event handlers of business processes and of their stages (WorkFlow/EventHandlerSystem): an auto-operation
-- instance (dt_wf.oper_inst, workflow.sql) of the process that runs at an event (event_code: for a process
-- WorkflowRouteHandlerCodes, for a stage WorkflowStageHandlerCodes) before (event_type 0) or after (1) it, in
-- event_order; id_stage is null for a process's handler.
alter table dt_wf.oper_inst add column if not exists id_stage integer references dt_wf.stages (id) on delete cascade;
alter table dt_wf.oper_inst add column if not exists event_code integer;
alter table dt_wf.oper_inst add column if not exists event_type integer;
alter table dt_wf.oper_inst add column if not exists event_order integer;

-- A new handler of the process p_inIdRoute (p_inIdStage null) or of the stage p_inIdStage, last of its event.
create or replace function dt_wf.prAddEventHandler(p_inIdRoute integer, p_inIdStage integer, p_inIdOpDescr integer,
   p_inEventCode integer, p_inEventType integer, out p_inIdOper integer) language plpgsql as $$
declare
   v_route integer := coalesce(p_inIdRoute, (select id_route from dt_wf.stages where id = p_inIdStage));
begin
   insert into dt_wf.oper_inst (id_oper_descr, id_route, id_stage, event_code, event_type, event_order)
   values (p_inIdOpDescr, v_route, p_inIdStage, p_inEventCode, p_inEventType,
      coalesce((select max(event_order) from dt_wf.oper_inst
                where id_route = v_route and id_stage is not distinct from p_inIdStage
                  and event_code = p_inEventCode and event_type = p_inEventType), 0) + 1)
   returning id into p_inIdOper;
end $$;

create or replace function dt_wf.prDeleteEventHandler(p_inIdOper integer) returns void language sql as $$
   delete from dt_wf.oper_inst where id = p_inIdOper and event_code is not null
$$;

-- The handlers of the process (p_inIdStage null) or of the stage.
create or replace function dt_wf.prGetEventHandlerList(p_inIdRoute integer, p_inIdStage integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select i.id as "_ID_OPER", i.id_oper_descr as "_ID_OPER_DESCR", d.name as "_NAME", i.event_type as "_EVENT_TYPE",
             i.event_code as "_EVENT_CODE", i.event_order as "_EVENT_ORDER"
      from dt_wf.oper_inst i join dt_wf.oper_descr d on d.id = i.id_oper_descr
      where i.event_code is not null
        and (p_inIdStage is null and i.id_route = p_inIdRoute and i.id_stage is null or i.id_stage = p_inIdStage)
      order by i.event_code, i.event_type, i.event_order;
   return cr;
end $$;
