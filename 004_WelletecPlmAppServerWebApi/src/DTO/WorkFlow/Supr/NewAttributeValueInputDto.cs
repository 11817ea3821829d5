/*
 * Pairs a task id and attribute name with a value kept as text, plus a plain int ValueType rather
 * than the AttributeTypes enum.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr 
{
    public class NewAttributeValueInputDto
    {
        public int TaskId { get; set; }

        public string AttrName { get; set; }

        public string Value { get; set; }
        
        public int ValueType { get; set; }
    }
}
