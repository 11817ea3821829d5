/*
 * Holds a min..max quantity range that is compared by both bounds; CompareParentsCheck pairs a
 * parent link with its analog link and records whether they matched.
 */
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class CompareParentsCheck
{
    public PdmObject Parent;
    public PdmLink LinkObject;
    public PdmObject? Analog;
    public PdmLink? LinkAnalog;
    public bool Equal;
}

public class QuanityValue
{
    private static readonly EqualityComparer<object?> Comparer = EqualityComparer<object?>.Default;

    public QuanityValue(double min, double max)
    {
        Min = min;
        Max = max;
    }

    public double Min { get; set; }
    public double Max { get; set; }

    public override int GetHashCode()
    {
        return HashCodeCombiner.Combine(Comparer.GetHashCode(Min), Comparer.GetHashCode(Max));
    }

    public override string ToString()
    {
        // Prints "2..5" when the bounds differ, and "3" for the range 3..3.
        return !Min.CompareTo(this.Max).Equals(0) ? $"{Min}..{Max}" : $"{Min}";
    }

    public override bool Equals(object? other)
    {
        if (other is not null)
        {
            if (other is QuanityValue)
                return Equals(other as QuanityValue);
            // Other objects are parsed as doubles from their ToString text using the current
            // culture; a match needs both bounds to equal that number, so 3..3 equals 3 but 2..5
            // equals no number.
            if (double.TryParse(other.ToString(),out var result))
            {
                if (Min.Equals(result))
                    return Max.Equals(result);
            }

        }

        return false;
    }

    public bool Equals(QuanityValue? other)
    {
        if (other != null)
            if (Min.Equals(other.Min))
                return Max.Equals(other.Max);
        return false;
    }
}
