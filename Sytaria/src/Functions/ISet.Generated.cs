using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Models;
using Sytaria.Study;
using Sytaria.Utils;
/* USES END */

namespace Sytaria.Functions
{
    /// <summary>
    /// Untyped set contract over objects that is also a collection and can be cloned.
    /// </summary>
    public interface ISet : System.Collections.ICollection,
        System.Collections.IEnumerable,
        System.ICloneable
    {
        // Standard set operations: union, intersection, difference,
        // symmetric difference, and test for subset and superset
        ISet Union(ISet a);
        /// <summary>
        /// Each of these set operations takes another set and returns a set.
        /// </summary>
        ISet Intersect(ISet a);
        ISet Minus(ISet a);
        ISet ExclusiveOr(ISet a);

        // Tests for membership in a set and to see if it is empty
        bool Contains(object o);
        bool ContainsAll(System.Collections.ICollection c);
        bool IsEmpty { get; }

        // Modify the set by adding, removing and retaining elements.
        bool Add(object o);
        bool AddAll(System.Collections.ICollection c);
        bool Remove(object o);
        bool RemoveAll(System.Collections.ICollection c);
        bool RetainAll(System.Collections.ICollection c);
        void Clear();
    }
}
