using System.Collections.Generic;

namespace Zallevia.Robotics.Robot.FtlGvl
{
    public partial class FTLGlobalVarList
    {
        /// <summary>
        /// Parses the declarations of <see cref="Interface"/> and checks them with the robot variable declaration visitor;
        /// errors and warnings go onto the declarations, the valid names are returned (the FTL variables of the VarInfo GVL).
        /// </summary>
        private IList<string> GetValidVariableNames()
        {
            _robotVariableDeclarationVisitor.visit(APEnvironment.LanguageModelMgr.CreateParser(Interface.TextDocument.Text).ParseDeclarations());
            return _robotVariableDeclarationVisitor.ValidVariableNames;
        }
    }
}
