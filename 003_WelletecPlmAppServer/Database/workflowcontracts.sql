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
