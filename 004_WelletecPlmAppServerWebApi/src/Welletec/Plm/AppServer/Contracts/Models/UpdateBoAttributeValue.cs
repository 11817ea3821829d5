/*
 * Plain data carrier for one attribute value, picked by version id and name, with an untyped
 * Value, a unit id, a binding rule id, an index and a location.
 */
using System;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    public class UpdateBoAttributeValue
    {
        public int Index { get; set; }

        public int VersionId { get; set; }

        public string Name { get; set; }

        public object Value { get; set; }

        public string UnitId { get; set; }

        public int BindingRuleId { get; set; }

        public string Location { get; set; }
    }
}
