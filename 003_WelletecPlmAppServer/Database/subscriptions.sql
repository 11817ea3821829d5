-- Subscriptions (MainSystem/SubscriptionSystem, DbLoodsmanSession.Subscriptions.cs): the session user's
-- subscriptions to events of object versions (audit.sql, import.sql), one row an event code and delivery type, and
-- his notices of notifications.sql's dt_notify.notifies. Delivery type 0 is read in the system (GetNotifies, "net
-- send"), 1 goes to the notification server (mail); these two are the standard ones. The session's user is
-- dt_id.lv_current_uid.
create table if not exists dt_notify.subscriptions (
   id_version    integer not null,
   id_user       integer not null,
   event_code    integer not null,
   delivery_type integer not null,
   primary key (id_version, id_user, event_code, delivery_type)
);

create or replace function dt_notify.fnCurrentUser() returns integer language sql stable as $$
   select nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
$$;

-- The user's subscription to the version by delivery type p_inDeliveryType becomes the event codes of
-- p_stEventCodes (numbers separated by any other characters; none: unsubscribed); the number of these codes.
create or replace function dt_notify.prSubscribe(p_inIdVersion integer, p_inDeliveryType integer, p_stEventCodes text,
   out p_inCount integer) language plpgsql as $$
begin
   delete from dt_notify.subscriptions
   where id_version = p_inIdVersion and id_user = dt_notify.fnCurrentUser() and delivery_type = p_inDeliveryType;
   insert into dt_notify.subscriptions (id_version, id_user, event_code, delivery_type)
   select distinct p_inIdVersion, dt_notify.fnCurrentUser(), c::integer, p_inDeliveryType
   from regexp_split_to_table(coalesce(p_stEventCodes, ''), '[^0-9]+') c where c <> '';
   get diagnostics p_inCount = row_count;
end $$;

create or replace function dt_notify.prClearSubscription(p_inIdVersion integer) returns void language sql as $$
   delete from dt_notify.subscriptions where id_version = p_inIdVersion and id_user = dt_notify.fnCurrentUser()
$$;

-- p_biOnlyStandart 1: one row an event code with the standard delivery types' flags; 0: one row an event code and
-- delivery type.
create or replace function dt_notify.prGetSubscribes(p_inIdVersion integer, p_biOnlyStandart smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   if p_biOnlyStandart <> 0 then
      open cr for
         select s.event_code as "_EVENTCODE", max((s.delivery_type = 1)::integer) as "_EMAIL",
                max((s.delivery_type = 0)::integer) as "_NETSEND"
         from dt_notify.subscriptions s
         where s.id_version = p_inIdVersion and s.id_user = dt_notify.fnCurrentUser() and s.delivery_type in (0, 1)
         group by s.event_code order by s.event_code;
   else
      open cr for
         select s.event_code as "_EVENTCODE", s.delivery_type as "_DELIVERYTYPE"
         from dt_notify.subscriptions s
         where s.id_version = p_inIdVersion and s.id_user = dt_notify.fnCurrentUser()
         order by s.event_code, s.delivery_type;
   end if;
   return cr;
end $$;

-- The versions the user is subscribed to (p_biOnlyStandart 1: by a standard delivery type).
create or replace function dt_notify.prGetSubscribedObjects(p_biOnlyStandart smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select v.id as "_ID_VERSION", v.type_name as "_TYPE", coalesce(v.state, '') as "_STATE", v.product as "_PRODUCT",
             v.version as "_VERSION",
             coalesce((select max(r.privileges) from dt_access.version_rights r
                       where r.id_version = v.id and r.subject_type = 0 and r.id_subject = dt_notify.fnCurrentUser()), 0) as "_ACCESSLEVEL",
             0 as "_LABEL", '' as "_LABEL_NAME", 0 as "_LOCKED"
      from dt_objects.versions v
      where exists (select 1 from dt_notify.subscriptions s
                    where s.id_version = v.id and s.id_user = dt_notify.fnCurrentUser() and (p_biOnlyStandart = 0 or s.delivery_type in (0, 1)))
      order by v.product, v.version;
   return cr;
end $$;

-- The user's notices of the delivery type; p_biClear 1 deletes them as they are read.
create or replace function dt_notify.prGetUserNotifies(p_inDeliveryType integer, p_biClear smallint, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_ids integer[];
begin
   select coalesce(array_agg(id), '{}') into v_ids from dt_notify.notifies
   where id_user = dt_notify.fnCurrentUser() and delivery_type = p_inDeliveryType;
   open cr for
      select n.id_version as "_ID_VERSION", v.type_name as "_TYPE", v.product as "_PRODUCT", v.version as "_VERSION",
             o.name as "_EVENTOWNER", n.event_date as "_EVENTDATE", n.event_code as "_EVENTCODE"
      from dt_notify.notifies n
         left join dt_objects.versions v on v.id = n.id_version
         left join md_types.users o on o.id = n.event_owner_id
      where n.id = any(v_ids)
      order by n.event_date, n.id;
   if p_biClear <> 0 then
      -- The cursor reads the rows as they were when it was opened.
      delete from dt_notify.notifies where id = any(v_ids);
   end if;
   return cr;
end $$;

create or replace function dt_notify.prClearNotifies(p_inDeliveryType integer) returns void language sql as $$
   delete from dt_notify.notifies where id_user = dt_notify.fnCurrentUser() and delivery_type = p_inDeliveryType
$$;
