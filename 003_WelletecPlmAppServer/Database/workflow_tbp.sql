-- Typical routes (WorkFlow/TBPSystem, DbLoodsmanSession.TBPSystem.cs): a typical route is a dt_wf.routes row with
-- is_typical 1 (notifications.sql), wf_state its state of use (1 allowed), kept in a tree of groups (id 0: the top).
-- right_drv 1: the item takes the rights of its group (a group: of its parent group); 0: its own. A right is given
-- to an actor: a post (type 1) or a unit (2) of md_types.org_units, or a role (3), md_types.groups; its level 1 use,
-- 2 use and edit. The session's user is dt_id.lv_current_uid. Booleans come as smallint (0 or 1). When it changed and
-- who locked it: date_change, locked_by (workflow_bp.sql).
alter table dt_wf.routes add column if not exists id_tbp_group integer not null default 0;
alter table dt_wf.routes add column if not exists right_drv integer not null default 1;
alter table dt_wf.routes add column if not exists autonamed integer not null default 0;
alter table dt_wf.routes add column if not exists description text not null default '';

create table if not exists dt_wf.tbp_groups (
   id          serial primary key,
   id_parent   integer not null default 0,
   name        text not null,
   right_drv   integer not null default 1,
   description text not null default ''
);

-- item_type: 0 a group, 1 a typical route.
create table if not exists dt_wf.tbp_rights (
   id_item      integer not null,
   item_type    integer not null,
   id_actor     integer not null,
   actor_type   integer not null,
   access_level integer not null,
   primary key (id_item, item_type, id_actor, actor_type)
);

-- The rights an item has: its own, or those of the nearest group up the tree that has its own (own 0).
create or replace function dt_wf.fnTBPItemRights(p_inIdItem integer, p_inItemType integer)
   returns table (id_actor integer, actor_type integer, access_level integer, own integer) language plpgsql stable as $$
declare
   v_id integer := p_inIdItem;
   v_type integer := p_inItemType;
   v_drv integer;
   v_parent integer;
begin
   loop
      if v_type = 1 then
         select r.right_drv, r.id_tbp_group into v_drv, v_parent from dt_wf.routes r where r.id = v_id and r.is_typical = 1;
      else
         select g.right_drv, g.id_parent into v_drv, v_parent from dt_wf.tbp_groups g where g.id = v_id;
      end if;
      exit when v_drv is distinct from 1 or coalesce(v_parent, 0) = 0;
      v_id := v_parent;
      v_type := 0;
   end loop;
   return query select t.id_actor, t.actor_type, t.access_level, (v_id = p_inIdItem and v_type = p_inItemType)::integer
      from dt_wf.tbp_rights t where t.id_item = v_id and t.item_type = v_type;
end $$;

-- The users an actor stands for: a post's users, the users of the posts in a unit and in the units below it, a
-- role's users and the users of the posts that have the role.
create or replace function dt_wf.fnTBPActorUsers(p_inIdActor integer, p_inActorType integer)
   returns table (id_user integer) language sql stable as $$
   with recursive units as (
      select o.id, o.type from md_types.org_units o where p_inActorType = 2 and o.id = p_inIdActor
      union all
      select o.id, o.type from md_types.org_units o join units u on o.id_parent = u.id)
   select pu.id_user from md_types.position_users pu
   where (p_inActorType = 1 and pu.id_position = p_inIdActor)
      or pu.id_position in (select id from units where type = 1)
      or (p_inActorType = 3 and pu.id_position in (select pg.id_position from md_types.position_groups pg where pg.id_group = p_inIdActor))
   union
   select gu.id_user from md_types.group_users gu where p_inActorType = 3 and gu.id_group = p_inIdActor
$$;

-- A user's level on an item (0: none).
create or replace function dt_wf.fnTBPUserRight(p_inIdItem integer, p_inItemType integer, p_inIdUser integer)
   returns integer language sql stable as $$
   select coalesce(max(r.access_level), 0) from dt_wf.fnTBPItemRights(p_inIdItem, p_inItemType) r
   where exists (select 1 from dt_wf.fnTBPActorUsers(r.id_actor, r.actor_type) a where a.id_user = p_inIdUser)
$$;

-- A new typical route of the session's user; p_inIdTP null when the group is not there.
create or replace function dt_wf.prCreateTypicalProcess(p_stName text, p_inRightDrv integer, p_inIdGroup integer,
   p_inAutoNamed integer, p_inEnabled integer, out p_inIdTP integer) language plpgsql as $$
begin
   if p_inIdGroup <> 0 and not exists (select 1 from dt_wf.tbp_groups where id = p_inIdGroup) then
      return;
   end if;
   insert into dt_wf.routes (name, is_typical, wf_state, id_owner, id_tbp_group, right_drv, autonamed)
   values (p_stName, 1, p_inEnabled, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, p_inIdGroup,
           p_inRightDrv, p_inAutoNamed)
   returning id into p_inIdTP;
end $$;

-- A null value keeps what is stored.
create or replace function dt_wf.prUpdateTypicalProcess(p_inIdTP integer, p_stName text, p_inRightDrv integer, p_inIdGroup integer,
   p_inAutoNamed integer, p_inEnabled integer) returns void language sql as $$
   update dt_wf.routes set name = coalesce(p_stName, name), right_drv = coalesce(p_inRightDrv, right_drv),
      id_tbp_group = coalesce(p_inIdGroup, id_tbp_group), autonamed = coalesce(p_inAutoNamed, autonamed),
      wf_state = coalesce(p_inEnabled, wf_state), date_change = localtimestamp
   where id = p_inIdTP and is_typical = 1
$$;

create or replace function dt_wf.prChangeStateTypicalProcess(p_inIdTP integer, p_inState integer) returns void language sql as $$
   update dt_wf.routes set wf_state = p_inState, date_change = localtimestamp where id = p_inIdTP and is_typical = 1
$$;

create or replace function dt_wf.prDelTypicalProc(p_inIdTP integer) returns void language sql as $$
   delete from dt_wf.tbp_rights where id_item = p_inIdTP and item_type = 1;
   delete from dt_wf.routes where id = p_inIdTP and is_typical = 1;
$$;

create or replace function dt_wf.prGetInfoAboutTBP(p_inIdTP integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.name as "_ROUTENAME", r.wf_state as "_ACTIVE", r.date_create as "_DATE_CREATE", r.date_change as "_DATE_CHANGE",
             (r.locked_by is not null)::integer as "_LOCKED", coalesce(u.name, '') as "_LOCKED_NAME", r.right_drv as "_RIGHTDRV",
             r.autonamed as "_AUTONAMED", r.description as "_DESCRIPTION"
      from dt_wf.routes r left join md_types.users u on u.id = r.locked_by
      where r.id = p_inIdTP and r.is_typical = 1;
   return cr;
end $$;

-- The typical routes with the session user's rights on each.
create or replace function dt_wf.prGetTypicalProcessList(cr refcursor) returns refcursor language plpgsql as $$
declare
   v_uid integer := nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
begin
   open cr for
      select x.*, (x.rgt >= 1)::integer as "_RIGHT_RUN", (x.rgt >= 2)::integer as "_RIGHT_EDITAPLY"
      from (select r.id as "_ID_ROUTE", r.name as "_ROUTENAME", coalesce(o.name, '') as "_OWNERNAME", coalesce(o.fullname, '') as "_OWNER_FULLNAME",
                   r.date_create as "_DATE_CREATE", r.date_change as "_DATE_CHANGE", (r.locked_by is not null)::integer as "_LOCKED",
                   r.wf_state as "_ACTIVE", coalesce(l.name, '') as "_LOCKED_NAME", dt_wf.fnTBPUserRight(r.id, 1, v_uid) as rgt
            from dt_wf.routes r
               left join md_types.users o on o.id = r.id_owner
               left join md_types.users l on l.id = r.locked_by
            where r.is_typical = 1) x
      order by x."_ROUTENAME";
   return cr;
end $$;

-- p_inIdParent null when the parent group is not there.
create or replace function dt_wf.prAddTBPGroup(p_inIdParent integer, p_stName text, p_inRightDrv integer, out p_inIdGroup integer)
   language plpgsql as $$
begin
   if p_inIdParent <> 0 and not exists (select 1 from dt_wf.tbp_groups where id = p_inIdParent) then
      return;
   end if;
   insert into dt_wf.tbp_groups (id_parent, name, right_drv) values (p_inIdParent, p_stName, p_inRightDrv) returning id into p_inIdGroup;
end $$;

create or replace function dt_wf.prUpdateTBPGroup(p_inIdGroup integer, p_stName text, p_inRightDrv integer) returns void language sql as $$
   update dt_wf.tbp_groups set name = p_stName, right_drv = p_inRightDrv where id = p_inIdGroup
$$;

-- A group goes with the groups below it and the typical routes in them, and their rights.
create or replace function dt_wf.prDelTBPGroup(p_inIdGroup integer) returns void language plpgsql as $$
declare
   v_groups integer[];
   v_routes integer[];
begin
   with recursive g as (
      select id from dt_wf.tbp_groups where id = p_inIdGroup
      union all
      select c.id from dt_wf.tbp_groups c join g on c.id_parent = g.id)
   select array_agg(id) into v_groups from g;
   select array_agg(id) into v_routes from dt_wf.routes where is_typical = 1 and id_tbp_group = any (v_groups);
   delete from dt_wf.tbp_rights t
   where (t.item_type = 0 and t.id_item = any (v_groups)) or (t.item_type = 1 and t.id_item = any (v_routes));
   delete from dt_wf.routes where id = any (v_routes);
   delete from dt_wf.tbp_groups where id = any (v_groups);
end $$;

create or replace function dt_wf.prGetInfoAboutTBPGroup(p_inIdGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select name as "_GROUPNAME", right_drv as "_RIGHTDRV", id_parent as "_ID_PARENT", description as "_DESCRIPTION"
      from dt_wf.tbp_groups where id = p_inIdGroup;
   return cr;
end $$;

-- The groups and typical routes in a group (0: the top). p_inMode 0 all; 1 the typical routes allowed for use;
-- 2 those and the groups the session's user may use.
create or replace function dt_wf.prGetTBPGroupChildItems(p_inIdGroup integer, p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_uid integer := nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
begin
   open cr for
      select * from (
         select g.id as "_ID_ITEM", 0 as "_ITEM_TYPE", 1 as "_ITEM_STATE", g.name as "_ITEM_NAME", 0 as "_AUTONAMED", g.description as "_DESCRIPTION"
         from dt_wf.tbp_groups g
         where g.id_parent = p_inIdGroup and (p_inMode <> 2 or dt_wf.fnTBPUserRight(g.id, 0, v_uid) >= 1)
         union all
         select r.id, 1, r.wf_state, r.name, r.autonamed, r.description
         from dt_wf.routes r
         where r.is_typical = 1 and r.id_tbp_group = p_inIdGroup and (p_inMode = 0 or r.wf_state = 1)
           and (p_inMode <> 2 or dt_wf.fnTBPUserRight(r.id, 1, v_uid) >= 1)) x
      order by x."_ITEM_TYPE", x."_ITEM_NAME";
   return cr;
end $$;

create or replace function dt_wf.prSetTBPItemRightDrv(p_inIdItem integer, p_inItemType integer, p_inRightDrv integer) returns void language sql as $$
   update dt_wf.tbp_groups set right_drv = p_inRightDrv where p_inItemType = 0 and id = p_inIdItem;
   update dt_wf.routes set right_drv = p_inRightDrv where p_inItemType = 1 and id = p_inIdItem and is_typical = 1;
$$;

-- The description of a typical route (item type 1) or of a group (0): RouteItemsSystem's.
create or replace function dt_wf.prUpdTBPStructItemDescription(p_inIdItem integer, p_inItemType integer, p_stDescription text) returns void language sql as $$
   update dt_wf.tbp_groups set description = coalesce(p_stDescription, '') where p_inItemType = 0 and id = p_inIdItem;
   update dt_wf.routes set description = coalesce(p_stDescription, '') where p_inItemType = 1 and id = p_inIdItem and is_typical = 1;
$$;

-- An item's own right for an actor; level 0 takes it away.
create or replace function dt_wf.prSetTBPAccessLevel(p_inIdItem integer, p_inItemType integer, p_inIdActor integer, p_inActorType integer,
   p_inAccessLevel integer) returns void language sql as $$
   delete from dt_wf.tbp_rights
   where id_item = p_inIdItem and item_type = p_inItemType and id_actor = p_inIdActor and actor_type = p_inActorType;
   insert into dt_wf.tbp_rights (id_item, item_type, id_actor, actor_type, access_level)
   select p_inIdItem, p_inItemType, p_inIdActor, p_inActorType, p_inAccessLevel where p_inAccessLevel <> 0;
$$;

-- The rights on an item: p_inMode 0 the posts, units and roles given them; 1 the users they reach (type 0), each
-- with his highest level, own when an own right of the item reaches him.
create or replace function dt_wf.prGetListRightOnTBPItem(p_inIdItem integer, p_inItemType integer, p_inMode integer, cr refcursor)
   returns refcursor language plpgsql as $$
begin
   open cr for
      with r as (select * from dt_wf.fnTBPItemRights(p_inIdItem, p_inItemType)),
      lst as (
         select r.id_actor, r.actor_type, coalesce(o.name, g.name, '') as actorname, coalesce(g.is_system, 0) as is_system, r.access_level, r.own
         from r
            left join md_types.org_units o on r.actor_type in (1, 2) and o.id = r.id_actor
            left join md_types.groups g on r.actor_type = 3 and g.id = r.id_actor
         where p_inMode = 0
         union all
         select u.id, 0, u.name, 0, max(r.access_level), max(r.own)
         from r cross join lateral dt_wf.fnTBPActorUsers(r.id_actor, r.actor_type) a join md_types.users u on u.id = a.id_user
         where p_inMode = 1
         group by u.id, u.name)
      select id_actor as "_ID_ACTOR", actorname as "_ACTORNAME", actor_type as "_TYPE", is_system as "_IS_SYSTEM",
             (access_level >= 1)::integer as "_RIGHT_RUN", (access_level >= 2)::integer as "_RIGHT_EDITAPLY", own as "_OWN",
             own as "_FILTER_OWN"
      from lst order by actor_type, actorname;
   return cr;
end $$;

-- An actor's (a user's, by users.id_actor) level on a typical route.
create or replace function dt_wf.prGetActorRightOnBP(p_inIdTP integer, p_inIdActor integer, out p_inRight integer) language sql as $$
   select coalesce(max(dt_wf.fnTBPUserRight(p_inIdTP, 1, u.id)), 0) from md_types.users u where u.id_actor = p_inIdActor
$$;

-- The typical routes whose stages a post executes (p_inIdPosition), or a post that has the role (p_inIdRole).
create or replace function dt_wf.prGetTBPForActor(p_inIdPosition integer, p_inIdRole integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_TBP_ID", r.name as "_TBP_NAME", r.wf_state as "_TBP_STATE"
      from dt_wf.routes r
      where r.is_typical = 1 and exists (
         select 1 from dt_wf.stages s join dt_wf.stage_executors e on e.id_stage = s.id
         where s.id_route = r.id
           and (e.id_role = p_inIdPosition
                or exists (select 1 from md_types.position_groups pg where pg.id_position = e.id_role and pg.id_group = p_inIdRole)))
      order by r.name;
   return cr;
end $$;
