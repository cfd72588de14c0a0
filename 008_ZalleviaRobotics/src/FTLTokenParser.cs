using Zallevia.Robotics.FTLEditor;
using System.Collections.Generic;
using System.Linq;

namespace Zallevia.Robotics
{
    /// <summary>
    /// This class is responsable for all the functions that concern 'Tokenisation' of the given FTL-Source (IDocument) for FTL Code Completion and FTL Command Keyword Hover.
    /// </summary>
    public class FTLTokenParser: IFTLTokenParser
    {
        public IEnumerable<string> GetParsedVariables(string variablesText)
        {
            List<string> list = new List<string>();
            if (variablesText != null)
            {
                string[] lines = variablesText.Replace("\t", "").Replace(" ", "").Trim().Split(new char[] { '\n' });
                foreach (string line in lines)
                {
                    int indexColon = line.IndexOf(':');
                    if (indexColon >= 1 && !(line.StartsWith($"//")))
                    {
                        string parsedVariableName = line.Substring(0, indexColon);
                        list.Add(parsedVariableName);
                    }
                }
            }
            return list;
        }
    }
}
