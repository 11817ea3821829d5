-- The current counter of a key attribute mask (MainSystem/InternalSystem, DbLoodsmanSession.Internal.cs): among the
-- products of the given types (names separated by commas) that read as the mask with digits in place of its {Counter},
-- the counter reached last in the given order ('asc': the counter grows, the highest; 'desc': it falls, the lowest);
-- -1 if no product reads as the mask.
create or replace function dt_objects.prGetKeyAttrCurrentCounter(p_stTypeNames text, p_stKeyAttrMask text, p_stOrder text,
   out p_inCounter integer) language sql stable as $$
   with mask as (select split_part(p_stKeyAttrMask, '{Counter}', 1) as prefix,
                        substr(p_stKeyAttrMask, strpos(p_stKeyAttrMask, '{Counter}') + length('{Counter}')) as suffix),
   counters as (
      select substr(v.product, length(m.prefix) + 1, length(v.product) - length(m.prefix) - length(m.suffix))::numeric as counter
      from dt_objects.versions v, mask m
      where v.type_name in (select trim(t) from unnest(string_to_array(p_stTypeNames, ',')) t)
        and length(v.product) > length(m.prefix) + length(m.suffix)
        and left(v.product, length(m.prefix)) = m.prefix and right(v.product, length(m.suffix)) = m.suffix
        and substr(v.product, length(m.prefix) + 1, length(v.product) - length(m.prefix) - length(m.suffix)) ~ '^[0-9]+$')
   select coalesce((select (case when lower(p_stOrder) = 'desc' then min(counter) else max(counter) end)::integer from counters), -1)
$$;
