using Zallevia.Robotics.FTLEditor;
using System.Collections.Generic;

namespace Zallevia.Robotics
{
    /// <summary>
    /// This class is used to create a object for an exisiting FTLCommand in the FTL Command List in the FTLCommandListDockingPane.
    /// It holds all information of a Parameter belonging to a FTLCommand; Features parameter type, name description and examples.
    /// </summary>
    public class FTLCommandParameter : IFTLCommandParameter
    {
        public FTLCommandParameter(string parameterType, string parameterName, string parameterDescription, List<string> parameterExamples)
        {
            this.ParameterType = parameterType;
            this.ParameterName = parameterName;
            this.ParameterDescription = parameterDescription;
            this.ParameterExamples = parameterExamples;
        }

        public string ParameterName { get; set; }
        public string ParameterType { get; set; }
        public string ParameterDescription { get; set; }
        public List<string> ParameterExamples { get; set; }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.ParameterType) && string.IsNullOrEmpty(this.ParameterName))
            {
                return "";
            }
            else
            {
                return "" + this.ParameterType + ": " + this.ParameterName;
            }
        }
    }
}
