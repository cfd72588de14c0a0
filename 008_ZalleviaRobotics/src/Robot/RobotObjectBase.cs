using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;
using Zallevia.Robotics.Helper;

namespace Zallevia.Robotics.Robot
{
    public class RobotObjectBase : GenericObjectBase
    {
        #region public

        public static readonly String DefaultName = "Robot";

        public override IUniqueIdGenerator UniqueIdGenerator => _localUniqueIdGenerator;

        #endregion public

        #region protected

        /// <summary>
        /// Determines if an object can be inserted at a certain point in the object tree.
        /// (check static method)
        /// </summary>
        /// <param name="parentObject">The parent object to be checked.</param>
        /// <returns>true if the associated object can be inserted in the object tree as child of <paramref name="parentObject"/>, false otherwise.</returns>
        protected override bool IsValidParent( IObject parentObject )
        {
            return _IsValidParent( parentObject );
        }

        /// <summary>
        /// Determines if an object can be inserted. (check static method)
        /// </summary>
        /// <param name="childObjectType">The original factory for the childobject to be checked.</param>
        /// <returns>true if the associated object can be inserted in the object tree as child, false otherwise.</returns>
        protected override bool IsValidChild( Type childObjectType )
        {
            return typeof( IFTLProjectContainerObject ).IsAssignableFrom( childObjectType );
        }

        /// <summary>
        /// Determines if an object can be inserted at a certain point in the object tree.
        /// (check object creation wizard)
        /// </summary>
        /// <param name="childObjectType">Type of the child.</param>
        /// <returns>True if a child can be added to the object tree node associated with the parent object.</returns>
        public override bool AcceptsChildObject( Type childObjectType )
        {
            var bOK = true;
            if ( typeof( IFTLProjectContainerObject ).IsAssignableFrom( childObjectType ) )
            {
                var nChildCount = ( APEnvironment.ObjectMgrUtilities as _3S.ElreVia.ObjectManagerUtilities.IObjectManagerUtilities )
                       .GetChildObjectCount( this.MetaObject.Object, typeof( IFTLProjectContainerObject ) );
                bOK = nChildCount == 0;
            }
            return base.AcceptsChildObject( childObjectType ) && bOK;
        }

        /// <summary>
        /// Determines if an object can be inserted in a project at a certain point in the object tree. (check move
        /// operation)
        /// </summary>
        /// <param name="parentObject">Parent object.</param>
        /// <param name="childObjects">Child objects.</param>
        /// <returns>0 if both <paramref name="parentObject"/> and <paramref name="childObjects"/> can be used together in a new relationship,
        /// 1 if the relationship is not OK, or a value greater than 1 if specific objects are not supported.</returns>
        public override int CheckRelationships( IObject parentObject, IObject[] childObjects )
        {
            if ( childObjects.Length < 1 || !( childObjects[ 0 ] is IFTLProjectContainerObject ) )
            {
                return 1;
            }
            return base.CheckRelationships( parentObject, childObjects );
        }

        /// <summary>
        /// Check the given object name for validity.
        /// </summary>
        /// <param name="stName">The name to check.</param>
        /// <returns>True if the given name is acceptable for this object type.</returns>
        public override Boolean CheckName( String stName )
        {
            if ( String.IsNullOrEmpty( stName ) )
                return false;

            if ( stName.Length > Common.MAX_IDENTIFIER_LENGTH ) {
                return false;
            }

            return Common.IsValidName( stName );
        }

        #endregion protected

        #region private
        private readonly LocalUniqueIdGenerator _localUniqueIdGenerator = new LocalUniqueIdGenerator();

        private static Boolean _IsValidParent(IObject parentObject)
        {
            if ( !( parentObject is IRobotContainerObject ) )
            {
                return false;
            }

            // determine whether the device is currently online
            var obj = Zallevia.Robotics.Helper.ElreViaHelper.GetOnlineDevice( parentObject.MetaObject.ProjectHandle );
            var bIsOnlineMode = obj?.IsConnected ?? false;

            // in this case return only TRUE if the robot is not online
            return !bIsOnlineMode;
        }

        public static Boolean AcceptsParent(IObject parentObject)
        {
            return _IsValidParent( parentObject );
        }

        #endregion

        internal class LocalUniqueIdGenerator : DefaultUniqueIdGenerator, IUniqueIdGenerator
        {
            void IUniqueIdGenerator.Reset()
            {
                base.Reset();
            }

            long IUniqueIdGenerator.GetNext( bool bMarkAsUsed )
            {
                return base.GetNext( bMarkAsUsed );
            }

            void IUniqueIdGenerator.Use( long nId )
            {
                base.Use( nId );
            }

            bool IUniqueIdGenerator.IsUsed( long nId )
            {
                return base.IsUsed( nId );
            }

            void IUniqueIdGenerator.RestoreFromString( string st )
            {
                base.RestoreFromString( st );
            }

            string IUniqueIdGenerator.StoreToString()
            {
                return base.StoreToString();
            }
        }
    }
}
