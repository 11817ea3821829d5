using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   // The pairs of a type state and a catalogue state value of one type binding.
   class DtoBO_GetBOStateAndTypeStatesAll
   {
      [Column] public int _STATE_ID { get; set; }
      [Column] public string _STATE_NAME { get; set; }
      [Column] public string _BO_STATE_VALUE { get; set; }
   }
}
