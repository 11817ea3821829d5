-- NoteSystem's GetAdditionalInfoForObjects (DbLoodsmanSession.ObjectInfoLinks.cs): how many notes (notifications.sql's dt_notes,
-- replies included) each object of a list (four big-endian bytes an id, workflowcontracts.sql's dt_wf.fnIdsOf) of a kind has
-- in the states of a list (the same form; none: any); p_inMode 1 counts the open ones only (not closed). Objects without such
-- notes have no row.
create or replace function dt_notes.prGetNotesCounts(p_binIds bytea, p_inObjectType integer, p_binStates bytea, p_inMode integer,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select n.id_object as "_ID", count(*)::integer as "_NOTES_COUNT"
      from dt_notes.notes n
      where n.object_type = p_inObjectType and n.id_object in (select dt_wf.fnIdsOf(p_binIds))
        and (length(coalesce(p_binStates, '')) = 0 or n.state in (select dt_wf.fnIdsOf(p_binStates)))
        and (p_inMode <> 1 or n.date_closed is null)
      group by n.id_object
      order by n.id_object;
   return cr;
end $$;
