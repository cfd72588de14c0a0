/*
 * Compares reference-type instances by reference identity and ignores any overridden Equals or
 * GetHashCode. RuntimeHelpers.GetHashCode gives matching identity hashes. The shared Instance can
 * be reused instead of creating new comparers.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace _3S.ElreVia.Utilities
{
  public sealed class IdentityComparer<T> : IEqualityComparer<T>
    where T: class
  {
    public static readonly IdentityComparer<T> Instance = new IdentityComparer<T>();

    #region IEqualityComparer<T> Members

    public bool Equals(T x, T y)
    {
      return x == y;
    }

    public int GetHashCode(T obj)
    {
      return RuntimeHelpers.GetHashCode(obj);
    }

    #endregion
  }
}
