using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Enumeration of all nested elements within a <see cref="IVisualElemList"/> 
    /// </summary>
    [ReleasedInterface]
    public interface IFlatVisualElementList
        : IEnumerable<IVisualElem>
    {
        /// <summary>Initialize the visual object using the root VisualElementList
        /// </summary>
        /// <param name="elemList"></param>
        void Initialize(IVisualElemList elemList);

        /// <summary>Number of visual objects in the list
        /// </summary>
        int Count { get; }

        /// <summary>Access visual object at index in the order of list
        /// </summary>
        /// <param name="iIndex">index to use</param>
        /// <returns>visual element at index</returns>
        IVisualElem this[int iIndex] { get; }
    }
}
