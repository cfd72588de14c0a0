using System;
using System.Collections.Generic;
using _3S.ElreVia;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using Zallevia.Robotics.Robot.RobotObject;
using ArgumentNullException = System.ArgumentNullException;
using Exception = System.Exception;
using NullReferenceException = System.NullReferenceException;

namespace Zallevia.Robotics.Robot.RobotObjectHandle
{
	/// <summary>
	/// A RobotObjectHandle works as an adapter for a linked RobotObject. The RobotObjectHandle is part of the library Position.library and can therefore be 
	/// accessed from outside the local project. The RobotObject is located in the position sub-directory of the local project and points to the RobotObject
	/// that has been linked via a library. This linkage happens when installing a kinematic in the local position directory. The RobotObjectHandle
	/// provides access to the RobotObject and delegates method calls to it.
	/// </summary>
	[TypeGuid("{11A17100-AD3E-490D-A7EE-9C0E28E969C4}")]
	[StorageVersion("3.5.10.229")]
	public class RobotObjectHandle : RobotObjectBase, IRobotObjectHandle, ICustomizedEditorViewFactorySelector
	{
		/// <summary>
		/// Access id to the linked RobotObject. This object is stored in the local project position sub directory and resides in another library together with the
		/// kinematics definition.
		/// </summary>
		[DefaultSerialization("LinkedRobotObjectGuid")]
		[StorageVersion("3.5.10.229")]
		[DefaultDuplication(DuplicationMethod.Deep)]
		public Guid LinkedRobotObjectGuid { get; private set; }

		/// <summary>
		/// The link to the RobotObject. Can be empty when either the link is 
		/// broken, or the opposing project has not been opened.
		/// </summary>
		[DefaultSerialization("LinkedRobotObject")]
		[StorageVersion("3.5.10.229")]
		[DefaultDuplication(DuplicationMethod.Deep)]
		public IRobotObject LinkedRobotObject { get; private set; }

		private readonly LocalUniqueIdGenerator _localUniqueIdGenerator = new LocalUniqueIdGenerator();
		
		public RobotObjectHandle()
		{
			try
			{
				APEnvironment.ObjectMgr.ObjectRemoved += new ObjectRemovedListener(this).OnObjectRemoved;
			}
			catch (NullReferenceException) //for jett tests
			{}
		}

		private sealed class ObjectRemovedListener
		{
			private readonly WeakReference<RobotObjectHandle> _owner;

			public ObjectRemovedListener(RobotObjectHandle owner)
			{
				_owner = new WeakReference<RobotObjectHandle>(owner);
			}

			public void OnObjectRemoved(object sender, ObjectRemovedEventArgs e)
			{
				RobotObjectHandle owner;
				if (_owner.TryGetTarget(out owner))
					owner.ObjectMgrOnObjectRemoved(sender, e);
				else
					APEnvironment.ObjectMgr.ObjectRemoved -= OnObjectRemoved;
			}
		}

		private void ObjectMgrOnObjectRemoved(object sender, ObjectRemovedEventArgs e)
		{
			if (MetaObject == null || e.MetaObject.ObjectGuid != MetaObject.ObjectGuid || LinkedRobotObjectGuid == Guid.Empty)
				return;

			try
			{
				APEnvironment.ObjectMgr.RemoveObject(MetaObject.ProjectHandle, LinkedRobotObjectGuid);
			}
			catch (Exception) { }
		}

		public override void HandleRenamed()
		{
			if (MetaObject == null || LinkedRobotObjectGuid == Guid.Empty)
				return;

			try
			{
				APEnvironment.ObjectMgr.RenameObject(MetaObject.ProjectHandle, LinkedRobotObjectGuid, MetaObject.Name);
			}
			catch (Exception) { }
		}

		public void SetLinkedRobotObject(Guid guid, IRobotObject robotObject)
		{
			LinkedRobotObjectGuid = guid;
			LinkedRobotObject = robotObject;
		}

		public void EditEditorViewFactoryList(
			IList<Guid> editorViewFactoryGuids, Type objectType, Type[] embeddedObjectTypes)
		{
			if (typeof(IRobotObjectHandle).IsAssignableFrom(objectType)) 
				//removes the RobotEditor so the user cannot open the RobotEditor by double-clicking the robo-object-handle in the Objects-Pane. 
				editorViewFactoryGuids.Remove(new Guid(RobotEditorFactory.ClassGuid));
		}
	}
}
