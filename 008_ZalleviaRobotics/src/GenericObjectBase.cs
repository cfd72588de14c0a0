namespace Zallevia.Robotics
{
    using System;
    using _3S.ElreVia.Core.Objects;

    /// <summary>
    /// abstract base class for generic object.
    /// </summary>
    public abstract class GenericObjectBase : GenericObject2
    {
        #region Initialization---------------------------------------------------------------

        /// <summary>
        /// initializes a new instance of the <see cref="GenericObjectBase"/> class.
        /// </summary>
        protected GenericObjectBase()
        {
            this.CanRename = true;
        }

        #endregion Initialization------------------------------------------------------------

        #region Properties-------------------------------------------------------------------

        /// <inheritdoc />
        public virtual bool CanRename { get; }

        /// <inheritdoc />
        public virtual IEmbeddedObject[] EmbeddedObjects => null;

        /// <inheritdoc />
        public virtual Guid Namespace => Common.GUID_POU_NAMESPACE;

        /// <inheritdoc />
        public virtual IMetaObject MetaObject { get; set; }

        /// <inheritdoc />
        public virtual IUniqueIdGenerator UniqueIdGenerator => null;

        #endregion Properties----------------------------------------------------------------

        #region Methods----------------------------------------------------------------------

        /// <summary>
        /// Returns whether the implementing object accepts an object of the passed type as child object.
        /// </summary>
        /// <param name="childObjectType">Type of the child object which should be accepted, for example
        /// typeof(IFileObject)</param>
        /// <returns>True if the passed type is accepted as child, false if not</returns>
        public virtual bool AcceptsChildObject(Type childObjectType) => this.IsValidChild(childObjectType);

        /// <summary>
        /// Returns whether the implementing object accepts the passed object as parent object.
        /// </summary>
        /// <param name="parentObject">Framework object which should be accepted as parent, for example an IProject</param>
        /// <returns>True if the passed object is accepted as parent, false if not</returns>
        public virtual bool AcceptsParentObject(IObject parentObject) => this.IsValidParent(parentObject);

        /// <inheritdoc />
        public virtual bool AcceptsTopLevel(int projectHandle) => false;

        /// <inheritdoc />
        public virtual bool CheckName(string stName) => true;

        /// <inheritdoc />
        public virtual int CheckRelationships(IObject parentObject, IObject[] childObjects)
        {
            if (!this.IsValidParent(parentObject))
            {
                return -1;
            }

            for (int i = 0; i < childObjects.Length; i++)
            {
                if (!IsValidChild(childObjects[i].GetType()))
                {
                    return i + 1;
                }
            }

            return 0;
        }

        /// <inheritdoc />
        public virtual string GetPositionText(long nPosition) => null;

        /// <inheritdoc />
        public virtual string GetContentString(ref long nPosition, ref int nLength, bool bWord) => null;

        /// <summary>
        /// Called when the object was renamed.
        /// </summary>
        public virtual void HandleRenamed()
        {
            // do nothing by default.
        }

        /// <summary>
        /// checks, if <paramref name="parentObject"/> is a valid parent object for this instance.
        /// </summary>
        /// <param name="parentObject">object to test.</param>
        /// <returns>true, if valid; otherwise false.</returns>
        protected abstract bool IsValidParent(IObject parentObject);

        /// <inheritdoc cref="AcceptsChildObject"/>
        protected abstract bool IsValidChild(Type childObjectType);

        #endregion Methods-------------------------------------------------------------------
    }
}
