using System;
using System.Collections.Generic;

namespace Zallevia.Robotics.FTLEditor
{
    /// <summary>
    /// The token marker of an FTL editor pane; knows the program editor it belongs to.
    /// </summary>
    public interface IFTLTokenMarker
    {
        Guid ParentProgramEditorGuid { get; set; }
    }

    /// <summary>
    /// Reads the variable names out of FTL declaration text.
    /// </summary>
    public interface IFTLTokenParser
    {
        IEnumerable<string> GetParsedVariables(string variablesText);
    }

    /// <summary>
    /// One parameter of an FTL command, with examples.
    /// </summary>
    public interface IFTLCommandParameter
    {
        string ParameterName { get; set; }
        string ParameterType { get; set; }
        string ParameterDescription { get; set; }
        List<string> ParameterExamples { get; set; }
    }
}
