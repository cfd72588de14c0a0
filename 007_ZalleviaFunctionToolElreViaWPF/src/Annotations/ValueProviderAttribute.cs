/*
 * Marks a field, parameter or property whose value can be found by searching the input tree. The
 * attribute carries no logic beyond storing the given name.
 */
using System;

namespace Zallevia.FunctionTool.ElreViaWPF.Annotations
{
    /// <summary>
    /// Indicates that the value of the marked element could be retrieved by searching the input tree.
    /// </summary>
    /// https://www.jetbrains.com/help/resharper/Reference__Code_Annotation_Attributes.html
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class ValueProviderAttribute : Attribute
    {
        public ValueProviderAttribute(string name)
        {
            Name = name;
        }

        [NotNull]
        public string Name { get; private set; }
    }
}
