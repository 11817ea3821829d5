/*
 * Same shape as the version-based attribute update, except that the value is picked by link id
 * instead of version id.
 */
using System;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    public class UpdateBoLinkAttributeValue
    {
        public int Index { get; set; }

        public int LinkId { get; set; }

        public string Name { get; set; }

        public object Value { get; set; }

        public string UnitId { get; set; }

        public int BindingRuleId { get; set; }

        public string Location { get; set; }
    }
}
