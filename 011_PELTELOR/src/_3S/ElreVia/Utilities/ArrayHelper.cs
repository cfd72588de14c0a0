/*
 * Compares two arrays element by element, treating two null arrays as equal and a single null as
 * unequal.
 */
using System;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Helper class for arrays.
	/// </summary>
	public abstract class ArrayHelper
	{

		/// <summary> Determine whether two Arrays are equal </summary>
		/// <param name="array1">An array</param>
		/// <param name="array2">An array</param>
		/// <returns>If array1 have the same length as array2 and their elements at the corresponding indexes are equal, true is returned; If not, false is returned. </returns>
		public static bool Equals(Array array1, Array array2)
		{
			if( array1 == null )
			{
				if( array2 == null )
					return true;
				else
					return false;
			}
			else if( array2 == null )
				return false;

			if( array1.Length == array2.Length )
			{
				for( int i = 0; i < array1.Length; ++i )
				{
					object value1 = array1.GetValue( i ), value2 = array2.GetValue( i );
					// Object.Equals compares boxed values by type and value, so an int 1 and a
					// long 1 differ, and two null elements are equal.
					if( !Object.Equals( value1, value2 ) )
						return false;
				}
				return true;
			}
			else
				return false;
		}
	}
}
