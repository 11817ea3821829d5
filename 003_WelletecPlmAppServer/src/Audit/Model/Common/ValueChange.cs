/*
 * Classifies the difference between two values of one type as an added, removed or modified
 * change, or as no change at all. Check treats null as absence: a null before and non-null after
 * is an Add, the reverse is a Remove, and two non-null values are compared by the supplied
 * equality or else by the default comparer. No change is returned as null rather than as an
 * object, so every caller has to skip null results.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Audit.Model.Common;

internal sealed class ValueChange<T>
{
    public required AddRemoveModifyAccessType Operation { get; init;  }

    public required T Before { get; init; }

    public required T After { get; init; }
}

internal static class ValueChange
{
    public static ValueChange<T> Check<T>(T x, T y, Func<T, T, bool> areEqual = null)
    {
        bool AreEqual(T obj1, T obj2)
        {
            if (areEqual != null)
            {
                return areEqual(obj1, obj2);
            }

            return EqualityComparer<T>.Default.Equals(obj1, obj2);
        }

        if (x == null && y == null)
        {
            return Unchanged<T>();
        }
        if (x == null)
        {
            return Added(y);
        }
        if (y == null)
        {
            return Removed(x);
        }

        // The custom comparer is only reached with both values non-null; for example Check(1, 2)
        // gives Modify with Before 1 and After 2.
        if (!AreEqual(x, y))
        {
            return Modified(x, y);
        }

        return Unchanged<T>();
    }

    private static ValueChange<T> Unchanged<T>()
    {
        return null;
    }

    private static ValueChange<T> Added<T>(T after)
    {
        return new ValueChange<T>
        {
            Operation = AddRemoveModifyAccessType.Add,
            Before    = default!,
            After     = after,
        };
    }

    private static ValueChange<T> Removed<T>(T before)
    {
        return new ValueChange<T>
        {
            Operation = AddRemoveModifyAccessType.Remove,
            Before    = before,
            After     = default!,
        };
    }

    private static ValueChange<T> Modified<T>(T before, T after)
    {
        return new ValueChange<T>
        {
            Operation = AddRemoveModifyAccessType.Modify,
            Before    = before,
            After     = after,
        };
    }
}
