/*
 * Defines an object that sits directly under an application object and holds robot object handles
 * plus at most one global variable list. Parent checks need an application parent with no
 * container already under it. Child checks allow only those two kinds and count existing lists
 * through the object manager utilities. Child order is kept in a GUID-to-index map that callers
 * fill and empty.
 */
using _3S.ElreVia;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ObjectManagerUtilities;
using _3S.ElreVia.TaskConfig;
using Zallevia.Robotics.Robot.RobotObjectHandle;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Zallevia.Robotics.Robot.RobotContainer
{
	[TypeGuid("38CE9DB1-494B-4175-A03D-B9A6EA8DC41D")]
	[StorageVersion("3.5.10.229")]
	public class RobotContainerObject : GenericObjectBase, IRobotContainerObject, IObject2, ICloneable, IComparable, IGenericObject, IArchivable, IObject, IOrderedSubObjects2, IOrderedSubObjects
	{
		private readonly Dictionary<Guid, int> _childObjects = new Dictionary<Guid, int>();

		public static string DefaultName = "Zallevia Robotics";

		public override int CheckRelationships(IObject parentObject, IObject[] childObjects)
		{
			// Only a call whose first child is a global variable list reaches the base check; any
			// other child set gets 1 without it.
			if (childObjects.Length >= 1 && childObjects[0] is IFTLGlobalVarList)
			{
				return base.CheckRelationships(parentObject, childObjects);
			}
			return 1;
		}

		protected override bool IsValidParent(IObject parentObject)
		{
			return _IsValidParent(parentObject);
		}

		protected override bool IsValidChild(Type childObjectType)
		{
			if (!typeof(IRobotObjectHandle).IsAssignableFrom(childObjectType))
			{
				return typeof(IFTLGlobalVarList).IsAssignableFrom(childObjectType);
			}
			return true;
		}

		public override bool AcceptsChildObject(Type childObjectType)
		{
			bool flag = true;
			if (typeof(IFTLGlobalVarList).IsAssignableFrom(childObjectType))
			{
				// The flag turns false once a list already exists under this object, so a second
				// list is refused.
				flag = APEnvironment.ObjectMgrUtilities.GetChildObjectCount(MetaObject.Object, typeof(IFTLGlobalVarList)) == 0;
			}
			return base.AcceptsChildObject(childObjectType) && flag;
		}

		public override bool AcceptsParentObject(IObject parentObject)
		{
			return AcceptsParent(parentObject);
		}

		private static bool _IsValidParent(IObject parentObject)
		{
			if (parentObject is IApplicationObject)
			{
				return true;
			}
			return false;
		}

		public static bool AcceptsParent(IObject parentObject)
		{
			if (_IsValidParent(parentObject))
			{
				// Refuses a second container under the same application object.
				return APEnvironment.ObjectMgrUtilities.GetChildObjectCount(parentObject, typeof(IRobotContainerObject)) == 0;
			}
			return false;
		}

		public void ClearChildren()
		{
			_childObjects.Clear();
		}

		public bool AcceptsChildObject(Type childObjectType, int nIndex)
		{
			// The index is ignored; acceptance depends only on the type.
			return AcceptsChildObject(childObjectType);
		}

		public int GetChildIndex(Guid subObjectGuid)
		{
			if (_childObjects.ContainsKey(subObjectGuid))
			{
				return _childObjects[subObjectGuid];
			}
			return -1;
		}

		public void AddChild(Guid subObjectGuid, int nIndex)
		{
			// Dictionary.Add throws if the GUID is already mapped, so a child can be added only
			// once until removed.
			_childObjects.Add(subObjectGuid, nIndex);
		}

		public void RemoveChild(IMetaObject moRemoved)
		{
			// Removing a GUID that was never added leaves the map unchanged.
			_childObjects.Remove(moRemoved.ObjectGuid);
		}
	}
}
