-- The numbering sequences (numerators) of ConfigServer/SequenceSystem and MainSystem/NumeratorSystem: a
-- sequence counts from its minimum by its increment up to its maximum, then starts again from the minimum
-- when it is cycled. Flags come as integers (0 or 1).
create table if not exists md_types.sequences (
   id            serial primary key,
   name          text not null unique,
   pattern       text,
   current_value bigint not null,
   increment     integer not null,
   minval        bigint not null,
   maxval        bigint not null,
   cycled        integer not null default 0
);

-- All sequences, or the one of p_id.
create or replace function md_types.prGetSequences(p_id integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", pattern as "_PATTERN", current_value as "_CURRENT_VALUE", increment as "_INCREMENT",
             minval as "_MINVAL", maxval as "_MAXVAL", cycled as "_CYCLED"
      from md_types.sequences where p_id is null or id = p_id order by name;
   return cr;
end $$;

create or replace function md_types.prGetSequencesByName(p_name text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", pattern as "_FORMAT", current_value as "_CURRVAL", minval as "_MINVAL", maxval as "_MAXVAL",
             increment as "_INC", cycled as "_CYCLED"
      from md_types.sequences where name = p_name;
   return cr;
end $$;

-- A new sequence starts at its minimum.
create or replace function md_types.prInsSequence(p_name text, p_format text, p_increment integer, p_minValue bigint, p_maxValue bigint,
   p_isCycled integer, out p_newId integer) language plpgsql as $$
begin
   if exists (select 1 from md_types.sequences where name = p_name) then
      raise exception 'Последовательность нумерации "%" уже существует', p_name;
   end if;
   insert into md_types.sequences (name, pattern, current_value, increment, minval, maxval, cycled)
   values (p_name, p_format, p_minValue, p_increment, p_minValue, p_maxValue, p_isCycled) returning id into p_newId;
end $$;

create or replace function md_types.prUpdateSequence(p_id integer, p_name text, p_format text, p_increment integer, p_minValue bigint,
   p_maxValue bigint, p_isCycled integer) returns void language plpgsql as $$
begin
   update md_types.sequences set name = p_name, pattern = p_format, increment = p_increment, minval = p_minValue, maxval = p_maxValue,
      cycled = p_isCycled where id = p_id;
   if not found then
      raise exception 'Последовательность нумерации с идентификатором % не существует', p_id;
   end if;
end $$;

create or replace function md_types.prDropSequence(p_id integer) returns void language sql as $$
   delete from md_types.sequences where id = p_id
$$;

create or replace function md_types.prResetSequence(p_id integer) returns void language sql as $$
   update md_types.sequences set current_value = minval where id = p_id
$$;

-- The current value plus the increment, which becomes the current value; past the maximum a cycled
-- sequence starts again from its minimum. 0 when the current value is out of [minimum, maximum] or an
-- uncycled sequence has run past its maximum.
create or replace function md_types.prGetNextNumeratorValue(p_id integer, out p_value bigint) language plpgsql as $$
declare
   s md_types.sequences;
begin
   select * into s from md_types.sequences where id = p_id for update;
   if not found or s.current_value < s.minval or s.current_value > s.maxval then
      p_value := 0;
      return;
   end if;
   p_value := s.current_value + s.increment;
   if p_value > s.maxval then
      if s.cycled = 0 then
         p_value := 0;
         return;
      end if;
      p_value := s.minval;
   end if;
   update md_types.sequences set current_value = p_value where id = p_id;
end $$;
