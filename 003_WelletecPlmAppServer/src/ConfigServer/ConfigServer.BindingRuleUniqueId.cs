/*
 * Identifies a binding rule by an optional group and an optional concept, and compares such
 * identities without regard to letter case. Blank parts are stored as null, and Equals lowercases
 * both parts before comparing. GetHashCode lowercases a labelled form of the same parts, so two
 * instances that are equal also hash alike and can share a dictionary or set slot.
 */
namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class BindingRuleUniqueId
    {
        public string Group { get; set; }
        public string Concept { get; set; }

        /// <summary>
        /// Null, empty and whitespace-only arguments all become null, so new("  ", "Pump") equals
        /// new(null, "PUMP").
        /// </summary>
        public BindingRuleUniqueId(string group, string concept)
        {            
            Group = string.IsNullOrWhiteSpace(group) ? null : group;
            Concept = string.IsNullOrWhiteSpace(concept) ? null : concept;
        }

        // для удобной сериализации
        public override string ToString()
        {
            return (Group + Concept).ToLower();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var otherRule = obj as BindingRuleUniqueId;

            if (otherRule == null)
            {
                return false;
            }

            if (this.Group == null && otherRule.Group == null && this.Concept == null && otherRule.Concept == null)
            {
                return true;
            }

            // A null part never matches a non-null one; since the setters are public, a part later
            // set to an empty string stays distinct from null here.
            if (this.Group == null && otherRule.Group != null)
            {
                return false;
            }

            if (this.Group != null && otherRule.Group == null)
            {
                return false;
            }

            if (this.Concept == null && otherRule.Concept != null)
            {
                return false;
            }

            if (this.Concept != null && otherRule.Concept == null)
            {
                return false;
            }

            return (this.Group ?? "").ToLower().Equals((otherRule.Group ?? "").ToLower()) &&
                (this.Concept ?? "").ToLower().Equals((otherRule.Concept ?? "").ToLower());
        }

        public override int GetHashCode()
        {
            return ("group:" + Group + "|concept:" + Concept).ToLower().GetHashCode();
        }
    }
}
