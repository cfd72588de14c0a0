/*
 * Answers interface questions by reflection: whether a type, or an object's runtime type, matches
 * an interface given by its full name, and which interface derived from a given base interface is
 * the most specialized one a type implements. The name checks compare Type.FullName strings only,
 * so types are matched by name regardless of the assembly they come from.
 */
using System;
using System.Collections;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Summary description for ReflectionHelper.
	/// </summary>
	/// 
	public abstract class ReflectionHelper
	{
		/// <summary>
		/// Check if class of an object implements a specified interface.
		/// </summary>
		/// <param name="obj">Object to check.</param>
		/// <param name="stItfType">FullName of an interface as string.</param>
		/// <returns>True if the specified object implements the interface, otherwise false</returns>
		public static bool CheckImplementsInterface(object obj, string stItfType)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			// Uses the runtime type, so an interface implemented only by a derived class still
			// counts.
			return IsAssignableFrom(stItfType, obj.GetType());
		}

		/// <summary>
		/// Check if a type implements a specified interface.
		/// </summary>
		/// <param name="type">Type to check.</param>
		/// <param name="stItfType">FullName of an interface as string.</param>
		/// <returns>True if the specified type implements the interface, otherwise false</returns>
		public static bool CheckImplementsInterface(Type type, string stItfType)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			return IsAssignableFrom(stItfType, type);
		}

		/// <summary>
		/// Check if a type is derived from a specified interface.
		/// </summary>
		/// <param name="type">Type to check.</param>
		/// <param name="stItfType">FullName of an interface as string.</param>
		/// <returns>True if the specified type implements the interface, otherwise false</returns>
		/// 
		public static bool IsAssignableFrom(string stItfType, Type type)
		{
			if (stItfType == null)
				throw new ArgumentNullException("stItfType");			
			if (type == null)
				throw new ArgumentNullException("type");
			
			// check if it's the interface itself
			if (type.FullName == stItfType)
				return true;

			// GetInterfaces also returns inherited interfaces, so an interface reached only
			// through a base class or another interface still matches; the names of base classes
			// themselves are not compared.
			Type[] interfaces = type.GetInterfaces();
			
			foreach (Type itf in interfaces)
			{
				if (itf.FullName == stItfType)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the most specialized interface type implemented by an object.
		/// </summary>
		/// <param name="obj">Object to check.</param>
		/// <param name="baseItfType">Base interface.</param>
		/// <returns>Most specialized interface or null if the object doesn't implement any of <paramref name="baseItfType"/> or an interface derived from <paramref name="baseItfType"/>.</returns>
		public static Type GetMostSpecializedInterfaceType(object obj, Type baseItfType)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			return GetMostSpecializedInterfaceType(obj.GetType(), baseItfType);
		}

		/// <summary>
		/// Gets the most specialized interface type implemented by a type.
		/// </summary>
		/// <param name="type">Type to check.</param>
		/// <param name="baseItfType">Base interface.</param>
		/// <returns>Most specialized interface or null if the object doesn't implement any of <paramref name="baseItfType"/> or an interface derived from <paramref name="baseItfType"/>.</returns>
		public static Type GetMostSpecializedInterfaceType(Type type, Type baseItfType)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			if (baseItfType == null)
				throw new ArgumentNullException("baseItfType");
		
			// Depth-first walk over every path from type through its base classes and interfaces;
			// each stack entry is the whole path walked so far, and the type being examined is its
			// last element.
			Stack checkStack = new Stack();							//stack for storing path (interface traverse path in the class diagram)
						
			ArrayList result = new ArrayList();						//list that stores the paths
			ArrayList first = new ArrayList();						//start arraylist
			first.Add(type);
			checkStack.Push(first);									//push the startargument

			while (checkStack.Count > 0)							//while the stack contains paths
			{
				ArrayList al = (ArrayList)checkStack.Pop();	//the next path is poped
				Type found = (Type)al[al.Count - 1];			//the found interface is stored into a variable
				// A path that reaches baseItfType is recorded and not extended further.
				if (found == baseItfType)						//when the interface is the last interface we push the path into the result list
				{
					result.Add(al);
				}
				else											//else we have to find a path to the object who implements the baseItfType
				{
					// Base classes are followed one step at a time up to System.Object, which is
					// never added, so interfaces implemented by any ancestor are reached.
					if (!found.IsInterface)						//for objects (not interfaces) the last implemented object is pushed on the stack
					{
						Type baseType = found.BaseType;
						if (baseType != null && baseType != typeof(object))
						{
							ArrayList alNew = new ArrayList(al);
							alNew.Add(baseType);
							checkStack.Push(alNew);
						}
					}
					// Every implemented interface starts a new branch, including inherited ones,
					// so the same interface can be reached through several paths.
					Type[] interfaces = found.GetInterfaces();	//the interfaces are pushed also
					foreach (Type item in interfaces)
					{
						ArrayList alNew = new ArrayList(al);
						alNew.Add(item);
						checkStack.Push(alNew);
					}
				}
			}

			ArrayList alDerived = null;							//get the most derived from the result list
			foreach (ArrayList item in result)
			{
				for (int i=item.Count-1;i>=0;i--)
				{
					// Removing the class entries leaves only the interface chain from the first
					// interface down to baseItfType.
					if (!((Type)item[i]).IsInterface)			//we have to remove first, last must be interface
					{
						item.RemoveAt(i);							//we remove vom last index to index 0 to find bugs
					}
				}
				// Keeps the path with the most interfaces and takes the first one found on ties.
				// Example: for class C : IDerived with IDerived : IBase, the paths [IDerived,
				// IBase] and [IBase] remain, and the longer one wins.
				if (alDerived == null || alDerived.Count < item.Count)//we are interested inpaths with minimal length
					alDerived = item;
			}
			// The first element of the chosen path is the interface nearest to type, IDerived in
			// that example; if type is baseItfType itself it is returned, and with no matching
			// path the result is null.
			if (alDerived != null && alDerived.Count > 0)
				return (Type)alDerived[0];
			return null;
		}
	}
}
