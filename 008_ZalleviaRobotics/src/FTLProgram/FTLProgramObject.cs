/*
 * Holds the stored state of one FTL program as two strings, the variable declarations and the
 * statements, serialized under the keys Variables and Statements. Placement rules go through one
 * static check, _IsValidParent. Both the framework's IsValidParent override and the factory's
 * AcceptsParent call it, so the creation wizard and the object manager agree on where a program
 * may go.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;

namespace Zallevia.Robotics.FTLProgram
{
    /// <summary>
    /// FTL program object.
    /// Has all data and behavior of FTL program objects except the user interface.
    /// Objects of this type may have a reference to a FTL Project Object as parent object only.
    /// </summary>
    [TypeGuid("{B68A0EE9-FF3F-4CAE-976A-B518E9D6FF2E}")]
    [StorageVersion("1.0.0.0")]
    public class FTLProgramObject : GenericObjectBase, IFTLProgramObject
    {
        #region IFTLProgramObject

        /// <summary>
        /// The variable declaration of the FTL Program.
        /// </summary>
        [DefaultDuplication(DuplicationMethod.Reference)]
		[DefaultSerialization("Variables")]
		[StorageVersion("1.0.0.0")]
		public string Variables { get; set; }

        /// <summary>
        /// The FTL statements of the FTL Program.
        /// </summary>
        [DefaultDuplication(DuplicationMethod.Reference)]
		[DefaultSerialization("Statements")]
		[StorageVersion("1.0.0.0")]
		public string Statements { get; set; }

		#endregion

		#region FTLProgramObject-Constructors

		/// <summary>
		/// Constructor. Called on FTL program object creation.
		/// </summary>
		public FTLProgramObject() : base()
		{
            // Empty string reprents initial content!
            Variables = string.Empty;
            // Both strings start empty rather than null, so a new program serializes and fills the
            // editor panes without null handling.
            Statements = string.Empty;
        }

        #endregion

        #region Class methods

        /// <summary>
        /// Default name of an FTL program object.
        /// </summary>
        public static readonly string DefaultName = "FTLProgram";

        protected override bool IsValidParent(IObject parentObject)
        {
            return _IsValidParent(parentObject);
        }

        /// <summary>
        /// A program is a leaf: every child type is refused.
        /// </summary>
        protected override bool IsValidChild(Type childObjectType)
        {
            return false;
        }

        public override bool CheckName(string stName)
        {
            return Common.IsValidName(stName);
        }
        
        public static bool AcceptsParent(IObject parentObject)
        {
            return _IsValidParent(parentObject);
        }
        
        /// <summary>
        /// A null parent, or one without a meta object, skips the count check and then fails the
        /// type test. Otherwise the limit applies to the parent's total number of sub-objects. When
        /// Length equals Common.MAX_PROGRAMS, the parent is refused even though it is an FTL
        /// project.
        /// </summary>
        public static bool _IsValidParent(IObject parentObject)
        {
            if (parentObject?.MetaObject?.SubObjectGuids != null && parentObject.MetaObject.SubObjectGuids.Length >= Common.MAX_PROGRAMS)
                return false;
		
		    return (parentObject as IFTLProjectObject) != null;
        }

        #endregion
    }
}
