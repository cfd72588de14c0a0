using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>This exception is thrown when the visual object identified by a given
    /// identification does not exist.</summary>
    [ReleasedClass]
    public class VisualObjectNotExistingException : Exception
    {
        /// <summary>CTor for not Existing visu objects
        /// </summary>
        /// <param name="id">missing visu object identyfier</param>
        public VisualObjectNotExistingException(IVisualObjectIdentification id)
            : base()
        {
            _id = id;
        }

        /// <summary>Identification of the not existing visu objects
        /// </summary>
        public IVisualObjectIdentification Identification { get { return _id; } }


        private IVisualObjectIdentification _id;
    }
}
